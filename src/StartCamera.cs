/*
 * Eases the camera toward gameRotation each frame once StartGame(true) is called. The two
 * ContextMenu commands copy the current rotation into gameRotation or menuRotation from the
 * editor.
 */
using UnityEngine;

public class StartCamera : MonoBehaviour {
	public Quaternion gameRotation;
	public Quaternion menuRotation;
	public bool canMove;
	public float speed = 5;
	[ContextMenu("GetRo")]
	void GetRotation(){
		gameRotation = transform.rotation;
	}
	[ContextMenu("GetMenu")]
	void GetMenuRotation(){
		menuRotation = transform.rotation;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(canMove)
		{
			transform.rotation = Quaternion.Lerp(transform.rotation,gameRotation,Time.deltaTime*speed);
		}
	}

	public void StartGame(bool State){
		canMove = State;
	}
}
