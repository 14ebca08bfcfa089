/*
 * Wires a UIButtonMessage on the same object so that clicks call ButtonSelect here, which sends
 * indext to the named function on target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZButtonMessage : MonoBehaviour {
	public GameObject target;
	public string function;
	public int indext;
	public UIButtonMessage uiBut;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckState();
	}

	void CheckState(){
		// The wiring runs once, when uiBut is first found, and because of ExecuteInEditMode it
		// also runs in the editor.
		if(uiBut==null){
			uiBut = GetComponent<UIButtonMessage>();
			if(uiBut!=null){
				uiBut.target = gameObject;
				uiBut.functionName = "ButtonSelect";
			}
		}
	}

	public void ButtonSelect(){
		if(target!=null){
			target.SendMessage(function,indext);
		}
	}

}
