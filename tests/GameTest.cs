using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the start does, on a clean PlayerPrefs file of its own.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		PlayerPrefs.DeleteAll();
		Restart();
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
	}

	/// <summary>A restart of the program: static state back to its start, the scene loaded anew.</summary>
	protected static void Restart()
	{
		GameMain.GameState = 0;
		Time.timeScale = 1;
		ZGameClass.shop_Player = "";
		ZGameClass.shop_Skateboard = "";
		SoomlaStore.billingAnswersPaid = false;
		UnityEngine.Random.seed = 7;
		Program.Start();
	}

	protected static T Find<T>() where T : class
	{
		return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
	}

	protected static GameMain Main { get { return Find<GameMain>(); } }
	protected static GUICamera Gui { get { return Find<GUICamera>(); } }
	protected static Transform Player { get { return Main.transform; } }

	protected static void Click(string name, string method)
	{
		Program.Send(name, method, null);
	}

	protected static void Wait(float seconds)
	{
		Program.Wait(seconds);
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	protected static string[] Panels()
	{
		return MainScene.panels.Where(p => p.activeInHierarchy).Select(p => p.name).ToArray();
	}

	protected static AudioSource Music()
	{
		return ZSound.zSound.gameObject.GetComponent<AudioSource>();
	}

	protected static void StartRun()
	{
		Click("GUI", "ButtonStartGame");
		Wait(0.6f);
	}

	/// <summary>Lays a prop of the prefab from the pool, ahead of the player in the lane.</summary>
	protected static Prop Place(int prefab, float ahead, int lane)
	{
		PropCenter center = Find<PropCenter>();
		Prop prop = center.GetProp(prefab);
		prop.transform.position = new Vector3(center.player.toObject[lane].transform.position.x, 0, Player.position.z + ahead);
		prop.SetUse(true);
		return prop;
	}

	/// <summary>A car in the player's lane: the run crashes.</summary>
	protected static void Crash()
	{
		Place(0, 3, Main.playerControl.toIndext);
		Wait(0.5f);
	}

	/// <summary>Crashes and declines the revive: the run ends.</summary>
	protected static void EndRun()
	{
		Crash();
		Wait(1);
		Click("GUI", "ButtonReliveNo");
	}
}
