using UnityEngine;

public class RemoveProp : MonoBehaviour {
	public PropType[] propType;
	public int[] removeNumber;
	public GameMain gameMain;
	// Use this for initialization
	void Awake () {
		gameMain.GameEnd_Event += GameEnd;
	}

	/// <summary>
	/// Counts are loaded by the enum name as the PlayerPrefs key, with 0 when the key is missing.
	/// </summary>
	void Start(){
		removeNumber = new int[propType.Length];
		for(int i=0;i<propType.Length;i++)
			removeNumber[i] = PlayerPrefs.GetInt(""+propType[i]);
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider Other){
		Prop form_Prop = Other.GetComponent<Prop>();
		if(form_Prop!=null){
			// With no types configured every prop entering the trigger is released back to its
			// pool.
			if(propType.Length==0)
				form_Prop.SetUse(false);
			for(int i=0;i<propType.Length;i++){
				if(form_Prop.propType==propType[i]){
					removeNumber[i]++;
					form_Prop.SetUse(false);
				}
			}
		}
	}

	/// <summary>
	/// Writes each count back under the same key it was loaded from, when the run ends.
	/// </summary>
	void GameEnd(){
		for(int i=0;i<removeNumber.Length;i++)
			PlayerPrefs.SetInt(""+propType[i],removeNumber[i]);
	}

	public int GetRemoveNumber(PropType State){
		for(int i=0;i<propType.Length;i++){
			if(propType[i]==State)
				return removeNumber[i];
		}
		return 0;
	}

}
