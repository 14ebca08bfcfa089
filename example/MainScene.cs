// The game's scene 0 as its scene file would hold it: the objects, their components and their fields.
using System.Collections.Generic;
using UnityEngine;

public static class MainScene
{
	/// <summary>The GUI's panels, for the print-out of the screen.</summary>
	public static List<GameObject> panels = new List<GameObject>();

	/// <summary>
	/// Builds every object of the scene and links them by setting fields directly. The panels list
	/// is cleared first, so building again does not leave the previous build's panels in the list
	/// that Program.Show prints.
	/// </summary>
	public static void Build()
	{
		panels.Clear();
		GameObject player = Obj("Player", null, 0, 1, 0);
		player.tag = "Player";
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.height = 2;
		controller.radius = 0.4f;
		GameMain gameMain = player.AddComponent<GameMain>();
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.controller = controller;
		// The lanes are ordered left, middle, right by x. CheckTask adds playerControl.toIndext to
		// MoveLeft and to DownLeft. So this order has to match the Left, Middle, Right order of
		// its Counter enum: index 2 counts as MoveRight or DownRight.
		control.toObject = new[] { Obj("Lane0", null, -2, 0, 0), Obj("Lane1", null, 0, 0, 0), Obj("Lane2", null, 2, 0, 0) };
		control.startSpeed = 10;
		control.jumpVelocity = 8;
		control.gravityDown = 20;
		control.gameMain = gameMain;
		gameMain.playerControl = control;
		// A remover's box is centred z ahead of the player and spans depth along z. RemProp covers
		// z -3 to 3 around the player. RemPropAccelerate, centred 25 ahead with depth 50, covers z
		// 0 to 50 ahead. Both start with the box disabled.
		gameMain.remProp = Remover("RemProp", player, gameMain, 0, 6, false);
		gameMain.remPropAccelerate = Remover("RemPropAccelerate", player, gameMain, 25, 50, false, PropType.Car, PropType.Jump, PropType.Down);
		RemoveProp behind = Remover("Behind", player, gameMain, -4, 1, true, PropType.Car, PropType.Jump, PropType.Down).GetComponent<RemoveProp>();
		// FarBehind has no type list, so it covers every prop. It sits 15 units behind the player
		// and starts enabled.
		Remover("FarBehind", player, gameMain, -15, 1, true);
		gameMain.addGoldShow = Obj("AddGoldShow", player).AddComponent<ParticleSystem>();
		gameMain.particleAccelerate = Obj("ParticleAccelerate", player).AddComponent<ParticleSystem>();
		gameMain.particle_Invincible = Obj("ParticleInvincible", player).AddComponent<ParticleSystem>();
		gameMain.invincible_Object = Obj("Invincible", player);
		gameMain.invincible_Object.SetActive(false);

		// The road's centre is at y -0.5 with height 1, so its top face is at y 0. It is centred
		// at z 5000 with length 20000, so it spans z -5000 to 15000. It is a solid collider, not a
		// trigger.
		Box(Obj("Road", null, 0, -0.5f, 5000), Vector3.zero, new Vector3(20, 1, 20000), false);
		StartCamera startCamera = Obj("Camera", null, 0, 5, -8).AddComponent<StartCamera>();
		startCamera.menuRotation = Quaternion.identity;
		// The two camera rotations are no rotation and a 20 degree turn about the x axis.
		startCamera.gameRotation = Quaternion.AngleAxis(20, Vector3.right);
		gameMain.startCamera = startCamera;
		Obj("Sound", null).AddComponent<ZSound>();

		GameObject look = Obj("Look", player);
		PlayerChange playerChange = look.AddComponent<PlayerChange>();
		playerChange.gameMain = gameMain;
		playerChange.playerControl = control;
		playerChange.showPlayer = new GameObject[6];
		playerChange.showSkateboardBone = new GameObject[6];
		// There are six characters; the index here is the same index used in showPlayer and
		// showSkateboardBone. Each character gets an Animation with the same 15 named clips.
		for (int i = 0; i < 6; i++)
		{
			playerChange.showPlayer[i] = Obj("Character" + i, look);
			Animation ani = playerChange.showPlayer[i].AddComponent<Animation>();
			foreach (string clip in new[] { "StartNormal", "Start", "Normal", "Run", "Left", "Right", "Up_0", "Up_1", "Up_2", "Down_0", "Down_1", "Die_0", "Die_1", "Die_2", "Die_3" })
				ani.AddClip(new AnimationClip { name = clip, length = clip.StartsWith("Up") ? 0.8f : 0.5f }, clip);
			playerChange.showSkateboardBone[i] = Obj("Bone" + i, playerChange.showPlayer[i]);
		}
		// The skateboard is a child of Bone0 only, so it starts under character 0's bone.
		playerChange.skateboard = Obj("Skateboard", playerChange.showSkateboardBone[0]);
		gameMain.playerChange = playerChange;
		gameMain.showSkateboard = playerChange.skateboard.AddComponent<ShowObject>();
		gameMain.showSkateboard.gameMain = gameMain;
		gameMain.showSkateboard.showType = ShowObject.ShowType.Null;
		gameMain.showSkateboard.showObject = new ZItem[8];
		for (int i = 0; i < 8; i++)
			gameMain.showSkateboard.showObject[i] = Obj("SkateboardModel" + i, playerChange.skateboard).AddComponent<ZItem>();

		GameObject props = Obj("Props", null);
		PropCenter propCenter = props.AddComponent<PropCenter>();
		propCenter.player = control;
		propCenter.gameMain = gameMain;
		Prop ramp = PropPrefab("Ramp", PropType.Fly, new Vector3(0, 0.25f, 0), new Vector3(1.8f, 0.5f, 2));
		ramp.goldCount = 8;
		ramp.showState = new Vector3(0, 1, 0);
		ramp.centerPoint = new Vector3(0, -5, 8);
		// ShowState runs after showState and centerPoint are set, so it reads these values and not
		// the defaults.
		ramp.ShowState();
		// There are ten prefabs. Indices 0, 1 and 5 are separate Car objects, each made by its own
		// call.
		propCenter.propPrefabs = new[] {
			Car(), Car(),
			PropPrefab("Fence", PropType.Jump, new Vector3(0, 0.3f, 0), new Vector3(1.8f, 0.6f, 0.4f)),
			PropPrefab("Rail", PropType.Down, new Vector3(0, 1, 0), new Vector3(1.8f, 2, 0.4f)),
			ramp, Car(),
			PropPrefab("Magnet", PropType.Magnet, new Vector3(0, 1, 0), new Vector3(1, 1, 1)),
			PropPrefab("Accelerate", PropType.Accelerate, new Vector3(0, 1, 0), new Vector3(1, 1, 1)),
			PropPrefab("InvincibleProp", PropType.Invincible, new Vector3(0, 1, 0), new Vector3(1, 1, 1)),
			PropPrefab("Coin", PropType.Gold, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f)) };

		GameObject guiObject = Obj("GUI", null);
		GUICamera gui = guiObject.AddComponent<GUICamera>();
		gui.gameMain = gameMain;
		gameMain.guiCamera = gui;
		control.guiCamera = gui;

		// Menu is the only panel that starts active; every other panel starts hidden.
		gui.panelMenu = Panel("Menu", guiObject, true);
		gui.menu_Gold = Label("Coins", gui.panelMenu, "");

		gui.panelGame = Panel("Game", guiObject, false);
		gui.game_Score = Label("Score", gui.panelGame, "");
		gui.game_Gold = Label("RunCoins", gui.panelGame, "");
		GameObject bar = Obj("BoostBar", gui.panelGame);
		gameMain.showBar = bar.AddComponent<ShowBar>();
		gameMain.showBar.slider = bar.AddComponent<UISlider>();
		gameMain.showBar.fullSprite = bar.AddComponent<UISprite>();
		// The full sprite starts with alpha 0. Program.Show prints a sprite only when its alpha is
		// above 0, so this one stays out of the print-out until its alpha rises.
		gameMain.showBar.fullSprite.color = new Color(1, 1, 1, 0);
		gui.startAccelearteObject = Label("StartBoost", gui.panelGame, "Start boost: ButtonStartAccelearte").gameObject;

		gui.panelStop = Panel("Pause", guiObject, false);
		Label("Paused", gui.panelStop, "Paused");

		gui.panelOptation = Panel("Options", guiObject, false);
		StatusSwitch soundSwitch = Obj("SoundSwitch", gui.panelOptation).AddComponent<StatusSwitch>();
		// Index 0 shows "off" and index 1 shows "on". This is the same numbering as ZSound's
		// source state, where 0 is off and 1 is on.
		soundSwitch.showObject = new[] { Label("SoundOff", soundSwitch.gameObject, "Sound: off").gameObject,
			Label("SoundOn", soundSwitch.gameObject, "Sound: on").gameObject };
		gui.soundSwitch = new[] { soundSwitch };

		gui.panelPlayer = Panel("PlayerList", guiObject, false);
		gui.panelSkateboard = Panel("BoardList", guiObject, false);
		// Index 0 is the character list (six items) and index 1 is the board list (eight items).
		gameMain.showObject = new[] {
			List(gui.panelPlayer, "Player", "Character", 6, ShowObject.ShowType.Player, "SelectPlayer", gameMain),
			List(gui.panelSkateboard, "Board", "Board", 8, ShowObject.ShowType.Skateboard, "SelectSkateboard", gameMain) };

		gui.panelShop = Panel("Shop", guiObject, false);
		Panel_Shop shop = gui.panelShop.AddComponent<Panel_Shop>();
		shop.gameMain = gameMain;
		shop.button_Reward = Label("DailyReward", gui.panelShop, "Daily reward: 1000 coins").gameObject.AddComponent<UISprite>();
		shop.button_HaveReward = Label("RewardTaken", gui.panelShop, "Daily reward taken").gameObject.AddComponent<UISprite>();

		gui.panelRelive = Panel("Revive", guiObject, false);
		gui.endShowGold = new[] { Label("RevivePrice0", gui.panelRelive, "Revive: 1500 coins").gameObject,
			Label("RevivePrice1", gui.panelRelive, "Revive: 3000 coins").gameObject,
			Label("RevivePrice2", gui.panelRelive, "Revive: 6000 coins").gameObject };
		gui.label_ReliefTime = Label("Countdown", gui.panelRelive, "");
		gui.label_Score = Label("ReviveScore", gui.panelRelive, "");

		gui.panel_Task = Panel("Tasks", guiObject, false);
		gui.taskItem = new TaskItem[4];
		gui.newTaskItem = new TaskItem[4];
		// Each of the four rows has a current task at x 0 and a new task 600 to its right.
		for (int i = 0; i < 4; i++)
		{
			gui.taskItem[i] = Task("Task" + i, gui.panel_Task, 0);
			gui.newTaskItem[i] = Task("NewTask" + i, gui.panel_Task, 600);
		}

		gui.panel_Chest = Panel("Chest", guiObject, false);
		Panel_Chest chest = gui.panel_Chest.AddComponent<Panel_Chest>();
		chest.gameMain = gameMain;
		chest.guiCamera = gui;
		chest.rewardList = new GameObject[13];
		for (int i = 0; i < 13; i++)
		{
			// Index 0 is coins, indices 1 to 5 are characters 1 to 5, and indices 6 to 12 are
			// boards 0 to 6. For example, i = 7 gives "Board 1". All 13 rewards start hidden.
			chest.rewardList[i] = Label("Reward" + i, gui.panel_Chest, i == 0 ? "Coins" : i < 6 ? "Character " + i : "Board " + (i - 6)).gameObject;
			chest.rewardList[i].SetActive(false);
		}
		chest.showReward = gui.panel_Chest.AddComponent<TweenScale>();
		chest.ani = gui.panel_Chest.AddComponent<Animation>();
		// Open is set as the animation's default clip and is also added by name. Close is added by
		// name only.
		chest.ani.clip = new AnimationClip { name = "Open", length = 1 };
		chest.ani.AddClip(chest.ani.clip, "Open");
		chest.ani.AddClip(new AnimationClip { name = "Close", length = 0.5f }, "Close");
		chest.goldText = Label("ChestCoins", gui.panel_Chest, "");
		chest.showButton = Label("OpenChest", gui.panel_Chest, "Open the chest: ButtonOpen").gameObject;
		chest.showButtonRe = Label("OpenNextChest", gui.panel_Chest, "Open the next chest: ButtonOpen").gameObject;
		gui.panelChest = chest;

		gui.panel_End = Panel("End", guiObject, false);
		gui.endObject = new[] { Label("EndTitle", gui.panel_End, "Score").gameObject, Label("NewBest", gui.panel_End, "New best!").gameObject };
		gui.end_Score = Label("EndScore", gui.panel_End, "");
		gui.end_Gold = Label("EndCoins", gui.panel_End, "");
		gui.end_Dis = Label("EndDistance", gui.panel_End, "");

		GameObject prompt = Panel("Prompt", guiObject, false);
		gui.panel_Prompt = prompt.AddComponent<ZPanel_Prompt>();
		Label("PromptText", prompt, "Not enough coins: Button_Pay opens the shop, Button_Back closes");

		GameObject particle = Obj("Particle", guiObject);
		gui.panel_Particle = particle.AddComponent<Panel_Particle>();
		gui.panel_Particle.sprite_Invincible = particle.AddComponent<UISprite>();

		gui.checkTask = Obj("CheckTask", guiObject).AddComponent<CheckTask>();
		gui.checkTask.gameMain = gameMain;
		gui.checkTask.guiCamera = gui;
		gui.checkTask.propCenter = propCenter;
		gui.checkTask.removeProp = behind;
	}

	/// <summary>
	/// With a null parent the object is a root, so the position is in world space. With a parent,
	/// the same numbers are relative to that parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Every panel goes into the panels list, so Program.Show can print which panels are active.
	/// </summary>
	static GameObject Panel(string name, GameObject gui, bool active)
	{
		GameObject panel = Obj(name, gui);
		panel.SetActive(active);
		panels.Add(panel);
		return panel;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A trigger box across the three lanes, at z along the player, that releases the props it counts (all, with no types).</summary>
	static BoxCollider Remover(string name, GameObject player, GameMain gameMain, float z, float depth, bool on, params PropType[] types)
	{
		GameObject go = Obj(name, player, 0, 0, z);
		RemoveProp remove = go.AddComponent<RemoveProp>();
		remove.gameMain = gameMain;
		remove.propType = types;
		// The box is 12 wide, covering x -6 to 6 across all three lanes, and 6 tall. Its depth
		// runs along z.
		BoxCollider box = Box(go, Vector3.zero, new Vector3(12, 6, depth), true);
		box.enabled = on;
		return box;
	}

	static Prop PropPrefab(string name, PropType type, Vector3 center, Vector3 size)
	{
		GameObject go = Obj(name, null);
		Prop prop = go.AddComponent<Prop>();
		prop.propType = type;
		prop.meshRenderer = go.AddComponent<MeshRenderer>();
		// Every prop collider is a trigger except a car's, which is solid.
		prop.collider = Box(go, center, size, type != PropType.Car);
		Engine.Prefab(go);
		return prop;
	}

	static Prop Car()
	{
		Prop car = PropPrefab("Car", PropType.Car, new Vector3(0, 0.8f, 0), new Vector3(1.8f, 1.6f, 4));
		// Each call makes a new car prefab with speed 5.
		car.speed = 5;
		return car;
	}

	static TaskItem Task(string name, GameObject panel, float x)
	{
		GameObject go = Obj(name, panel, x, 0, 0);
		TaskItem task = go.AddComponent<TaskItem>();
		// The task text is a label on the task object itself. The Ok mark is a child object that
		// starts hidden.
		task.showText = go.AddComponent<UILabel>();
		task.showOk = Obj(name + "Ok", go);
		task.showOk.SetActive(false);
		return task;
	}

	/// <summary>A browsable list of owned-or-for-sale items; clicking one sends function with its place to the Player.</summary>
	static ShowObject List(GameObject panel, string itemName, string title, int count, ShowObject.ShowType type, string function, GameMain gameMain)
	{
		ShowObject list = Obj(itemName + "List", panel).AddComponent<ShowObject>();
		list.gameMain = gameMain;
		list.showType = type;
		// Items send their clicks to the list. The list itself targets the object that holds
		// GameMain and calls function on it.
		list.target = gameMain.gameObject;
		list.functionName = function;
		list.control_Direction = true;
		list.showObject = new ZItem[count];
		for (int i = 0; i < count; i++)
		{
			GameObject go = Label(itemName + i, list.gameObject, title + " " + i).gameObject;
			ZItem item = go.AddComponent<ZItem>();
			item.indext = i;
			// The state labels are ordered for sale, owned, selected.
			item.object_State = new[] { Label(itemName + i + "ForSale", go, "for sale").gameObject,
				Label(itemName + i + "Owned", go, "owned").gameObject, Label(itemName + i + "Selected", go, "selected").gameObject };
			item.object_Lock = Obj(itemName + i + "Lock", go);
			// Program.Click accepts an object only if it has a UIButtonMessage.
			// SendMessage("OnClick") then also reaches the ZButtonMessage on the same object. That
			// component sends ButtonSelect, with this item's index, to the list.
			go.AddComponent<UIButtonMessage>();
			ZButtonMessage button = go.AddComponent<ZButtonMessage>();
			button.target = list.gameObject;
			button.function = "ButtonSelect";
			button.indext = i;
			list.showObject[i] = item;
		}
		return list;
	}
}
