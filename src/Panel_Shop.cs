/*
 * A shop panel that keeps the store service running while it exists. It grants a once-per-day 1000
 * gold reward, tracked by the date string saved in PlayerPrefs.
 */
using UnityEngine;

public class Panel_Shop : MonoBehaviour {
	public GameMain gameMain;
	public UISprite button_Reward;
	public UISprite button_HaveReward;
	public bool isNew;
	// Use this for initialization
	void Start () {
		Game.Instance.IAPManager.StoreOpening();
		CheckReward();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		Game.Instance.IAPManager.StoreClosing();
	}

	public void Button_Reward()
	{
		GetReward();
	}
	
	private void GetReward()
	{
		string lastReward = PlayerPrefs.GetString("lastReward");
		string now = System.DateTime.Now.ToShortDateString();
		// Any date string that differs from the saved one, whether later or earlier, allows a
		// claim. The format follows the device culture's short date.
		if (lastReward != now)
		{
			PlayerPrefs.SetString("lastReward",now);
			gameMain.ChangeGold(1000);
			CheckReward();
		}
	}

	private void CheckReward()
	{
		string lastReward = PlayerPrefs.GetString("lastReward");
		string now = System.DateTime.Now.ToShortDateString();	
		if (lastReward == now)
		{
			button_Reward.gameObject.SetActive(false);
			button_HaveReward.gameObject.SetActive(true);
		}
		else
		{
			button_Reward.gameObject.SetActive(true);
			button_HaveReward.gameObject.SetActive(false);
		}
	}
}
