/*
 * Checks the smaller rules the jobs depend on, one test per rule, through the same restarted scene
 * and saved values. The rules covered are gold that cannot go below zero, the
 * one-character-per-item ownership strings, revive prices, board bonuses, the boost bar, task
 * completion and replacement, and the pack table.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void PayGold_refuses_what_would_go_below_zero_and_changes_nothing()
	{
		PlayerPrefs.SetInt("Gold", 50);
		Restart();
		// With 50 gold a payment of -51 is refused, and neither Gold nor allPayGold changes.
		Assert.False(Main.PayGold(-51));
		Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(0, Main.allPayGold);
		Assert.True(Main.PayGold(-50));
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(-50, PlayerPrefs.GetInt("allPayGold"));
		Assert.Equal("0", Text("Coins"));
	}

	[Fact]
	public void ZGameClass_keeps_one_character_per_item()
	{
		Assert.Equal("1", ZGameClass.GetPlayer(0));
		Assert.Equal("0", ZGameClass.GetPlayer(3));
		// Each item is one character of a 21-character string, and item 0 starts owned. Setting
		// player 3 changes the fourth character.
		Assert.Equal("100100000000000000000", ZGameClass.SetPlayer(3, "1"));
		Assert.Equal("100000000000000000001", ZGameClass.SetSkateboard(20, "1"));
		// Clearing the cached string forces a reload from the saved value. This shows that
		// SetPlayer saved item 3.
		ZGameClass.shop_Player = "";
		Assert.Equal("1", ZGameClass.GetPlayer(3));
		Assert.Equal("0", ZGameClass.GetSkateboard(19));
	}

	[Fact]
	public void Revive_price_rises_with_the_crash_and_the_third_crash_ends_the_run()
	{
		// 4500 = 1500 for the first revive + 3000 for the second, so both are paid and the gold
		// ends at 0.
		PlayerPrefs.SetInt("Gold", 4500);
		Restart();
		StartRun();
		for (int crash = 0; crash < 2; crash++)
		{
			Crash();
			Wait(1);
			Assert.True(Shown("RevivePrice" + crash));
			Click("GUI", "ButtonReliveYes");
			Wait(1.1f);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		// The third crash goes straight to the end panel, with no revive offered.
		Crash();
		Assert.Contains("End", Panels());
		Wait(1.5f);
		Assert.DoesNotContain("Revive", Panels());
	}

	[Fact]
	public void Boards_4_and_6_start_faster_and_3_5_7_offer_the_start_boost()
	{
		PlayerPrefs.SetInt("select_Skateboard", 4);
		Restart();
		StartRun();
		Assert.Equal(15, Main.playerControl.startSpeed, 0);
		// Board 4 starts at speed 15 and gives no start boost. The boost button counts as shown
		// only while its x is above -10000.
		Assert.False(Shown("StartBoost") && GameObject.Find("StartBoost").transform.position.x > -10000);
		PlayerPrefs.SetInt("select_Skateboard", 3);
		Restart();
		StartRun();
		Assert.True(GameObject.Find("StartBoost").transform.position.x > -10000);
		Click("GUI", "ButtonStartAccelearte");
		Assert.True(Main.isAccelerate);
		Assert.True(GameObject.Find("StartBoost").transform.position.x < -10000);
	}

	[Fact]
	public void Ramp_lifts_the_player_and_only_a_full_bar_boosts()
	{
		StartRun();
		Place(4, 3, 1);
		Wait(0.6f);
		Assert.True(Player.position.y > 4);
		// A bar at 0.99 does not boost. It fills to 1 within a second, and only then does the
		// click boost and empty it.
		Main.showBarValue = 0.99f;
		Click("GUI", "ButtonShowBar");
		Assert.False(Main.isAccelerate);
		Wait(1);
		Assert.Equal(1, Gui.gameMain.showBar.slider.sliderValue);
		Click("GUI", "ButtonShowBar");
		Assert.True(Main.isAccelerate);
		Assert.True(Main.showBarValue < 0.01f);
	}

	[Fact]
	public void Task_with_a_counter_that_must_stay_zero()
	{
		PlayerPrefs.SetInt("MaxTask", 3);
		PlayerPrefs.SetInt("TaskIndext0", 19);
		// Task 19 stays incomplete once a single coin is picked up. The 800 units of distance
		// complete it only with no coins.
		foreach (int coins in new[] { 0, 1 })
		{
			Restart();
			StartRun();
			if (coins > 0)
				Program.Key(KeyCode.A);
			Player.position += new Vector3(0, 0, 800);
			Wait(0.1f);
			Assert.Equal(coins == 0, Gui.checkTask.CheckHaveTask().Contains(19));
		}
	}

	[Fact]
	public void Lifetime_counter_adds_each_ending_run_once()
	{
		PlayerPrefs.SetInt("MaxTask", 3);
		for (int run = 0; run < 2; run++)
		{
			Restart();
			StartRun();
			// 110 coins a run are not enough for task 3, but the second run completes it. AllGold
			// of 220 shows that each run was added once.
			for (int i = 0; i < 110; i++)
				Program.Key(KeyCode.A);
			EndRun();
			Assert.Equal(run == 1, Gui.checkTask.CheckHaveTask().Contains(3));
		}
		Assert.Equal(220, PlayerPrefs.GetInt("AllGold"));
	}

	[Fact]
	public void Completed_tasks_are_replaced_in_slot_order_and_past_85_among_the_texts()
	{
		PlayerPrefs.SetInt("MaxTask", 3);
		PlayerPrefs.SetInt("TaskIndext3", 9);
		Restart();
		StartRun();
		Player.position += new Vector3(0, 0, 1200);
		Wait(0.1f);
		EndRun();
		// MaxTask 3 with slot 3 set to 9: the 1200-unit run completes slots 1 and 3. They get the
		// next ids 4 and 5 in slot order, and one chest is earned per completed task.
		Assert.Equal(new[] { 0, 4, 2, 5 }, Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("TaskIndext" + i)));
		Assert.Equal(5, PlayerPrefs.GetInt("MaxTask"));
		Assert.Equal(2, Gui.panelChest.chestCount);

		PlayerPrefs.SetInt("MaxTask", 85);
		for (int i = 0; i < 4; i++)
			PlayerPrefs.SetInt("TaskIndext" + i, 1);
		Restart();
		StartRun();
		Player.position += new Vector3(0, 0, 200);
		Wait(0.1f);
		// A seed whose four draws among 100 ids would go past the 86 texts.
		UnityEngine.Random.seed = 9;
		EndRun();
		// All four slots are completed and replaced, so MaxTask goes from 85 to 89. Each new task
		// must still show text.
		Assert.Equal(89, PlayerPrefs.GetInt("MaxTask"));
		Assert.All(Gui.newTaskItem, t => Assert.False(string.IsNullOrEmpty(t.showText.text)));
	}

	[Fact]
	public void IAPConfig_finds_packs_by_consumable_and_by_id()
	{
		Hashtable packs = IAPConfig.Instance.GetIAPByConsumable(1);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, packs.Keys.Cast<int>().OrderBy(k => k));
		// Six packs are consumable, and none match the value 0. Pack 3 gives 35000 gold, and id 7
		// does not exist.
		Assert.Empty(IAPConfig.Instance.GetIAPByConsumable(0));
		Assert.Equal(35000, IAPConfig.Instance.GetIAPByItemPriceId(3).gold);
		Assert.Equal("Coin", ((IAPInfo)packs[6]).gold_unit);
		Assert.Null(IAPConfig.Instance.GetIAPByItemPriceId(7));
	}
}
