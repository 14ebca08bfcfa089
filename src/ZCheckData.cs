/*
 * On start, compares today's date with endTime, read as year, month and day, and loads sceneName
 * on or after that day.
 */
using UnityEngine;
using System;

public class ZCheckData : MonoBehaviour {
	public int[] endTime;
	public string sceneName;
	// Use this for initialization
	void Start () {
		DateTime date = DateTime.Now;
		int year = date.Year;
		int Month = date.Month;
		int Day = date.Day;
		// endTime needs at least three entries.
		if(year>endTime[0])
			ToNull();
		else if(year==endTime[0]&&Month>endTime[1])
			ToNull();
		else if(year==endTime[0]&&endTime[1]==Month&&Day>=endTime[2])
			ToNull();
	}

	void ToNull(){
		Application.LoadLevel(sceneName);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
