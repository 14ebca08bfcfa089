// Stand-in for the NGUI widgets (not NGUI's code): each keeps the value the scripts set; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>A button: a click, which the host makes, sends functionName to target (its own object when none is set).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}

/// <summary>A scale tween: keeps the direction it was last played in.</summary>
public class TweenScale : MonoBehaviour
{
	public bool forward;

	public void Play(bool forward)
	{
		this.forward = forward;
	}
}
