/*
 * Makes fullSprite blink while the slider is full: its alpha drops at 2 per second and wraps back
 * to 1 on reaching 0. When the slider is not full, the alpha is held at 0.
 */
using UnityEngine;

public class ShowBar : MonoBehaviour {
	public UISlider slider;
	public UISprite fullSprite;
	public float showA;
	float preValueA;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckShowA();
	}

	void CheckShowA(){
		if(slider.sliderValue==1){
			showA-=Time.deltaTime*2;
			if(showA<=0){
				showA = 1;
			}
		}else{
			showA = 0;
		}
		// The sprite color is written only when the alpha actually changed.
		if(preValueA!=showA){
			preValueA = showA;
			Color newColor = fullSprite.color;
			newColor.a = showA;
			fullSprite.color = newColor;
		}
	}

	public void SetSlider(float State){
		slider.sliderValue = State;
	}
}
