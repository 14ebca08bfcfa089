/*
 * Switches the shown character. Only the selected model stays active, its Animation starts the
 * intro clip and is handed to PlayerControl, and the skateboard moves onto that character's bone.
 */
using UnityEngine;

public class PlayerChange : MonoBehaviour {
	public GameMain gameMain;
	public GameObject[] showPlayer;
	public GameObject[] showSkateboard;
	public GameObject[] showSkateboardBone;
	public GameObject skateboard;
	public PlayerControl playerControl;
	private Quaternion startRotation;
	public string startNormal = "StartNormal";
	void Awake()
	{
		// Captured before any reparenting, so each switch restores the board's original local
		// rotation.
		startRotation = skateboard.transform.localRotation;
	}
	// Use this for initialization
	void Start () {
		ChangeShowPlayer(gameMain.select_Player);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeShowPlayer(int StateIndext)
	{
		for(int i = 0; i < showPlayer.Length; i++)
		{
			if (i == StateIndext)
			{
				showPlayer[i].SetActive(true);
			}
			else
			{
				showPlayer[i].SetActive(false);
			}
		}

		// StateIndext must be a valid index into both showPlayer and showSkateboardBone.
		Animation ani = showPlayer[StateIndext].GetComponent<Animation>();
		ani.Play(startNormal);
		playerControl.SetAni(ani);
		skateboard.transform.parent = showSkateboardBone[StateIndext].transform;
		skateboard.transform.localPosition = new Vector3(0,0,0); 
		skateboard.transform.localRotation = startRotation;   
	}
}
