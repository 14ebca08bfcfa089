/*
 * A task-list row that shows text from TaskText.taskText and slides along local x. SetMoveIndext
 * waits 0.7 seconds before setting moveIndext. After that, Update eases x toward 0 for the value 1
 * or toward 600 for the value 2; any other value leaves the row still.
 */
using UnityEngine;
using System.Collections;

public class TaskItem : MonoBehaviour {
	public int indext;
	public int showIndext;
	public UILabel showText;
	public GameObject showOk;
	public int moveIndext;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(moveIndext == 1){
			Vector3 form_vector3 = transform.localPosition;
			form_vector3.x =0;
			transform.localPosition = Vector3.Lerp(transform.localPosition,form_vector3,Time.deltaTime*4);

		}
		if(moveIndext == 2){
			Vector3 form_vector3 = transform.localPosition;
			form_vector3.x =600;
			transform.localPosition = Vector3.Lerp(transform.localPosition,form_vector3,Time.deltaTime*4);
		}
	}

	public void SetIndext(int StateIndext){
		showIndext = StateIndext;
		// showIndext must be a valid index into taskText, or this lookup throws.
		showText.text = TaskText.taskText[showIndext];

	}

	public void SetMoveIndext(int State){
		StartCoroutine("MoveIndextTime",State);
	}

	IEnumerator MoveIndextTime(int State){
		yield return new WaitForSeconds(0.7f);
		moveIndext = State;
	}
}
