/*
 * Runs the chest-opening sequence. ButtonOpen starts a coroutine that counts the opening, plays
 * the chest animation, draws a weighted random reward and shows it. It then either closes through
 * GUICamera or re-enables the button for the next chest. chestCount holds the chests left, and
 * rewardNumber holds the total openings, persisted in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class Panel_Chest : MonoBehaviour {
	public GameMain gameMain;
	public GameObject[] rewardList;
	public TweenScale showReward;
	public Animation ani;
	/// <summary>
	/// Weights per reward state by index; they sum to 96.3 and need not total 100.
	/// </summary>
	private float[] rewaedValue = new float[]{3.1f,3.2f,1f,4f,20f,65f};
	public UILabel goldText;
	public GameObject showButton;
	public GameObject showButtonRe;
	public GUICamera guiCamera;
	public int chestCount;

	public static int rewardNumber =  0;
	// Use this for initialization
	void Start () {
		rewardNumber = PlayerPrefs.GetInt("rewardNumber");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonOpen()
	{
		StartCoroutine("OpenRewardTime");
		showButton.SetActive(false);
		showButtonRe.SetActive(false);
	}

	IEnumerator OpenRewardTime()
	{
		rewardNumber++;
		PlayerPrefs.SetInt("rewardNumber",rewardNumber);
		ShowReward(-1);
		goldText.text = string.Empty; 
		chestCount--;
		if (chestCount < 0)
		{
			chestCount = 0;
		}
		yield return null;
		ani.Play();
		float n_ani = ani.clip.length;
		// The sound and reward start 0.2 seconds before the opening clip ends.
		yield return new WaitForSeconds(n_ani - 0.2f);
		ZSound.zSound.PlaySound("chest",false,SourceType.Fx,"Sound/");
		RandomReward();
		showReward.Play(true);
		yield return new WaitForSeconds(1);
		if (chestCount == 0)
		{
			ani.Play("Close");
			guiCamera.OpenChestEnd();
		}
		else
		{
			showButtonRe.SetActive(true);
		}
	}

	void RandomReward()
	{
		// Cumulative pick: a draw of 10 passes 3.1, 6.3 and 7.3 and stops at 11.3, giving state 3
		// and 1000 to 9999 gold.
		float randomValue = Random.Range(0f,rewaedValue.Sum());
		float upValue = 0;
		int state = -1;
		for(int i = 0; i < rewaedValue.Length; i++)
		{
			upValue += rewaedValue[i];
			if (randomValue <= upValue)
			{
				state = i;
				break;
			}

		}
		print("N_Random:" + state);
		int RewardState = - 1 ;
		int addgold = -1 ;
		switch(state)
		{
			case 0:
			// Integer Random.Range excludes the upper bound, so this yields 1 to 5, and
			// skateboards yield 6 to 12 (0 to 6 after the offset). The same value picks the
			// rewardList entry shown.
			RewardState = Random.Range(1,6); 
			gameMain.Reward_Player(RewardState);
			break;
			
			case 1:
			RewardState = Random.Range(6,13);
			gameMain.Reward_Skateboard(RewardState - 6); 
			break;

			case 2:
			// Gold rewards show rewardList[0] and write the amount into goldText.
			RewardState = 0;
			addgold = Random.Range(10000,100000);
			break;

			case 3:
			RewardState = 0;
			addgold = Random.Range(1000,10000);
			break;

			case 4:
			RewardState = 0;
			addgold = Random.Range(10,100);
			break;

			case 5:
			RewardState = 0;
			addgold = Random.Range(100,1000);
			break;

			
		}
		ShowReward(RewardState);
		if (addgold != -1)
		{
			gameMain.ChangeGold(addgold);
			goldText.text = addgold + string.Empty;
		}
	}

	void ShowReward(int State)
	{
		for(int i = 0; i < rewardList.Length; i++)
		{
			if (State == i)
			{
				rewardList[i].SetActive(true);
			}
			else
			{
				rewardList[i].SetActive(false);
			}
		}
	}

	void OnEnable()
	{
		if (chestCount >= 0)
		{
			showButtonRe.SetActive(false);
			showButton.SetActive(true);
			showReward.Play(false);
			ani.Play("Close");
		}
	}

	void OnDisable()
	{
		ani.Play("Close");
	}

	public void SetChestCount(int State)
	{
		chestCount = State;
	}
}
