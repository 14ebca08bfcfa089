/*
 * Spawns pooled props ahead of the player as it moves along z. Update shrinks the car spacing,
 * then CheckCar and CheckGold each place a new batch once the player comes close to their far
 * marker. Each placement goes through GetProp, which keeps one SaveProp list per prefab index and
 * reuses an instance whose isUse is false before instantiating a new one. CheckCar places a prefab
 * 0..5 in a lane and CheckProp adds one or two more props at the same z, chosen by weighted draws
 * in GetPropIndext. ShowPoint lays a row of five prefab-9 props.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropCenter : MonoBehaviour {
	public Prop[] propPrefabs;
	public PlayerControl player;
	public Vector3 farCarPoint;
	public Vector3 farGoldPoint;
	public GameMain gameMain;
	public float car_Interval;
	/// <summary>
	/// The spacing in z between car spawns starts at max_Car_Interval and shrinks toward
	/// min_Car_Interval as the run goes on.
	/// </summary>
	public float max_Car_Interval = 50;
	public float min_Car_Interval = 15;
	public delegate void AddPropDelegate(PropType State);
	public event AddPropDelegate AddPropEvent;
	/// <summary>
	/// Indexed by prefab index, so each index passed to GetProp must be below both this length and
	/// the length of propPrefabs.
	/// </summary>
	public SaveProp[] saveProp = new SaveProp[10];
	// Use this for initialization
	void Start () {
		// The car marker starts 50 units ahead of the player at height 0; the gold marker starts
		// 50 ahead and 0.8 below the player.
		farCarPoint = new Vector3(player.transform.position.x,0,player.transform.position.z)+new Vector3(0,0,50);
		farGoldPoint = player.transform.position+new Vector3(0,-0.8f,50);
		car_Interval = max_Car_Interval;
	}
	
	// Update is called once per frame
	void Update () {
		// Shrinks by 0.5 per second: going from 50 to 15 takes about 70 seconds. The check runs
		// before the subtraction, so the last step can leave it slightly below the minimum.
		if(car_Interval>min_Car_Interval)
			car_Interval+= -Time.deltaTime*0.5f;
		CheckCar();
		CheckGold();
		if(Input.GetKeyDown(KeyCode.F))
			gameMain.SetMagnet(true,25);
	}

	public Prop GetProp(int Indext){
		return GetProp(Indext,false);
	}

	/// <summary>
	/// Scans the pool for that prefab index and returns the first entry not in use. Callers of the
	/// one-argument overload set the position and then call SetUse(true) themselves.
	/// </summary>
	public Prop GetProp(int Indext,bool State){//获取道具
		SaveProp saveProp_Form = saveProp[Indext];
		for(int i=0;i<saveProp_Form.haveProp.Count;i++){//当列表不为空时
			if(!saveProp_Form.haveProp[i].isUse){
				saveProp_Form.haveProp[i].SetUse(State);
				return saveProp_Form.haveProp[i];
			}
		}
		// No free entry was found, so a new one is made, linked back to this center and added to
		// the pool, where later calls can reuse it.
		Prop newProp = Instantiate(propPrefabs[Indext]) as Prop;//当列表为空时
		newProp.SetPropCenter(this);
		newProp.SetUse(State);
		saveProp[Indext].haveProp.Add(newProp);
		return newProp;
	}

	public void CheckCar(){
		// At most one car batch per frame. A batch is placed when the marker is less than 100
		// units ahead of the player, and each batch moves the marker car_Interval further on.
		if(farCarPoint.z<player.transform.position.z+100){
			int prop_Indext = Random.Range(0,6);
			Prop newProp = GetProp(prop_Indext);
			Vector3 toObject_Position;
			farCarPoint += new Vector3(0,0,car_Interval);
			toObject_Position = farCarPoint;
			// Prefab 0 always goes to lane 1. Other prefabs go to lane 0 or 2: Random.Range(0,2)
			// gives 0 or 1, and a 1 is raised to 2.
			int toObject_Indext = Random.Range(0,3);
			if(prop_Indext==0){
				toObject_Indext = 1;
			}else{
				toObject_Indext = Random.Range(0,2);
				if(toObject_Indext==1)
					toObject_Indext++;
			}
			// The x passed in is replaced per lane inside CheckProp, so only the new z matters
			// there.
			CheckProp(toObject_Indext,toObject_Position);
			toObject_Position.x = player.toObject[toObject_Indext].transform.position.x;
			newProp.transform.position = toObject_Position;
			newProp.SetUse(true);
		}
	}

	public void CheckProp(int StateIndext,Vector3 ToPosition){
		int[] get_PropIndext = new int[]{};
		int[] get_PropPosition = new int[]{};
		if(StateIndext==0||StateIndext==2){
			get_PropIndext = new int[1];
			// Only the first two weights are read. A roll below 0.3 picks Jump, a roll from 0.3 to
			// 0.6 picks Down, and any roll at or above 0.6 keeps the default bucket 0, which is
			// Jump.
			get_PropIndext[0] = GetPropIndext(propPrefabs,new PropType[]{PropType.Jump,PropType.Down},new float[]{0.3f,0.3f,0.1f});
			get_PropPosition = new int[1];
			if(StateIndext==0){
				// A car in lane 0 gets its extra prop in lane 1 or 2; a car in lane 2 gets it in
				// lane 0 or 1.
				get_PropPosition[0] = Random.Range(1,3);
			}else{
				get_PropPosition[0] = Random.Range(0,2);
			}
		}else if(StateIndext==1){
			get_PropIndext = new int[2];
			// These weights add up to 0.9, so a roll at or above 0.9 falls back to the first type,
			// Jump.
			get_PropIndext[0] = GetPropIndext(propPrefabs,new PropType[]{PropType.Jump,PropType.Down,PropType.Magnet,PropType.Accelerate,PropType.Invincible},new float[]{0.3f,0.3f,0.1f,0.1f,0.1f});
			get_PropIndext[1] = GetPropIndext(propPrefabs,new PropType[]{PropType.Jump,PropType.Down,PropType.Magnet,PropType.Accelerate,PropType.Invincible},new float[]{0.3f,0.3f,0.1f,0.1f,0.1f});
			get_PropPosition = new int[]{0,1};
		}
		for(int i=0;i<get_PropIndext.Length;i++){
			Prop newProp = GetProp(get_PropIndext[i]);
			// ToPosition is a Vector3 passed by value, so changing its x here does not affect the
			// caller's copy.
			ToPosition.x = player.toObject[get_PropPosition[i]].transform.position.x;
			newProp.transform.position = ToPosition;
			newProp.SetUse(true);
		}
	}

	public void CheckGold(){
		// Every time the player comes within 50 units of the gold marker, the marker moves forward
		// 50 and a new row is laid from it.
		if(farGoldPoint.z<player.transform.position.z+50){
			farGoldPoint.z+=50;
			ShowPoint(farGoldPoint);
		}
	}

	void ShowPoint(Vector3 StartPoint){
		Vector3 upPoint = StartPoint;
		int toObject_Indext = 1;
		for(int i=0;i<player.toObject.Length;i++){
			if(farGoldPoint.x==player.toObject[i].transform.position.x){
				toObject_Indext = i;
				break;
			}
		}
		// Picks lane 0, 1 or 2 at random for the whole row.
		toObject_Indext = Random.Range(0,3);
		// Five props in one lane spaced 2.5 apart: at z, z+2.5, and so on up to z+10.
		for(int i=0;i<5;i++){
			if(toObject_Indext==0){
				upPoint.x = player.toObject[0].transform.position.x;
			}else if(toObject_Indext==2){
				upPoint.x = player.toObject[2].transform.position.x;
			}else{
				upPoint.x = player.toObject[1].transform.position.x;
			}
			Prop newProp = GetProp(9);
			newProp.transform.position = upPoint;
			newProp.SetUse(true);
			upPoint+=new Vector3(0,0,2.5f);
		}
		// Stores the row's lane x on the marker; its z is advanced only by CheckGold.
		farGoldPoint.x = upPoint.x;
	}

	/// <summary>
	/// Returns -1 when the ray hits no collider, otherwise the distance from StartPoint to the hit
	/// point.
	/// </summary>
	float ToCarDistance(Vector3 StartPoint,Vector3 StateDirection){
		float carDistance = -1;
		RaycastHit newRay = RayPoint(StartPoint,StateDirection);
		if(newRay.collider!=null)
			carDistance = Vector3.Distance(StartPoint,newRay.point);
		return carDistance;
	}

	RaycastHit RayPoint(Vector3 StatePosition,Vector3 StateDirection){
		RaycastHit hit_Ray;
		if(Physics.Raycast(StatePosition,StateDirection,out hit_Ray,10000000)){
			Prop form_Prop = hit_Ray.collider.GetComponent<Prop>();
			if(form_Prop!=null&&form_Prop.propType==PropType.Car){
				return hit_Ray;
			}
		}
		return hit_Ray;
	}

	/// <summary>
	/// Groups the prefab indices by the requested types, walks the cumulative weights to choose a
	/// group, then picks uniformly within that group. For example, with weights 0.3, 0.3, 0.1 and a
	/// roll of 0.65, the running sums are 0.3, 0.6 and 0.7, so the third group is chosen. The
	/// chosen group must contain at least one prefab, or the list lookup throws.
	/// </summary>
	public int GetPropIndext(Prop[] FormProp,PropType[] State, float[] StateProb){//筛选几率获取道具
		List<int>[] formList = new List<int>[State.Length];
		for(int i=0;i<formList.Length;i++)
			formList[i] = new List<int>();
		for(int i=0;i<FormProp.Length;i++){//获取能筛选道具的列表
			for(int j=0;j<State.Length;j++){
				if(FormProp[i].propType==State[j]){//获取道具索引位置
					formList[j].Add(i);
				}
			}
		}
		int toList_indext = 0;//获取判断几率
		float formProb = Random.Range(0f,1f);
		float upProb = 0;
		for(int i=0;i<State.Length;i++){
			upProb+=StateProb[i];
			if(formProb<upProb){
				toList_indext = i;
				break;
			}
		}
		int toProp_Indext = Random.Range(0,formList[toList_indext].Count);//随机获取道具
		return formList[toList_indext][toProp_Indext];//返回道具的索引
	}

	/// <summary>
	/// Passes the type on to AddPropEvent subscribers, if there are any.
	/// </summary>
	public void AddProp(PropType State){
		if(AddPropEvent!=null)
			AddPropEvent(State);
	}
}

[System.Serializable]
public class SaveProp{
	public List<Prop> haveProp = new List<Prop>();
}
