/*
 * Behaviour for each track object, chosen by propType. Cars drive toward the player when near,
 * coins drift to the player under a magnet, and a trigger from the Player tag applies the prop's
 * effect. SetUse shows or hides a prop with its colliders and particles. On showing, it may lay
 * coins from the PropCenter pool at offsets that the ShowState editor command computes along an
 * arc.
 */
using UnityEngine;

public class Prop : MonoBehaviour {
	public bool isUse;
	public PropType propType;
	public MeshRenderer meshRenderer;
	public ParticleSystem showParticle;
	public Vector3 centerPoint;
	public Vector3 showState;
	public Vector3[] goldPoint;
	public int goldCount;
	public float speed;
	public PropCenter propCenter;

	public Collider collider;
	public Collider[] collider_Object;
	// Use this for initialization
	public Vector3 normalPoint;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckMove();
		CheckGold();
	} 

	private void CheckGold()
	{
		if (propType != PropType.Gold)
		{
			return;
		}
		if (propCenter.gameMain.isMagnet && isUse)
		{
			n_toPosition = this.transform.position - propCenter.gameMain.transform.position;
			// Coins less than 5 units ahead in z, including any behind, are pulled in at 30 units
			// per second, or at 50 while accelerating.
			if (n_toPosition.z < 5)
			{
				float moveSpeed = 30f;
				if (propCenter.gameMain.isMagnet && propCenter.gameMain.isAccelerate)
				{
					moveSpeed = 50;
					// Only with magnet and acceleration together is a coin collected here by
					// distance; otherwise pickup waits for the trigger.
					if (Mathf.Abs(n_toPosition.magnitude) < 1)
					{
						propCenter.gameMain.AddGold();
						SetUse(false);
					}
				}
				
				this.transform.position  += -n_toPosition.normalized * Time.deltaTime * moveSpeed;
			}
		}
		// During acceleration, coin height is held at normalPoint.y.
		if (propCenter.gameMain.isAccelerate)
		{
			Vector3 position = this.transform.position;
			position.y = normalPoint.y;
			this.transform.position = position;
		}
	}
	private void CheckMove()
	{
		if (GameMain.GameState != (int)ProGameState.GameReady)
		{
			return;
		}
		if (propType == PropType.Car)
		{
			float dis = propCenter.player.transform.position.z - this.transform.position.z;
			// Cars move toward negative z only while they are within 50 units of the player along
			// z.
			if (Mathf.Abs(dis) < 50)
			{
				this.transform.position += new Vector3(0,0, - speed * Time.deltaTime);
			}
		}
	}

	[ContextMenu ("ShowState")]
	public void ShowState()
	{
		GameObject helpObj = new GameObject();
		goldPoint = new Vector3[goldCount];

		helpObj.transform.position = this.transform.position + showState ;
		Vector3 toShowPoint = showState - centerPoint;
		// Arc example: an offset of (0, 1, -1) from centerPoint is 45 degrees from up. Doubled,
		// that gives 90, so with goldCount 3 each step turns 30 degrees around the x axis.
		float angle = Vector3.Angle (toShowPoint ,Vector3.up );

		angle = angle * 2;

		float angle_Axis = angle / goldCount;

		for(int i = 0; i < goldPoint.Length; i++)
		{
			helpObj.transform.RotateAround(this.transform.position + centerPoint ,Vector3.right ,angle_Axis);
			// Offsets are stored relative to the prop, so the coins follow it wherever it is
			// placed.
			goldPoint[i] = helpObj.transform.position - this.transform.position ;
		}
		DestroyImmediate(helpObj);
	}

	[ContextMenu ("ShowStateLine")]
	public void ShowStateLine()
	{
	}


	void OnTriggerEnter (Collider  Other ) {
		if (Other.tag == "Player")
		{
			if (propCenter != null)
			{
				// PropCenter is told the type of each touched prop before the effect is applied.
				propCenter.AddProp(propType);
			}

            switch (propType)
            {
                case PropType.Gold:
				GameMain gameMain = Other.GetComponent<GameMain>();
				if (gameMain != null)
				{
					gameMain.AddGold();
				}
                SetUse(false);
                break;
				
				case PropType.Fly:
					PlayerControl playerControl = Other.GetComponent<PlayerControl>();
					if (playerControl)
					{
						playerControl.PropFly();
					}
				break;

                case PropType.Jump:
                    playerControl = Other.GetComponent<PlayerControl>();
                    if (playerControl)
                    {
                        // Jump props end the run, or spend invincibility, on any contact.
                        playerControl.RandomDie();
                    }
                    break;

				case PropType.Down:
					playerControl = Other.GetComponent<PlayerControl>();
					if (playerControl)
					{
						// Down props only harm a player who is not ducking.
						if (!playerControl.isDown)
						{
							playerControl.RandomDie();
						}
					}
				break;

				case PropType.Magnet:
				// This branch and the next two need propCenter assigned, unlike the AddProp call
				// above.
				propCenter.gameMain.SetMagnet(true,15);
				SetUse(false);
				break;

				case PropType.Accelerate:
				propCenter.gameMain.SetAccelerate(true,5);
				SetUse(false);
				break;

				case PropType.Invincible:
				propCenter.gameMain.SetInvincible(true,30);
				SetUse(false);
				break;
            }
		}
	}

	public void SetUse(bool State)
	{
		isUse = State;

		if (meshRenderer != null)
		{
			meshRenderer.enabled = State;
		}

		if (collider != null)
		{
			collider.enabled = State;
		}

		// collider_Object must be assigned, even as an empty array, because it is looped over
		// directly.
		for(int i = 0; i < collider_Object.Length; i++)
		{
			collider_Object[i].enabled = State;
		}

		if (showParticle != null)
		{
			if (State)
			{
				showParticle.Play();
			}
			else
			{
				showParticle.Stop();
			}
		}

		if (State)
		{
			float v = Random.Range(0.0f,1.0f);
			// Showing a prop lays coins half the time, and every time for Fly props.
			if (v < 0.5f || propType == PropType.Fly)
			{
				ShowGold();
			}
		}
		
	}

	public void ShowGold()
	{
		CheckPropCenter();
		
		for(int i = 0 ; i < goldPoint.Length; i++)
		{
			Vector3 point = this.transform.position + goldPoint[i];
			// A single weight of 1.0 for the default type asks the pool for a coin index.
			int index = propCenter.GetPropIndext(propCenter.propPrefabs,new PropType[1],new float[1]{1.0f});
			Prop prop = propCenter.GetProp(index);
			prop.transform.position = point;
			prop.SetUse(true);
		}
	}
	public Vector3 n_toPosition;
	void OnDrawGizmosSelected()
	{
		for(int i = 0; i < goldPoint.Length; i++)
		{
			Gizmos.DrawWireSphere(this.transform.position + goldPoint[i],0.2f);
		}
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(this.transform.position + showState,0.2f);
		Gizmos.DrawWireSphere(this.transform.position + centerPoint,0.2f);
	}

	public void SetPropCenter(PropCenter StateCenter)
	{
		propCenter = StateCenter;
	}

	public void CheckPropCenter()
	{
		if (propCenter == null)
		{
			// Finds a PropCenter in the scene on first need when none was set through
			// SetPropCenter.
			propCenter = FindObjectOfType(typeof(PropCenter)) as PropCenter;
		}
	}
}

/// <summary>
/// Gold comes first: ShowGold asks for the default value to lay coins.
/// </summary>
public enum PropType { Gold, Car, Fly, Jump, Down, Magnet, Accelerate, Invincible }
