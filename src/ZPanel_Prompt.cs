using UnityEngine;

public class ZPanel_Prompt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Button_Back(){
		// Requests an interstitial ad before reporting cancel.
		AdManager.Instance.CreateAndRequestInterstitial();
		// Reports 0 for back and 1 for pay to the callback passed to ShowPrompt.
		if(pay_Result!=null)
			pay_Result(0);
	}

	public void Button_Pay(){
		if(pay_Result!=null)
			pay_Result(1);
	}
	public delegate void Pay_Result(int State);
	/// <summary>
	/// The pay_Result.
	/// 显示可以支付的结果返回信息
	/// </summary>
	public Pay_Result pay_Result;
	public void ShowPrompt(Pay_Result State){//开启面板
		pay_Result = State;
		SetShow(true);
	}

	public void SetShow(bool State){//开启或关闭面板
		gameObject.SetActive(State);
	}
}
