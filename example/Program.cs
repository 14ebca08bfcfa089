// The start: does the engine's part on the engine stand-in. It loads the game's scene, runs its frames and
// turns the commands typed on standard input into clicks, swipes, keys and waits.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1f / 30;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>Registers the scene, loads it and runs its first frame.</summary>
	public static void Start()
	{
		Engine.AddScene(0, "Main", MainScene.Build);
		Engine.LoadScene(0);
		Engine.Frame(FrameTime);
	}

	public static void Command(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int number;
		float seconds;
		if (word.Length == 0)
			return;
		if (word[0] == "click" && word.Length == 2)
			Click(word[1]);
		else if (word[0] == "click" && word.Length == 3)
			Send(word[1], word[2], null);
		else if (word[0] == "click" && word.Length == 4 && int.TryParse(word[3], out number))
			Send(word[1], word[2], number);
		else if (word[0] == "swipe" && word.Length == 2 && Array.IndexOf(new[] { "left", "right", "up", "down" }, word[1]) >= 0)
			Swipe(word[1]);
		else if (word[0] == "key" && word.Length == 2 && (word[1] == "A" || word[1] == "F"))
			Key(word[1] == "A" ? KeyCode.A : KeyCode.F);
		else if (word[0] == "wait" && word.Length == 2 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Wait(seconds);
		else if (word[0] == "show" && word.Length == 1)
			Show();
		else
			Console.WriteLine("error: unknown command: " + line);
	}

	/// <summary>Touches the NGUI button of that name, if it is on the screen, and runs the frame of the click and the next.</summary>
	public static void Click(string name)
	{
		GameObject button = GameObject.Find(name);
		if (button == null || button.GetComponent<UIButtonMessage>() == null)
		{
			Console.WriteLine("error: no button " + name + " on the screen (swipe left or right to browse a list)");
			return;
		}
		button.SendMessage("OnClick");
		Wait(2 * FrameTime);
	}

	/// <summary>Does what a scene button does: sends the method, with the value if given, to the active object of that name;
	/// then runs the frame of the click and the next, so that a scene it loads has started.</summary>
	public static void Send(string name, string method, object value)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("error: no active object " + name);
			return;
		}
		target.SendMessage(method, value);
		Wait(2 * FrameTime);
	}

	/// <summary>Presses, drags 100 pixels that way and releases the mouse, a frame each.</summary>
	public static void Swipe(string direction)
	{
		Vector3 from = new Vector3(200, 200, 0);
		Vector3 drag = direction == "left" ? Vector3.left : direction == "right" ? Vector3.right : direction == "up" ? Vector3.up : -Vector3.up;
		Input.PressMouse(from);
		Engine.Frame(FrameTime);
		Input.MoveMouse(from + drag * 100);
		Engine.Frame(FrameTime);
		Input.ReleaseMouse();
		Engine.Frame(FrameTime);
	}

	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Frame(FrameTime);
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
			Engine.Frame(FrameTime);
	}

	/// <summary>Prints the screen: the active panels, labels and visible sprites, the four tasks, the game state, the saved coins,
	/// the score and the music.</summary>
	public static void Show()
	{
		List<string> shown = new List<string>();
		foreach (GameObject panel in MainScene.panels)
			if (panel.activeInHierarchy)
				shown.Add(panel.name);
		Console.WriteLine("panels: " + string.Join(", ", shown));
		foreach (GameObject go in Engine.Objects)
		{
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (!go.activeInHierarchy || go.transform.position.x < -10000)
				continue;
			if (label != null && label.text != "")
				Console.WriteLine("  " + go.name + ": " + label.text);
			else if (label == null && sprite != null && sprite.color.a > 0)
				Console.WriteLine("  " + go.name + ": sprite, alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture));
		}
		GUICamera gui = (GUICamera)UnityEngine.Object.FindObjectOfType(typeof(GUICamera));
		shown.Clear();
		foreach (TaskItem task in gui.taskItem)
			shown.Add(task.showText.text);
		Console.WriteLine("tasks: " + string.Join(" | ", shown));
		AudioSource music = ZSound.zSound.gameObject.GetComponent<AudioSource>();
		Console.WriteLine("GameState: " + GameMain.GameState + ", saved coins: " + PlayerPrefs.GetInt("Gold") + ", score: " + (int)gui.gameMain.score
			+ ", music: " + (music == null || !music.isPlaying ? "stopped" : music.mute ? "muted" : "playing"));
	}
}
