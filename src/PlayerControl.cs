/*
 * Drives the runner. Each frame it reads mouse or touch swipes. Only in GameReady does it then
 * ramp forward speed, apply gravity, steer toward one of three lane targets and move the
 * CharacterController. Car collisions and obstacles lead to Die or RandomDie, which spend
 * invincibility first. Death sets the shared GameMain.GameState and hands off to GUICamera.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {
	public CharacterController controller;
	public Vector3 moveVelocity;
	public GameObject[] toObject;
	/// <summary>
	/// Index of the target lane in toObject, kept between 0 and 2 by Left and Right; 1 is the
	/// middle lane.
	/// </summary>
	public int toIndext = 1;
	public bool haveTouch;
	public Vector3 startPoint;
	public float jumpVelocity;
	public Animation ani;
	/// <summary>
	/// 0 means released, 1 pressed, and 2 means a swipe was already handled and stays blocked until
	/// release.
	/// </summary>
	public int touchState;
	public float startSpeed = 0.3f;
	public float maxSpeed;
	/// <summary>
	/// -1 means no override; any other value replaces forward speed in CheckMove.
	/// </summary>
	private float propSpeed = -1;
	public bool isDie;
	public int endTimes;
	public GUICamera guiCamera;
	public bool isDown;
	private float downTime;
	public GameMain gameMain;
	public float gravityDown = 5;
	// Use this for initialization
	void Start () {
		// Forward speed can at most double. With the default 0.3 it grows by 0.05 per second and
		// reaches 0.6 after six seconds.
		maxSpeed = startSpeed * 2;
	}
	
	// Update is called once per frame
	void Update () {
		// Input is read before the state check, so Left and Right still raise ControlEvent outside
		// GameReady.
		CheckPlayerControl();
		if (GameMain.GameState != (int)ProGameState.GameReady)
		{
			return;
		}
		if (startSpeed < maxSpeed)
		{
			startSpeed += Time.deltaTime * (1f/20);
		}
		UsGravity();
		CheckMove();
		ControllerMove();

		if (!ani.isPlaying)
		{
			if (gameMain.isAccelerate)
			{
				PlayAni("Run");
			}

			else
			{
				PlayAni("Normal");
			}
		}

		// isDown lasts 1.5 seconds after a duck, and Down obstacles only kill while it is false.
		if (isDown && Time.time > downTime)
		{
			isDown = false;
		}
	}

    void FixedUpdate()
    {
     
    }


	private void UsGravity()
	{
		if (!controller.isGrounded)
		{
			moveVelocity.y -= Time.deltaTime * gravityDown;
		}
	}
	private void CheckMove()
	{
		moveVelocity.z = startSpeed;
		if (propSpeed != -1)
		{
			moveVelocity.z = propSpeed;
		}
		Vector3 to = this.transform.position - toObject[toIndext].transform.position;
		float xV = 0;
		// Sideways speed equals the current forward ramp speed and points toward the target lane
		// while the player is more than 0.2 units away.
		if (Mathf.Abs(to.x) > 0.2f)
		{
			if (to.x > 0)
			{
				xV = -startSpeed;
			}
			else
			{
				xV = startSpeed;
			}
		}
		moveVelocity.x = xV;
	}
	
	private void ControllerMove()
	{
		controller.Move(moveVelocity * Time.deltaTime);
		Vector3 to = this.transform.position - toObject[toIndext].transform.position;
		// Within one unit of the lane, x snaps onto it, which ends the sideways drift.
		if (Mathf.Abs(to.x) < 1)
		{
			Vector3 position = this.transform.position;
			position.x = toObject[toIndext].transform.position.x;
			this.transform.position = position;
		}
		
	}

	private void CheckPlayerControl()
	{
		if (Input.GetMouseButtonDown(0))
		{
			touchState = 1;
		}

		if (Input.GetMouseButtonUp(0))
		{
			touchState = 0;
			haveTouch = false;
		}

		if (Input.GetMouseButton(0) && touchState != 2)
		{
			if (!haveTouch)
			{
				startPoint = Input.mousePosition;
				haveTouch = true;
			}
			else
			{
				Vector3 swipe = Input.mousePosition - startPoint;
				// A drag longer than 20 pixels counts as one swipe, and the larger axis wins, so a
				// drag of (30, -10) is a right swipe.
				if (swipe.magnitude > 20)
				{
					touchState = 2;
					haveTouch = false;
					if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
					{
						if (swipe.x < 0)
						{
							Left();
						}
						else
						{
							Right();
						}
					}
					else
					{
						if (swipe.y > 0)
						{
							Up();
						}
						else
						{
							Down();
						}
					}
				}
			}
		}
	}
		public delegate void ControlDelegate(Control_Direction Direction);
	     public event ControlDelegate ControlEvent;
	private void Left()
	{
		if (ControlEvent != null)
		{
			ControlEvent(Control_Direction.Left);
		}
		if (GameMain.GameState != (int)ProGameState.GameReady)
		{
			return;
		}
		if (toIndext > 0)
		{
			toIndext--;
			PlayAni("Left");
		}
        
	}

	private void Right()
	{
		if (ControlEvent != null)
		{
			ControlEvent(Control_Direction.Right);
		}
		if (GameMain.GameState != (int)ProGameState.GameReady)
		{
			return;
		}
		if (toIndext < 2)
		{
			toIndext++;
			PlayAni("Right");
		}
	}
	
	private void Up()
	{
		if (GameMain.GameState != (int)ProGameState.GameReady)
		{
			return;
		}
		if (controller.isGrounded)
		{
			if (JumperEvent != null)
			{
				JumperEvent();
			}
			// The jump plays Up_0 or Up_1, because the integer upper bound is excluded.
			moveVelocity.y = jumpVelocity;
			int n_AniIndext = Random.Range(0,2);
			PlayAni("Up_" + n_AniIndext);
		}
	}
	
	private void Down()
	{
		if (GameMain.GameState != (int)ProGameState.GameReady)
		{
			return;
		}
		if (!controller.isGrounded)
		{
			// A duck while airborne also forces the player downward at jump speed.
			moveVelocity.y = -jumpVelocity;
		}
		if (DownEvent != null)
		{
			DownEvent();
		}
		int n_Ani = Random.Range(0,2);
		PlayAni("Down_" + n_Ani);
		isDown = true;
		downTime = Time.time + 1.5f;
	}

	public void PropFly()
	{
        moveVelocity.y = jumpVelocity * 2;
		PlayAni("Up_2");
	}

	void OnControllerColliderHit ( ControllerColliderHit hit  )
	{
        Prop prop = hit.collider.GetComponent<Prop>();
        if (prop != null)
        {
            PropType type = prop.propType;
            switch (type)
            {
                case PropType.Car:
                    Vector3 point = prop.transform.position - this.transform.position;
					print(gameMain.isInvincible);
					if (gameMain.isRelief)
					{
						return;
					}
                    // While relief is active, car hits are ignored. Otherwise invincibility
                    // absorbs one hit: it is switched off, relief starts and the sprite flash
                    // begins at alpha 2.
                    if (gameMain.isInvincible)
                    {
                        gameMain.SetInvincible(false,0);
						gameMain.Relief();
						guiCamera.panel_Particle.ShowInvincible(2);
                    }
                    else if (Mathf.Abs(point.x) < 2 && point.z > 0)
                    {
                        // A car within 2 units sideways and ahead of the player counts as a
                        // head-on crash and gets its own death clip.
                        Die("Die_2");
                    }
                    else
                    {
                        RandomDie();
                    }
                    break;
            }
        }
       
    }

    public void RandomDie()
    {
        if (gameMain.isInvincible)
        {
            gameMain.SetInvincible(false, 0);
			gameMain.Relief();
			guiCamera.panel_Particle.ShowInvincible(2);
            return;
        }
        string[] nameList = {"Die_0","Die_1","Die_3"};
        string Name = nameList[Random.Range(0,nameList.Length)];
        Die(Name);
    }

	public void Die(string Name)
	{
		if (!isDie)
		{
			ZSound.zSound.StopSound("bg");
			ZSound.zSound.PlaySound("end",false,SourceType.Fx,"Sound/");
			// The clip plays before isDie is set, because PlayAni ignores every request once isDie
			// is true.
			PlayAni(Name);
			isDie = true;
			GameMain.GameState = 4;
            // The first two deaths show the die panel after one second, passing the earlier death
            // count. From the third death on, the relive offer is declined at once.
            if (endTimes < 2)
            {
                StartCoroutine("DieTime", endTimes);
            }
            else
            {
                guiCamera.ButtonReliveNo();
            }
			endTimes++;
		}
	}

	IEnumerator DieTime(int StateTimes)
	{
		yield return new WaitForSeconds(1);
		guiCamera.ShowDiePanel(StateTimes);
	}

	IEnumerator ChestTiem()
	{
		yield return new WaitForSeconds(1);
		guiCamera.ShowPanelChest(true);
	}

    public void PlayAni(string Name)
    {
		if (isDie)
		{
			return;
		}
        ani.Play(Name);
    }
	
	public void SetAni(Animation StateAni)
	{
		ani = StateAni;
	}


	public void SetPropSpeed(float StateSpeed)
	{
		propSpeed = StateSpeed;
	}

	public void SetStartSpeed(float State)
	{
		startSpeed *= State;
	}

	public delegate void DownDelegate();
		 public event DownDelegate DownEvent;
		 public delegate void JumperDelegate();
		 public event JumperDelegate JumperEvent;
}

public enum Control_Direction { Left, Right }
