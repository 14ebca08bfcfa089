/*
 * Shows one entry's state by activating the matching child in object_State. State 0 also shows the
 * lock, and state 2 marks the entry as selected without being remembered.
 */
using UnityEngine;

public class ZItem : MonoBehaviour {
	public int indext;
	public GameObject[] object_State;
	public bool isPrint;
	public int saveState;
	public GameObject object_Lock;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowIndext(string State){
		// State must be a digit string, or int.Parse throws.
		ShowObject(int.Parse(State));
	}

	void ShowObject(int State){
		if(isPrint){
			Debug.LogError(State);
		}
		if(State==0&&object_Lock!=null){
			object_Lock.SetActive(true);
		}else if(object_Lock!=null){
			object_Lock.SetActive(false);
		}
		// saveState keeps the last non-2 state, so SetSelect can restore it after another index
		// becomes selected.
		if(State!=2)
			saveState = State;
		for(int i=0;i<object_State.Length;i++){
			if(State==i){
				object_State[i].SetActive(true);
			}else{
				object_State[i].SetActive(false);
			}
		}
	}

	public void SetSelect(int State){
		if(State==indext){
			ShowObject(2);
		}else{
			ShowObject(saveState);
		}
	}
}
