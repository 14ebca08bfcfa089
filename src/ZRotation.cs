/*
 * Spins the object on the chosen axes at speed each frame, using RotateAround when isWord is set
 * and Rotate otherwise. StartShow runs a timed spin: it sets speed, waits ShowTime seconds, then
 * sets speed to 0 and restores the rotation recorded in Start.
 */
using UnityEngine;
using System.Collections;

public class ZRotation : MonoBehaviour {
	public bool x;
	public bool y;
	public bool z;
	public float speed;
	protected Quaternion startRotation;
	public bool isWord;
	// Use this for initialization
	void Start () {
		startRotation = transform.rotation;
	}
	// Update is called once per frame
	void Update () {
		if(isWord){
			if(x)
				transform.RotateAround(Vector3.left,Time.deltaTime*speed);
			if(y)
				transform.RotateAround(Vector3.up,Time.deltaTime*speed);
			if(z)
				transform.RotateAround(Vector3.forward,Time.deltaTime*speed);
		}else{
			if(x)
				transform.Rotate(Vector3.left,Time.deltaTime*speed);
			if(y)
				transform.Rotate(Vector3.up,Time.deltaTime*speed);
			if(z)
				transform.Rotate(Vector3.forward,Time.deltaTime*speed);
		}
	}

	public void StartState(){
		transform.rotation = startRotation;
	}

	public void StartShow(float ShowTime, float Speed){
		// Stops any earlier show, so its pending wait cannot zero the speed in the middle of the
		// new one.
		StopAllCoroutines();
		StartCoroutine(WaitTimeShow(ShowTime, Speed));
	}

	IEnumerator WaitTimeShow(float ShowTime, float Speed){
		speed = Speed;
		yield return new WaitForSeconds(ShowTime);
		speed = 0;
		StartState();
	}
}
