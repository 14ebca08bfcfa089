/*
 * Shows one of several ZItem entries at a time and keeps their state in step with saved shop data.
 * Update_State reads one state character per entry from ZGameClass, for players or skateboards
 * depending on showType, and passes it to ZItem.ShowIndext. UpdateShowState then marks the entry
 * that matches gameMain's current selection. ButtonAdd and ButtonReduce step showIndext within the
 * array bounds, a Left direction calls ButtonAdd and Right calls ButtonReduce, and ButtonSelect
 * sends an index to target by SendMessage.
 */
using UnityEngine;

public class ShowObject : MonoBehaviour {
	public GameMain gameMain;
	public ZItem[] showObject;
	public int showIndext;
	public GameObject target;
	public string functionName;
	public enum ShowType{Player,Skateboard,Null};
	public ShowType showType;
	public bool control_Direction;
	// Use this for initialization
	void Awake () {
		Update_State();
		if(control_Direction){
			// This runs in Awake, before Start reassigns gameMain through FindObjectOfType, so the
			// subscription needs gameMain to already be set in the Inspector.
			gameMain.playerControl.ControlEvent += new PlayerControl.ControlDelegate(Control_Direction_Event);
		}
	}

	void Start(){
		gameMain = FindObjectOfType(typeof(GameMain)) as GameMain;
		UpdateShowState();
	}

	void Update_State(){
		for(int i=0;i<showObject.Length;i++){
			string stateValue = string.Empty;
			switch(showType){
			case ShowType.Player:
				stateValue = ZGameClass.GetPlayer(i);
				break;
			case ShowType.Skateboard:
				stateValue = ZGameClass.GetSkateboard(i);
				break;
			}
			// With ShowType.Null the entries keep whatever state they already show.
			if(showType!=ShowType.Null){
				showObject[i].ShowIndext(stateValue);
			}
		}
	}

	void Update () {
	}

	public void ShowIndext(int StateIndext){
		showIndext = StateIndext;
		for(int i=0;i<showObject.Length;i++){
			if(i==StateIndext){
				showObject[i].gameObject.SetActive(true);
			}else{
				showObject[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Re-applies the visible entry each time the object is enabled.
	/// </summary>
	public void OnEnable(){
		ShowIndext(showIndext);
	}

	public void ButtonAdd(){
		if(showIndext<showObject.Length-1)
			showIndext++;
		ShowIndext(showIndext);
	}

	public void ButtonReduce(){
		if(showIndext>0)
			showIndext--;
		ShowIndext(showIndext);
	}

	public void ButtonSelect(int Indext){
		if(target!=null){
			target.SendMessage(functionName,Indext);
		}
	}

	public void UpdateShowState(){
		Update_State();
		for(int i=0;i<showObject.Length;i++){
			switch(showType){
			case ShowType.Player:
				showObject[i].SetSelect(gameMain.select_Player);
				break;
			case ShowType.Skateboard:
				showObject[i].SetSelect(gameMain.select_Skateboard);
				break;
			}
		}
	}

	void Control_Direction_Event(Control_Direction State){
		Debug.LogError(State);
		switch(State){
		case Control_Direction.Left:
			ButtonAdd();
			break;
		case Control_Direction.Right:
			ButtonReduce();
			break;
		}
	}
}
