/*
 * Drives the whole game through its scene, one job per test. Each test sets the saved values it
 * needs, calls Restart so the scene reads them, and then acts only by clicks, swipes, keys and
 * props laid from the pool. It advances time with Wait and reads back panels, labels, component
 * fields and PlayerPrefs. Prefab numbers are identified only by the effect the assertions expect:
 * 0 crashes the run, 9 adds a coin, 6 sets the magnet, 8 invincibility, 7 acceleration.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, through the scene that the start builds.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Job01_menu_shows_saved_coins_choice_and_tasks_with_music()
	{
		// These values are written before Restart because the scene reads them only while it is
		// built.
		PlayerPrefs.SetInt("Gold", 250);
		PlayerPrefs.SetInt("select_Player", 2);
		PlayerPrefs.SetInt("select_Skateboard", 1);
		Restart();
		Assert.Equal(new[] { "Menu" }, Panels());
		Assert.Equal("250", Text("Coins"));
		Assert.True(Shown("Character2") && !Shown("Character0"));
		Assert.True(Shown("SkateboardModel1") && !Shown("SkateboardModel0"));
		Assert.Equal(new[] { "Collect 500G", "Get 1000 points", "Pick up 2 magnet", "Collect 200G " }, Gui.taskItem.Select(t => t.showText.text));
		Assert.True(Music().isPlaying && Music().loop && !Music().mute);
	}

	[Fact]
	public void Job02_run_starts_speeds_up_scores_and_lays_and_releases_props()
	{
		Quaternion menu = GameObject.Find("Camera").transform.rotation;
		Click("GUI", "ButtonStartGame");
		Assert.Equal(new[] { "Game" }, Panels());
		// Starting the run waits before setting GameState to 1: it is still 0 at 0.3 s and 1 by
		// 0.6 s, which is why StartRun waits 0.6 s.
		Wait(0.3f);
		Assert.Equal(0, GameMain.GameState);
		Wait(0.3f);
		Assert.Equal(1, GameMain.GameState);
		Assert.NotEqual(menu.x, GameObject.Find("Camera").transform.rotation.x);
		// This lays prefab 2 in lane 0, beside the player's lane. Once the player passes it, the
		// pool should release it and count one Jump-type prop as removed.
		Prop fence = Place(2, 5, 0);
		Wait(2);
		float z = Player.position.z;
		Assert.True(z > 15);
		// The score is expected to be about five points per unit of distance. At z = 20 it lies
		// between 80 and 100, allowing a few frames of lag.
		Assert.InRange(int.Parse(Text("Score")), (int)(z * 5) - 20, (int)(z * 5));
		Assert.True(Main.playerControl.startSpeed > 10);
		Assert.Contains(Engine.Objects, o => o.GetComponent<Prop>() != null && o.GetComponent<Prop>().isUse && o.transform.position.z > z + 40);
		Assert.False(fence.isUse);
		Assert.Equal(1, Gui.checkTask.removeProp.GetRemoveNumber(PropType.Jump));
	}

	[Fact]
	public void Job03_swipes_change_lane_jump_duck_and_browse_the_lists()
	{
		StartRun();
		Program.Swipe("left");
		Wait(0.5f);
		Assert.Equal(-2, Player.position.x, 2);
		Program.Swipe("up");
		Wait(0.2f);
		Assert.True(Player.position.y > 1.5f);
		Wait(1);
		Assert.Equal(1, Player.position.y, 2);
		Program.Swipe("down");
		Assert.True(Main.playerControl.isDown);
		Click("GUI", "ButtonMenu");
		Click("GUI", "ButtonSelectPlayerOpen");
		Assert.True(Shown("Player0") && !Shown("Player1"));
		Program.Swipe("left");
		Assert.True(Shown("Player1") && !Shown("Player0"));
	}

	[Fact]
	public void Job04_coins_are_picked_up_and_fly_to_the_magnet()
	{
		StartRun();
		// Lane 1 is the player's lane after StartRun. Crash uses the same lane, through toIndext.
		Place(9, 3, 1);
		Wait(0.5f);
		Assert.Equal(1, Main.addGold);
		Assert.Equal("1", Text("RunCoins"));
		Place(6, 3, 1);
		Wait(0.5f);
		// This coin is in lane 2, off the player's path. It can only be collected through the
		// magnet laid just before, so it counts in magnetAddGold.
		Prop coin = Place(9, 4, 2);
		Wait(0.5f);
		Assert.False(coin.isUse);
		Assert.Equal(2, Main.addGold);
		Assert.Equal(1, Main.magnetAddGold);
	}

	[Fact]
	public void Job05_power_ups_save_from_a_crash_boost_and_attract_for_their_time()
	{
		StartRun();
		Place(8, 3, 1);
		Wait(0.5f);
		Assert.True(Main.isInvincible && Main.invincible_Object.activeSelf);
		// A car in the player's lane while invincible uses up the invincibility instead of killing
		// the player. The run stays in state 1.
		Place(0, 3, 1);
		Wait(0.5f);
		Assert.False(Main.isInvincible || Main.playerControl.isDie);
		Assert.Equal(1, GameMain.GameState);
		Assert.InRange(Gui.panel_Particle.sprite_Invincible.color.a, 1, 2);
		Wait(1.2f);
		Place(6, 3, 1);
		Wait(0.5f);
		Assert.True(Main.isMagnet);
		// The car and the coin are laid far ahead before the boost. The test then checks that
		// acceleration removes the car and that the magnet still pulls the coin in.
		Prop car = Place(0, 20, 1);
		Place(9, 24, 1);
		int gold = Main.addGold;
		Place(7, 3, 1);
		Wait(0.5f);
		Assert.True(Main.isAccelerate);
		Assert.False(car.isUse);
		float z = Player.position.z;
		Wait(0.5f);
		// More than 12 units in 0.5 s means a speed above 24 units per second while accelerating.
		Assert.True(Player.position.z - z > 12);
		Assert.True(Main.addGold > gold);
		// Acceleration ends within about 5.5 s of its pick-up, while the magnet picked up earlier
		// lasts until some time in the next 10 s.
		Wait(4.5f);
		Assert.False(Main.isAccelerate);
		Assert.True(Main.isMagnet);
		Wait(10);
		Assert.False(Main.isMagnet);
		Assert.Equal(0, Gui.panel_Particle.sprite_Invincible.color.a);
	}

	[Fact]
	public void Job06_crash_revive_pays_then_prompts_and_the_countdown_ends_the_run()
	{
		PlayerPrefs.SetInt("Gold", 2000);
		Restart();
		// Crashing sets GameState 4 and stops the music. The revive panel appears a second later,
		// with its countdown at 5.
		StartRun();
		Crash();
		Assert.Equal(4, GameMain.GameState);
		Assert.False(Music().isPlaying);
		Wait(1);
		Assert.Contains("Revive", Panels());
		Assert.True(Shown("RevivePrice0") && !Shown("RevivePrice1"));
		Assert.Equal("5", Text("Countdown"));
		Click("GUI", "ButtonReliveYes");
		Assert.DoesNotContain("Revive", Panels());
		Assert.Equal(1, GameMain.GameState);
		// The first revive costs 1500: 2000 - 1500 = 500. remProp is switched on for about a
		// second after reviving.
		Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
		Assert.True(Music().isPlaying && Main.remProp.enabled);
		Wait(1.1f);
		Assert.False(Main.remProp.enabled);
		Crash();
		Wait(1);
		Assert.True(Shown("RevivePrice1"));
		// The second price cannot be paid from 500, so a prompt opens instead. Time stops and the
		// gold stays unchanged.
		Click("GUI", "ButtonReliveYes");
		Assert.Contains("Prompt", Panels());
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
		Click("Prompt", "Button_Pay");
		Assert.Contains("Shop", Panels());
		Click("GUI", "ButtonShopClose");
		// Closing the shop opened from the prompt restores time and returns to the run, not the
		// menu.
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Menu", Panels());
		// With the prompt gone, the revive countdown of about 5 s runs out and ends the run.
		Wait(5.2f);
		Assert.DoesNotContain("Revive", Panels());
		Assert.Contains("End", Panels());
	}

	[Fact]
	public void Job07_end_panel_shows_the_run_and_banks_its_coins()
	{
		PlayerPrefs.SetInt("Gold", 100);
		Restart();
		StartRun();
		// In a run, the debug key A adds one coin each press, so three presses bank 3 coins: 100 +
		// 3 = 103.
		for (int i = 0; i < 3; i++)
			Program.Key(KeyCode.A);
		EndRun();
		Assert.Contains("End", Panels());
		// A first run always beats the saved best score of 0, so NewBest shows in place of
		// EndTitle.
		Assert.True(Shown("NewBest") && !Shown("EndTitle"));
		Assert.Equal("3", Text("EndCoins"));
		Assert.Equal(Text("EndScore"), PlayerPrefs.GetInt("maxScore").ToString());
		Assert.Equal(103, PlayerPrefs.GetInt("Gold"));
		Click("GUI", "ButtonEndMenu");
		Assert.Equal(new[] { "Menu" }, Panels());
		Assert.Equal("103", Text("Coins"));
	}

	[Fact]
	public void Job08_a_completed_task_shows_the_task_panel_and_is_replaced()
	{
		StartRun();
		// Jumping 200 units ahead gives 200 × 5 = 1000 points. That completes the Get 1000 points
		// task in slot 1.
		Player.position += new Vector3(0, 0, 200);
		Wait(0.1f);
		EndRun();
		Assert.Contains("Tasks", Panels());
		Assert.Equal("Jump 20 times", Text("NewTask1"));
		// The finished task is replaced by the next index, 4, which MaxTask also records. One
		// chest is earned per completed task.
		Assert.Equal(4, PlayerPrefs.GetInt("TaskIndext1"));
		Assert.Equal(4, PlayerPrefs.GetInt("MaxTask"));
		Assert.Equal(1, Gui.panelChest.chestCount);
		Click("GUI", "ButtonTaskClose");
		Assert.Contains("Chest", Panels());
		// This Restart checks that the replaced task was saved, not only shown.
		Restart();
		Assert.Equal("Jump 20 times", Gui.taskItem[1].showText.text);
	}

	[Fact]
	public void Job09_chests_open_one_reward_each_and_one_can_be_bought()
	{
		PlayerPrefs.SetInt("Gold", 2000);
		Restart();
		Click("GUI", "ButtonShopOpen");
		Click("GUI", "ShopOpenChest");
		Assert.Contains("Chest", Panels());
		// Buying a chest in the shop costs 1500 and counts in ChestBuy.
		Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChestBuy"));
		// The seed fixes which reward the opening draws. With seed 35 it is a character from 1 to
		// 5, which becomes owned without changing the gold.
		UnityEngine.Random.seed = 35;
		Click("Chest", "ButtonOpen");
		Wait(2);
		Assert.DoesNotContain("Chest", Panels());
		Assert.Equal(1, PlayerPrefs.GetInt("rewardNumber"));
		GameObject reward = Assert.Single(Gui.panelChest.rewardList, r => r.activeSelf);
		int character = int.Parse(reward.name.Substring("Reward".Length));
		Assert.InRange(character, 1, 5);
		Assert.Equal("1", ZGameClass.GetPlayer(character));
		Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
		// The gold is topped up to 1500 to buy a second chest. Seed 12 makes its draw land on
		// Reward0.
		Main.ChangeGold(1000);
		Click("GUI", "ShopOpenChest");
		UnityEngine.Random.seed = 12;
		Click("Chest", "ButtonOpen");
		Wait(2);
		Assert.Equal("Reward0", Assert.Single(Gui.panelChest.rewardList, r => r.activeSelf).name);
	}

	[Fact]
	public void Job10_list_items_select_owned_buy_new_or_prompt()
	{
		PlayerPrefs.SetInt("Gold", 11000);
		Restart();
		Click("GUI", "ButtonSelectPlayerOpen");
		Program.Swipe("left");
		// Player1 is not owned, so clicking it buys it for 10000: 11000 - 10000 = 1000.
		Program.Click("Player1");
		Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("1", ZGameClass.GetPlayer(1));
		Assert.True(Shown("Character1") && Shown("Player1Selected"));
		Program.Swipe("right");
		// An item already owned is only selected and costs nothing.
		Program.Click("Player0");
		Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(0, PlayerPrefs.GetInt("select_Player"));
		Click("GUI", "ButtonSelectPlayerClose");
		Click("GUI", "ButtonSelectSkateboardOpen");
		Program.Swipe("left");
		// Board1 costs 1000 and takes the gold to 0. Board2 then cannot be paid, so a prompt opens
		// and the choice stays on board 1.
		Program.Click("Board1");
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		Assert.True(Shown("SkateboardModel1"));
		Program.Swipe("left");
		Program.Click("Board2");
		Assert.Contains("Prompt", Panels());
		Assert.Equal(1, PlayerPrefs.GetInt("select_Skateboard"));
	}

	[Fact]
	public void Job11_shop_daily_reward_once_and_coin_packs_paid_only_when_billing_says_so()
	{
		Click("GUI", "ButtonShopOpen");
		// The daily reward is clicked twice, but it pays 1000 only once and then shows as taken.
		Click("Shop", "Button_Reward");
		Click("Shop", "Button_Reward");
		Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
		Assert.True(Shown("RewardTaken") && !Shown("DailyReward"));
		// The console is captured because the store's refusal and the ad request are seen only as
		// logged lines.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Click("GUI", "Pay3");
		Console.SetOut(console);
		Assert.Contains("onMarketPurchaseCancelled", log.ToString());
		Assert.Contains("interstitial requested", log.ToString());
		Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
		SoomlaStore.billingAnswersPaid = true;
		Click("GUI", "ButtonMenu");
		// With billing answering paid, pack 3 adds its 35000: 1000 + 35000 = 36000.
		Click("GUI", "Pay3");
		Assert.Equal(36000, PlayerPrefs.GetInt("Gold"));
	}

	[Fact]
	public void Job12_pause_freezes_and_resumes_and_menu_leaves()
	{
		StartRun();
		Click("GUI", "ButtonStop");
		Assert.Contains("Pause", Panels());
		float z = Player.position.z;
		Wait(1);
		// The position is frozen while the game is paused.
		Assert.Equal(z, Player.position.z);
		Click("GUI", "ButtonContinue");
		Assert.DoesNotContain("Pause", Panels());
		Wait(0.5f);
		Assert.True(Player.position.z > z);
		Click("GUI", "ButtonStop");
		Click("GUI", "ButtonMenu");
		Assert.Equal(new[] { "Menu" }, Panels());
		// Leaving through the menu during a pause resets the run state and restores time scale 1.
		Assert.Equal(0, GameMain.GameState);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job13_sound_switch_mutes_music_and_effects_and_is_kept()
	{
		Click("GUI", "ButtonOptationOpen");
		Click("GUI", "Button_ChangeSoundState");
		Assert.True(Music().mute && Shown("SoundOff") && !Shown("SoundOn"));
		Assert.Equal(0, ZSound.zSound.GetSourceState(SourceType.Fx));
		// The sound setting is read back after Restart, which shows that it is kept between
		// launches.
		Restart();
		Click("GUI", "ButtonOptationOpen");
		Assert.True(Music().mute && Shown("SoundOff"));
		Click("GUI", "Button_ChangeSoundState");
		Assert.False(Music().mute);
		Assert.True(Shown("SoundOn"));
	}

	[Fact]
	public void Job14_progress_survives_the_menu_and_a_restart()
	{
		PlayerPrefs.SetInt("Gold", 1500);
		Restart();
		// Sending SelectSkateboard with board 1 buys it: 1500 - 1000 = 500, which allPayGold
		// records as -1000.
		Program.Send("Player", "SelectSkateboard", 1);
		StartRun();
		// A prop in lane 0 is passed during the run. Its Jump removal count must still read 1
		// after the restart.
		Place(2, 3, 0);
		Wait(1);
		EndRun();
		Click("GUI", "ButtonEndMenu");
		Assert.Equal("500", Text("Coins"));
		Restart();
		Assert.Equal("500", Text("Coins"));
		Assert.True(Shown("SkateboardModel1"));
		Assert.Equal("1", ZGameClass.GetSkateboard(1));
		Assert.True(Main.maxScore > 0);
		Assert.Equal(-1000, Main.allPayGold);
		Assert.Equal(1, Gui.checkTask.removeProp.GetRemoveNumber(PropType.Jump));
	}

	[Fact]
	public void Job15_check_data_loads_its_other_scene_from_its_end_date_on()
	{
		foreach (int days in new[] { 0, 1 })
		{
			DateTime end = DateTime.Now.AddDays(days);
			// The scene is built twice: once with an end date of today, once with tomorrow. Only
			// the end date of today reaches it and loads the other scene within one frame.
			Engine.AddScene(5, "Dated", () =>
			{
				ZCheckData check = new GameObject("Dated").AddComponent<ZCheckData>();
				check.endTime = new[] { end.Year, end.Month, end.Day };
				check.sceneName = "Expired";
			});
			Engine.AddScene(6, "Expired", () => new GameObject("Expired"));
			Engine.LoadScene(5);
			Engine.Frame(Program.FrameTime);
			Assert.Equal(days == 0, Shown("Expired"));
			Assert.Equal(days == 1, Shown("Dated"));
		}
	}

	[Fact]
	public void Job16_scene_helpers_build_spin_switch_lay_arcs_capture_and_debug_keys()
	{
		ZMesh mesh = new GameObject("Quad").AddComponent<ZMesh>();
		mesh.size = new Vector2(2, 1);
		ZRotation spin = new GameObject("Spin").AddComponent<ZRotation>();
		spin.y = true;
		Wait(0.1f);
		// A size of (2, 1) gives vertices at x ±2 and y ±1, in the order (-2, 1), (2, 1), (2, -1),
		// (-2, -1). They form two triangles that share the diagonal 0 to 2.
		Assert.Equal(new[] { -2f, 1, 2, 1, 2, -1, -2, -1 }, mesh.meshFilter.mesh.vertices.SelectMany(v => new[] { v.x, v.y }));
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, mesh.meshFilter.mesh.triangles);
		mesh.isEditorMode = true;
		Mesh built = mesh.meshFilter.mesh;
		mesh.size = new Vector2(1, 1);
		Wait(0.1f);
		// In editor mode the same mesh object is kept. Its vertices are rewritten for the new
		// size, with x going from 2 to 1 at vertex 1.
		Assert.Same(built, mesh.meshFilter.mesh);
		Assert.Equal(1, built.vertices[1].x);
		// After StartShow the object turns for about a second. It then stops with speed 0 and a
		// rotation whose w is 1 again.
		spin.StartShow(1, 90);
		Wait(0.5f);
		Assert.NotEqual(1, spin.transform.rotation.w, 3);
		Wait(0.6f);
		Assert.Equal(0, spin.speed);
		Assert.Equal(1, spin.transform.rotation.w, 3);

		StatusSwitch sound = Gui.soundSwitch[0];
		sound.SetState(0);
		Assert.True(sound.showObject[0].activeSelf && !sound.showObject[1].activeSelf);

		Prop ramp = Find<PropCenter>().propPrefabs[4];
		// The ramp's coin arc has eight points. The fourth is more than 4 up and the last is more
		// than 15 ahead.
		Assert.Equal(8, ramp.goldPoint.Length);
		Assert.True(ramp.goldPoint[3].y > 4 && ramp.goldPoint[7].z > 15);

		StartCamera startCamera = GameObject.Find("Camera").GetComponent<StartCamera>();
		startCamera.transform.rotation = Quaternion.AngleAxis(30, Vector3.up);
		startCamera.gameObject.SendMessage("GetRotation");
		Assert.Equal(startCamera.transform.rotation.y, startCamera.gameRotation.y);

		// The debug keys act outside a run too: A adds one coin and F turns on the magnet.
		Program.Key(KeyCode.A);
		Assert.Equal(1, Main.addGold);
		Program.Key(KeyCode.F);
		Assert.True(Main.isMagnet);
	}
}
