using UnityEngine;

public class StatusSwitch : MonoBehaviour {
	public int showState;
	public int state;
	public GameObject[] showObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Shows only the child at index State; an out-of-range value hides them all.
	/// </summary>
	public void SetState(int State){
		state = State;
		for(int i=0;i<showObject.Length;i++){
			if(i==State){
				showObject[i].SetActive(true);
			}else{
				showObject[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reapplies the stored state whenever the object is reactivated.
	/// </summary>
	public void OnEnable(){
		SetState(state);
	}
}
