/*
 * Fades the invincibility sprite. ShowInvincible sets an alpha value, and each frame it drops by
 * the elapsed seconds until it reaches zero, so ShowInvincible(2) fades out over two seconds.
 */
using UnityEngine;

public class Panel_Particle : MonoBehaviour {
	public UISprite sprite_Invincible;
	public float show_A;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckShow();
	}

	private void CheckShow()
	{
		if (show_A > 0)
		{
			show_A -= Time.deltaTime;
		}
		if (show_A < 0)
		{
			show_A = 0;
		}
		Color color = sprite_Invincible.color; 
		if (color.a != show_A)
		{
			color.a = show_A;
			sprite_Invincible.color = color;
		}
		
	}

	public void ShowInvincible(int State)
	{
		show_A = State;
	}
}
