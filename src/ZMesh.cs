/*
 * Builds and maintains a single quad mesh centred on the object, sized by size and optionally with
 * mirrored UVs, at runtime and in the editor. CheckBase finds or adds the MeshFilter and
 * MeshRenderer. When there is no mesh or no triangle list, it starts a new mesh through BaseMesh.
 * UpdateMesh clears the mesh and refills its vertices, uv and triangles; with isEditorMode set, it
 * runs every frame, so Inspector edits show at once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZMesh : MonoBehaviour {
	public MeshFilter meshFilter;
	public MeshRenderer meshRenderer;
	public Mesh mesh;
	public Vector3[] vertices;
	public Vector2[] uv;
	public int[] triangles;
	public Vector2 size;
	public bool isEditorMode;
	public bool isReverse;
	// Use this for initialization
	void Start () {
		CheckBase();
		UpdateMesh();
	}
	
	void Update () {
		if(isEditorMode)
		UpdateMesh();
	}

	[ContextMenu("CheckBase")]
	void CheckBase(){
		if(meshFilter == null)
			meshFilter = GetComponent<MeshFilter>();
		if(meshFilter==null)
			meshFilter = gameObject.AddComponent<MeshFilter>();
		if(mesh==null&&meshFilter.mesh!=null)
			mesh = meshFilter.mesh;
		// An empty triangle list counts as "no mesh yet", so a fresh quad is built.
		if(mesh == null || triangles == null || triangles.Length == 0)
		{
			print("mesh==null");
			mesh = new Mesh();
			BaseMesh();
			meshFilter.mesh = mesh;
		}
		if(meshRenderer==null)
			meshRenderer = GetComponent<MeshRenderer>();
		if(meshRenderer==null)
			meshRenderer = gameObject.AddComponent<MeshRenderer>();

	}

	[ContextMenu("BaseMesh")]
	void BaseMesh(){
		vertices = new Vector3[]{
			new Vector3(-1,1,0),
			new Vector3(1,1,0),
			new Vector3(1,-1,0),
			new Vector3(-1,-1,0)
		};
		uv = new Vector2[]{
			new Vector2(0,1),
			new Vector2(1,1),
			new Vector2(1,0),
			new Vector2(0,0)
		};

		triangles = new int[]{
			0,1,2,
			2,3,0
		};
		UpdateMesh();
	}

	[ContextMenu("UpdateMesh")]
	void UpdateMesh(){
		// One Mesh is kept and refilled on each rebuild.
		if(mesh == null)
			mesh = new Mesh();
		mesh.Clear();
		UpdateVertices();
		mesh.vertices = vertices;
		if(isReverse){
			// Swaps the left and right UV columns, which mirrors the texture horizontally.
			uv = new Vector2[]{
				new Vector2(1,1),
				new Vector2(0,1),
				new Vector2(0,0),
				new Vector2(1,0)
			};
		}else{
			uv = new Vector2[]{
				new Vector2(0,1),
				new Vector2(1,1),
				new Vector2(1,0),
				new Vector2(0,0)
			};
		}
		mesh.uv = uv;
		mesh.triangles = triangles;
		meshFilter.mesh = mesh;
	}


	void UpdateVertices(){
		// The base quad spans -1 to 1, so size is a half-extent: size (2,1) gives a quad 4 wide
		// and 2 tall.
		vertices = new Vector3[]{
			new Vector3(-1,1,0),
			new Vector3(1,1,0),
			new Vector3(1,-1,0),
			new Vector3(-1,-1,0)
		};
		for(int i=0;i<vertices.Length;i++){
			vertices[i].x *= size.x;
			vertices[i].y *= size.y;
		}
	}
}
