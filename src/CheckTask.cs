/*
 * Counts one run's events through handlers subscribed in Awake: jumps, ducks, lane changes and
 * pick-ups. Other counts are read from GameMain, the Behind RemoveProp and PlayerPrefs. Every
 * frame, a "PayChest" flag of 1 is turned into one more "ChestBuy". At the run's end,
 * CheckHaveTask adds four of this run's counts to lifetime PlayerPrefs totals, once per instance.
 * It then tests each shown task id against its row of the rule table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Checks which of the four shown tasks (GUICamera.taskIndext) the ending run completed. A task's rule is
/// one row of the table below: counter >= target, and for a few, another counter still 0.
/// </summary>
public class CheckTask : MonoBehaviour {
	public GameMain gameMain;
	public GUICamera guiCamera;
	public PropCenter propCenter;
	/// <summary>
	/// The RemoveProp behind the player that counts the obstacles passed (Car, Jump, Down).
	/// </summary>
	public RemoveProp removeProp;

	/// <summary>
	/// The order of the names matters. runCount is sized by the last name. MoveLeft to MoveRight
	/// and DownLeft to DownRight must stay consecutive for the lane offset to work. The All names
	/// double as PlayerPrefs keys.
	/// </summary>
	public enum Counter {
		None,
		//本局计数
		Gold, Score, Time, MagnetGold, Magnet, Accelerate, Invincible, Props, PropKinds, Jump, Down,
		Move, MoveLeft, MoveMiddle, MoveRight, DownLeft, DownMiddle, DownRight, Revive,
		//累计计数
		Spend, AllMagnetGold, ChestOpen, ChestBuy, AvoidCar, AvoidFence, AvoidRail, AvoidObstacle,
		AllGold, AllScore, AllJump, AllMagnet
	}

	struct Rule {
		public Counter counter;
		public int target;
		public Counter zero;
	}

	/// <summary>
	/// Leaving Zero as None means the rule has no extra condition that a counter must be zero.
	/// </summary>
	static Rule R(Counter State, int Target, Counter Zero = Counter.None){
		return new Rule { counter = State, target = Target, zero = Zero };
	}

	/// <summary>
	/// One row a task, in the id order of TaskText.taskText.
	/// </summary>
	static readonly Rule[] rules = {
		R(Counter.Gold, 500), R(Counter.Score, 1000), R(Counter.Magnet, 2), R(Counter.AllGold, 200),	//0-3
		R(Counter.Jump, 20), R(Counter.Accelerate, 2), R(Counter.Down, 30), R(Counter.Spend, 2000),	//4-7
		R(Counter.AvoidFence, 20), R(Counter.Score, 6000), R(Counter.Gold, 2500), R(Counter.Magnet, 30),	//8-11
		R(Counter.ChestBuy, 1), R(Counter.Accelerate, 1), R(Counter.Magnet, 5), R(Counter.Accelerate, 2),	//12-15
		R(Counter.MagnetGold, 40), R(Counter.Time, 10), R(Counter.Score, 20000), R(Counter.Score, 4000, Counter.Gold),	//16-19
		R(Counter.AllGold, 5000), R(Counter.AllGold, 50000), R(Counter.AvoidRail, 40), R(Counter.AllMagnet, 5),	//20-23
		R(Counter.AllMagnetGold, 160), R(Counter.AllMagnetGold, 1600), R(Counter.Magnet, 2), R(Counter.Gold, 400),	//24-27
		R(Counter.AllScore, 100000), R(Counter.Invincible, 5), R(Counter.Magnet, 3), R(Counter.Score, 50000),	//28-31
		R(Counter.Spend, 4000), R(Counter.Magnet, 15), R(Counter.Magnet, 2), R(Counter.Invincible, 5),	//32-35
		R(Counter.ChestOpen, 5), R(Counter.Score, 250000), R(Counter.ChestBuy, 3), R(Counter.AllMagnetGold, 2400),	//36-39
		R(Counter.AvoidObstacle, 80), R(Counter.AvoidCar, 80), R(Counter.Spend, 8000), R(Counter.Invincible, 4),	//40-43
		R(Counter.Invincible, 15), R(Counter.ChestOpen, 8), R(Counter.Gold, 15000), R(Counter.Score, 120000),	//44-47
		R(Counter.Score, 500000), R(Counter.ChestBuy, 6), R(Counter.Gold, 750), R(Counter.MagnetGold, 1200),	//48-51
		R(Counter.MoveLeft, 400), R(Counter.MoveMiddle, 400), R(Counter.MoveRight, 400), R(Counter.AvoidRail, 30),	//52-55
		R(Counter.Magnet, 5), R(Counter.Time, 5), R(Counter.DownLeft, 400), R(Counter.DownMiddle, 400),	//56-59
		R(Counter.DownRight, 400), R(Counter.PropKinds, 4), R(Counter.Gold, 300), R(Counter.Gold, 500),	//60-63
		R(Counter.Gold, 800), R(Counter.Gold, 1000), R(Counter.Jump, 70), R(Counter.Magnet, 5),	//64-67
		R(Counter.Move, 100), R(Counter.Revive, 1), R(Counter.Time, 20), R(Counter.Spend, 9000),	//68-71
		R(Counter.Score, 300000), R(Counter.Score, 25000), R(Counter.AllScore, 5000000), R(Counter.AllJump, 300),	//72-75
		R(Counter.Score, 120000, Counter.Props), R(Counter.Move, 70), R(Counter.ChestBuy, 10), R(Counter.AllGold, 20000),	//76-79
		R(Counter.Score, 25000, Counter.Jump), R(Counter.Magnet, 20), R(Counter.Score, 140000, Counter.Props), R(Counter.Jump, 400),	//80-83
		R(Counter.Score, 70000, Counter.Jump), R(Counter.ChestBuy, 10)	//84-85
	};

	/// <summary>
	/// This run's counts from the events, indexed by Counter.
	/// </summary>
	private int[] runCount = new int[(int)Counter.AllMagnet + 1];
	/// <summary>
	/// This run's pick-ups, indexed by PropType.
	/// </summary>
	private int[] propCount = new int[(int)PropType.Invincible + 1];
	/// <summary>
	/// isAddRun is never reset in this class. So the lifetime totals take one run per component
	/// instance.
	/// </summary>
	private bool isAddRun;
	/// <summary>
	/// The pick-ups that count as props (Props, PropKinds).
	/// </summary>
	private static readonly PropType[] props = { PropType.Magnet, PropType.Accelerate, PropType.Invincible, PropType.Fly };

	void Awake () {
		propCenter.AddPropEvent += AddProp;
		gameMain.playerControl.JumperEvent += Jump;
		gameMain.playerControl.DownEvent += Down;
		gameMain.playerControl.ControlEvent += Move;
	}

	void Update () {
		CheckChestBuy();
	}

	void AddProp(PropType State){
		propCount[(int)State]++;
	}

	void Jump(){
		runCount[(int)Counter.Jump]++;
	}

	void Down(){
		runCount[(int)Counter.Down]++;
		// The lane offset picks the sub-counter. For example, toIndext 2 raises DownRight.
		runCount[(int)Counter.DownLeft + gameMain.playerControl.toIndext]++;
	}

	void Move(Control_Direction Direction){
		// Lane changes are counted only while GameState equals GameReady.
		if (GameMain.GameState != (int)ProGameState.GameReady)
			return;
		runCount[(int)Counter.Move]++;
		runCount[(int)Counter.MoveLeft + gameMain.playerControl.toIndext]++;
	}

	/// <summary>
	/// GUICamera.ShopOpenChest sets "PayChest" to 1 for each chest bought; each is counted once in "ChestBuy".
	/// </summary>
	void CheckChestBuy(){
		if (PlayerPrefs.GetInt("PayChest") == 1)
		{
			PlayerPrefs.SetInt("PayChest", 0);
			PlayerPrefs.SetInt("ChestBuy", PlayerPrefs.GetInt("ChestBuy") + 1);
		}
	}

	int GetCount(Counter State){
		int count = 0;
		switch (State)
		{
			case Counter.Gold: return gameMain.addGold;
			case Counter.Score: return (int)gameMain.score;
			case Counter.Time: return (int)gameMain.gameTime;
			case Counter.MagnetGold: return gameMain.magnetAddGold;
			case Counter.Magnet: return propCount[(int)PropType.Magnet];
			case Counter.Accelerate: return propCount[(int)PropType.Accelerate];
			case Counter.Invincible: return propCount[(int)PropType.Invincible];
			case Counter.Props:
				foreach (PropType type in props)
					count += propCount[(int)type];
				return count;
			case Counter.PropKinds:
				foreach (PropType type in props)
					if (propCount[(int)type] > 0)
						count++;
				return count;
			// The first end is not a revive, so the count is one less than endTimes. For example,
			// endTimes 2 gives 1 revive.
			case Counter.Revive: return gameMain.playerControl.endTimes - 1;
			// allPayGold holds spending as a negative number, so it is negated. For example, -2000
			// gives Spend 2000.
			case Counter.Spend: return -gameMain.allPayGold;
			case Counter.AllMagnetGold: return gameMain.allMagnetAddGold;
			case Counter.ChestOpen: return PlayerPrefs.GetInt("rewardNumber");
			case Counter.ChestBuy: return PlayerPrefs.GetInt("ChestBuy");
			case Counter.AvoidCar: return removeProp.GetRemoveNumber(PropType.Car);
			case Counter.AvoidFence: return removeProp.GetRemoveNumber(PropType.Jump);
			case Counter.AvoidRail: return removeProp.GetRemoveNumber(PropType.Down);
			// Cars are left out of this sum: AvoidObstacle counts fences and rails only.
			case Counter.AvoidObstacle: return GetCount(Counter.AvoidFence) + GetCount(Counter.AvoidRail);
			case Counter.AllGold:
			case Counter.AllScore:
			case Counter.AllJump:
			case Counter.AllMagnet:
				// "" + State gives the enum name as the key, for example "AllGold".
				return PlayerPrefs.GetInt("" + State);
			// Jump, Down and the Move and Down lane counters come from the event handlers. None
			// reads runCount[0], which is never raised.
			default: return runCount[(int)State];
		}
	}

	void AddAll(Counter All, Counter State){
		PlayerPrefs.SetInt("" + All, PlayerPrefs.GetInt("" + All) + GetCount(State));
	}

	/// <summary>
	/// Adds the ending run to the lifetime counters once, then gives the ids among the four shown tasks
	/// whose rule now holds.
	/// </summary>
	public List<int> CheckHaveTask(){
		// A chest bought since the last frame is counted before the rules are tested.
		CheckChestBuy();
		if (!isAddRun)
		{
			isAddRun = true;
			// The run is added before the rules are tested, so lifetime rules include it. For
			// example, 150 stored gold plus 60 from this run gives AllGold 210, which meets task
			// 3's target of 200.
			AddAll(Counter.AllGold, Counter.Gold);
			AddAll(Counter.AllScore, Counter.Score);
			AddAll(Counter.AllJump, Counter.Jump);
			AddAll(Counter.AllMagnet, Counter.Magnet);
		}
		List<int> haveTask = new List<int>();
		foreach (int indext in guiCamera.taskIndext)
		{
			Rule rule = rules[indext];
			// The Contains check keeps an id that appears twice in taskIndext from being returned
			// twice.
			if (GetCount(rule.counter) >= rule.target && (rule.zero == Counter.None || GetCount(rule.zero) == 0)
				&& !haveTask.Contains(indext))
			{
				haveTask.Add(indext);
			}
		}
		return haveTask;
	}
}
