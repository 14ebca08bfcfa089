/*
 * Drives the menus and in-run screens. Each Button method switches panels and plays the click
 * sound, and some also pause the game through Time.timeScale or request an interstitial ad. A
 * death opens the revive panel, and Update counts down five seconds on it. Paying gold through
 * GameMain.PayGold revives the player, while declining or timing out runs CheckGameEndTask. That
 * method matches finished task ids against the four saved task slots and writes replacement ids to
 * PlayerPrefs, then leads either to the task and chest panels or straight to the end panel.
 * chestIndext and taskStateIndext record which path is active for ButtonTaskClose, ShopOpenChest
 * and OpenChestEnd.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;
public class GUICamera : MonoBehaviour {
    //主程序控制代码
    public GameMain gameMain;
    //游戏面板
    public GameObject panelMenu;
    public GameObject panelGame;
    public GameObject panelStop;
    public GameObject panelOptation;
    public GameObject panelPlayer;
    public GameObject panelSkateboard;
    public GameObject panelShop;
    public GameObject panelRelive;
    public GameObject panel_Task;
    public GameObject panel_Chest;
    public GameObject panel_End;
    public Panel_Particle panel_Particle;
    /// <summary>
    /// 复活显示金币
    /// </summary>
    public GameObject[] endShowGold;
    /// <summary>
    /// 主界面显示的金币数
    /// </summary>
    public UILabel menu_Gold;
    /// <summary>
    /// 计分牌
    /// </summary>
    public UILabel game_Score;
    /// <summary>
    /// 累计金币
    /// </summary>
    public UILabel game_Gold;

    /// <summary>
    /// 任务显示使用
    /// </summary>
    public int[] taskIndext;
    public int maxTask;
    public TaskItem[] taskItem;
    public TaskItem[] newTaskItem;
    public bool isTry;
    public UILabel label_ReliefTime;
    public UILabel label_Score;
    public float reliefTime;
    /// <summary>
    /// 决定那个宝箱的使用情况
    /// 游戏中为0 结束为1
    /// </summary>
    public int chestIndext;
    /// <summary>
    /// 检查任务情况
    /// </summary>
    public CheckTask checkTask;
    /// <summary>
    /// 任务状态下标 
    ///  0任务界面正在执行
    ///  1任务界面执行完毕
    /// </summary>
    public int taskStateIndext;
    /// <summary>
    /// 移动距离多的宝箱机关
    /// </summary>
    public Panel_Chest panelChest;
    /// <summary>
    /// 加速的时候的倒计时
    /// </summary>
    public GameObject startAccelearteObject;
    Vector3 startAccele_Position;
    /// <summary>
    /// 结束界面的分数显示
    /// </summary>
    public UILabel end_Score;
    public UILabel end_Gold;
    public UILabel end_Dis;

    /// <summary>
    /// 滑块的使用
    /// </summary>
    public StatusSwitch[] soundSwitch;
    /// <summary>
    /// 显示最好成绩的物品
    /// </summary>
    public GameObject[] endObject;
    /// <summary>
    /// 商店提示
    /// </summary>
    public ZPanel_Prompt panel_Prompt;
    /// <summary>
    /// 判断通过商店支付的，0复活，1任务
    /// </summary>
    public int endPayGold;
    /// <summary>
    /// 记录回来的方式
    /// </summary>
    public bool endShop;
    private void Awake()
    {
        // Four task slots, each holding the id of the task shown in it; Awake and CheckGameEndTask
        // read and write them through the keys TaskIndext0 to TaskIndext3.
        taskIndext = new int[4];

        //判断是否有保存数据
        if (!PlayerPrefs.HasKey("MaxTask") || isTry)
        {
            // On first launch, or whenever isTry is set, slots 0 to 3 are seeded with task ids 0
            // to 3 and MaxTask ends at 3, the highest id handed out so far; CheckGameEndTask keeps
            // counting from there.
            PlayerPrefs.SetInt("MaxTask", 0);
            for (int i = 0; i < taskIndext.Length; i++)
            {
                PlayerPrefs.SetInt("TaskIndext" + i, i);
            }
            PlayerPrefs.SetInt("MaxTask",3);
        }
        // Loads the saved ids into the fields and into each TaskItem, so taskItem needs at least
        // four entries.
        maxTask = PlayerPrefs.GetInt("MaxTask");
        for (int i = 0; i < taskIndext.Length; i++)
        {
            taskIndext[i] = PlayerPrefs.GetInt("TaskIndext" + i);
            taskItem[i].SetIndext(taskIndext[i]);
            print("MaxT:" + maxTask+"taskIndext:"+i+","+ taskIndext[i]);
        }

        // Remembers where the accelerate button was placed, then parks it far off screen at x
        // -50000; StartShowAccelearteTime moves it back to this saved position and later hides it
        // the same way.
        startAccele_Position = startAccelearteObject.transform.position;

        startAccelearteObject.transform.position = new Vector3(-50000f, 0, 0);
    }
    // Use this for initialization
    void Start() {
        // The IAP configuration is loaded before the purchase and ad managers start; IAPAsset also
        // builds its store items from IAPConfig.
        IAPConfig.Instance.Load();
        Game.Instance.IAPManager.Start();
        Game.Instance.AdManager.Start();

        //显示主界面任务显示的金币信息
        menu_Gold.text = gameMain.GetGold() + "";

        // Reads the saved background-audio state and mirrors it onto every switch, so the options
        // panel starts in step with the sound system.
        int index = ZSound.zSound.GetSourceState (SourceType.Bg);
		UpdateSoundState (index);
    }

    // Update is called once per frame
    void Update() {
        // Both managers are ticked by hand once per frame from here.
        Game.Instance.IAPManager.Update();
        Game.Instance.AdManager.Update();
        // Revive countdown: reliefTime 4.3 shows 5 and 0.2 shows 1, so the label counts 5 down to
        // 1. It uses scaled deltaTime, so it stops while Time.timeScale is 0.
        if (reliefTime > 0)
        {
            reliefTime -= Time.deltaTime;
            int time = (int)reliefTime + 1;
            label_ReliefTime.text = "" + time;

        }
        // Once the countdown drops below zero, the player has not revived in time and goes to the
        // end flow. ButtonReliveNo resets reliefTime to 0, so this fires only once; a paid revive
        // also sets it to 0, which stops both branches.
        if (reliefTime < 0)
        {
            ButtonReliveNo();
        }
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void ButtonStop()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        // timeScale 0 freezes deltaTime-driven updates and WaitForSeconds coroutines;
        // ButtonStopClose and ButtonContinue both set it back to 1.
        panelStop.SetActive(true);
		Time.timeScale = 0;

        AdManager.Instance.CreateAndRequestInterstitial();
    }
    public void ButtonStopClose()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelStop.SetActive(false);
		Time.timeScale = 1;
    }
    public void ButtonContinue()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelStop.SetActive(false);
		Time.timeScale = 1;
    }
    /// <summary>
    /// 返回主界面
    /// </summary>
    public void ButtonMenu()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        // Time.timeScale is global and survives a scene load, so it is reset before the current
        // scene is reloaded in the Menu state.
        Time.timeScale = 1;
        GameMain.GameState = (int)ProGameState.Menu;
        Application.LoadLevel(Application.loadedLevel);
        AdManager.Instance.CreateAndRequestInterstitial();
    }
    public void ButtonChangeSound() {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void ButtonStartGame()
    {
        // No click sound here; GameMain.StartGame plays the start animation and switches to
        // GameReady half a second later.
        panelMenu.SetActive(false);
        panelGame.SetActive(true);
        gameMain.StartGame();
    }
    public void ButtonOptationOpen()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelOptation.SetActive(true);

        AdManager.Instance.CreateAndRequestInterstitial();
    }
    public void ButtonOptationClose()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelOptation.SetActive(false);
    }
    public void ButtonSelectPlayerOpen()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelMenu.SetActive(false);
        panelPlayer.SetActive(true);
    }
    public void ButtonSelectPlayerClose()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelMenu.SetActive(true);
        panelPlayer.SetActive(false);
    }
    public void ButtonSelectSkateboardOpen()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelMenu.SetActive(false);
        panelSkateboard.SetActive(true);
    }
    public void ButtonSelectSkateboardClose()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelMenu.SetActive(true);
        panelSkateboard.SetActive(false);
    }


    /// <summary>
    /// 打开，关闭商店界面
    /// </summary>
    public void ButtonShopOpen() {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelShop.SetActive(true);
        panelMenu.SetActive(false);
    }
    public void ButtonShopClose() {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panelShop.SetActive(false);
        // Pay_ReLive sets endShop when the shop is opened from the revive prompt. The menu then
        // stays hidden so the revive panel is still there, and the flag is cleared for the next
        // opening. Time resumes because the revive prompt froze it.
        if (!endShop)
        {
            panelMenu.SetActive(true);
        }
        endShop = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// 死亡关闭的面板
    /// </summary>
    /// <param name="Indext"></param>
    public void ShowDiePanel(int Indext)
    {
        // Indext picks both the revive price tier that ButtonReliveYes uses (0, 1 or 2 for 1500,
        // 3000 or 6000 gold) and the one endShowGold entry left visible.
        endPayGold = Indext;

        panelRelive.SetActive(true);
        for (int i = 0; i < endShowGold.Length; i++)
        {
            if (i == Indext)
            {
                endShowGold[i].SetActive(true);
            }
            else
            {
                endShowGold[i].SetActive(false);
            }
        }
        // Five-second window, counted down in Update.
        reliefTime = 5;

        label_Score.text = "" + (int)gameMain.score;
    }

    /// <summary>
    /// 最远点宝箱关闭
    /// </summary>
    public void ShowPanelChest(bool State)
    {
        panel_Chest.SetActive(State);
    }
    /// <summary>
    /// 死亡时复活机制
    /// </summary>
	public void ButtonReliveYes()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        // The price table is indexed by endPayGold, so endPayGold must be 0 to 2. For example, 1
        // charges 3000 gold, passed negative because PayGold adds its argument.
        int []gold={1500,3000,6000};

		bool ispayok = gameMain.PayGold (-gold[endPayGold]);

		// On success the panel closes, the background music restarts, GameMain.Relief revives the
		// player and the countdown stops.
		if (ispayok) {
			panelRelive.SetActive (false);
			ZSound.zSound.PlaySound("bg");
			gameMain.Relief ();
			reliefTime = 0;
		} else {
			//购买金币
			panel_Prompt.ShowPrompt(Pay_ReLive);

			// Too little gold: the prompt's answer arrives in Pay_ReLive. Freezing time also holds
			// the revive countdown while the prompt is open.
			Time.timeScale = 0;
			return;
		}
	}

    /// <summary>
    /// 没有钱复活的确定后事件
    /// </summary>
    /// <param name="State"></param>
    void Pay_ReLive(int State)
    {
		ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

		panel_Prompt.SetShow (false);
		// State 0 restarts the clock and with it the countdown. State 1 opens the shop with
		// endShop set and leaves time frozen until ButtonShopClose sets it back to 1. Any other
		// value only hides the prompt.
		switch (State) {
		case 0:
			Time.timeScale = 1;
			break;
		case 1:
			endShop = true;
			panelShop.SetActive(true);
			break;
		}

	}
    /// <summary>
    /// 复活时不要复活，跳转到结束界面
    /// </summary>
	public void ButtonReliveNo()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        print("ButtonReliveNo");
		// CheckGameEndTask then opens either the task panel or the end panel.
		panelRelive.SetActive (false);
		CheckGameEndTask ();
		reliefTime = 0;

        AdManager.Instance.CreateAndRequestInterstitial();
	}

    /// <summary>
    /// 任务按键关闭
    /// </summary>
    public void ButtonTaskClose()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panel_Task.SetActive(false);
        // CheckGameEndTask sets taskStateIndext to 1 when the run completed tasks. The chest
        // opened here carries chestIndext 1, so OpenChestEnd shows the end screen next; otherwise
        // closing only hides the panel.
        if (taskStateIndext==1)
        {
            chestIndext = 1;
            panel_Chest.SetActive(true);
        }
    }
    /// <summary>
    /// 任务显示按键
    /// </summary>
    public void ButtonTask()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panel_Task.SetActive(true);
    }

    /// <summary>
    /// 宝箱中开箱子机制
    /// </summary>
    public void ShopOpenChest()
    {
		// A chest costs 1500 gold, and the PayChest flag is saved only when the payment succeeds;
		// with too little gold only the prompt appears.
		bool ispayok=gameMain.PayGold(-1500);
		if (ispayok) {
			PlayerPrefs.SetInt ("PayChest", 1);
		} else {   
			panel_Prompt.ShowPrompt(Shop_Pay);
			return;
		}
		// One chest with chestIndext 0, so closing it through OpenChestEnd does not open the end
		// screen.
		panelChest.SetChestCount(1);
		panel_Chest.SetActive(true);
		chestIndext = 0;
    }

	void Shop_Pay(int State)
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        panel_Prompt.SetShow (false);
		// State 1 opens the shop, and any other value only closes the prompt; unlike Pay_ReLive,
		// the time scale is not touched.
		switch (State) {
		case 0:
			break;
		case 1:
			panelShop.SetActive(true);
			break;
		}
	}

    /// <summary>
    /// 游戏结束后检查任务
    /// </summary>
    public void CheckGameEndTask()
    {
        // Ids of the tasks finished this run, as returned by CheckTask.
        List<int> taskIndex=checkTask.CheckHaveTask();

        string k = "";
        for (int i = 0; i < taskIndex.Count; i++)
        {
            k += taskIndex[i] + ",";
        }
        Debug.Log("EndTask:" + k);


        //找到当前关卡中完成的任务，并显示该任务和宝箱
        List<int> EndTaskList = new List<int>();
        // Turns task ids into slot indexes. For example, finished ids [5, 9] with slots [4, 5, 6,
        // 9] give EndTaskList [1, 3]. An id held by no slot is ignored, and an id held by two
        // slots adds both.
        for (int i = 0; i < taskIndex.Count; i++)
        {
            for (int j = 0; j < taskIndext.Length; j++)
            {
                Debug.Log(taskIndex[i]+"   "+taskIndext[j]);
                if (taskIndex[i]==taskIndext[j])
                {
                    EndTaskList.Add(j);
                }
            }
        }
     
        //有完成的任务，显示任务给玩家看
        if (EndTaskList.Count>0)
        {
            // With completions, both the end panel and GameEnd wait until the task panel and its
            // chest are closed (see ButtonTaskClose and OpenChestEnd); the chest count equals the
            // number of completed slots.
            panel_Task.SetActive(true);
            taskStateIndext = 1;
            panelChest.SetChestCount(EndTaskList.Count);
        }
        else
        {
            // No completions: the end screen appears at once and GameEnd banks the run's gold.
            panel_End.SetActive(true);
            EndShow();
            gameMain.GameEnd();
        }

        // 产生随机任务 替换已完成的任务
        for (int i = 0; i < EndTaskList.Count; i++)
        {
            // New tasks follow in id order; e.g. with MaxTask 3 and two completions the slots get
            // 4 and 5. From id 85 upward a random id among the task texts is used instead.
            maxTask ++;
            // Both arrays are indexed by slot: the old item animates out and the new one in, in
            // the same slot.
            taskItem[EndTaskList[i]].SetMoveIndext(2);
            newTaskItem[EndTaskList[i]].SetMoveIndext(1);

            // maxTask keeps counting past 85 even though the saved id becomes random, so every
            // later replacement is also random.
            int maxutask = maxTask;
           
            if (maxutask >= 85)
            {
                maxutask = Random.Range(0, TaskText.taskText.Length);
            }
            // The new id is saved per slot, and MaxTask is saved once after the loop, so the next
            // Awake continues from it.
            PlayerPrefs.SetInt("TaskIndext" + EndTaskList[i], maxutask);
            print("MaxT:" + maxTask + "End:TaskIndext:" + EndTaskList[i] + "," + maxutask);
            newTaskItem[EndTaskList[i]].SetIndext(maxutask);
        }
        PlayerPrefs.SetInt("MaxTask", maxTask);
    }
    /// <summary>
    /// 关闭宝箱界面时检查是否出现结果界面
    /// </summary>
    public void OpenChestEnd()
    {
        // chestIndext is 1 when the chest follows the run's tasks and 0 for a chest bought through
        // ShopOpenChest, where closing just hides it.
        panel_Chest.SetActive(false);
        if (chestIndext==1)
        {
            panel_End.SetActive(true);
            EndShow();
            gameMain.GameEnd();
        }
    }
    /// <summary>
    /// 结束界面的显示
    /// </summary>
    void EndShow() {
        //判断分数
        if (gameMain.score > gameMain.maxScore)
        {
            // New best: the score is truncated and saved through SetMaxScore, and the second
            // endObject is shown. An equal score does not count as a new best.
            gameMain.SetMaxScore((int)gameMain.score);

            endObject[0].SetActive(false);
            endObject[1].SetActive(true);
        }
        else
        {
            endObject[0].SetActive(true);
            endObject[1].SetActive(false);
        }
		// The distance shown is the raw travel, one fifth of the score.
		end_Score.text = "" + (int)gameMain.score;
		end_Gold.text = "" + gameMain.addGold;
		end_Dis.text = "" + (int)gameMain.MoveDistance ();
    }
    public void ButtonEndMenu() {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        // Returns to the menu by reloading the current scene in the Menu state.
        GameMain.GameState = (int)ProGameState.Menu;
        Application.LoadLevel(Application.loadedLevel);
        AdManager.Instance.CreateAndRequestInterstitial();
    }

    /// <summary>
    /// 显示加速条
    /// </summary>
    public void ButtonShowBar()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");

        // GameMain.Update clamps showBarValue to exactly 1 after 60 seconds of play, so this
        // equality test passes only with a full bar; UseShowBar empties it and accelerates for 10
        // seconds.
        if (gameMain.showBarValue==1)
        {
            gameMain.UseShowBar();
        }
    }

	/// <summary>
	/// 开始加速
	/// </summary>
	public void ButtonStartAccelearte()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        // Ten seconds of acceleration, and the button is parked off screen again.
        gameMain.SetAccelerate (true, 10);
		startAccelearteObject.transform.position = new Vector3(-50000f, 0, 0);
	}

    /// <summary>
    /// 开始显示等待加速时间
    /// </summary>
    public void StartShowAccelearte()
    {
        // Shows the button for three seconds of scaled time; pressing it earlier hides it at once
        // through ButtonStartAccelearte.
        StartCoroutine("StartShowAccelearteTime");
    }

    IEnumerator StartShowAccelearteTime()
    {
        startAccelearteObject.transform.position = startAccele_Position;
        yield return new WaitForSeconds(3);
        startAccelearteObject.transform.position = new Vector3(-50000f, 0, 0);
    }


    public void Button_ChangeSoundState() {
		print ("Button_ChangeSoundState");

		// 0 becomes 1 and any other value becomes 0. The same state goes to both the background
		// and the effects sources, so one switch controls all sound.
		int state = ZSound.zSound.GetSourceState (SourceType.Bg);

		if (state == 0) {
			state = 1;
		} else {
			state = 0;
		}

		ZSound.zSound.SetSourceState (SourceType.Bg, state);
		ZSound.zSound.SetSourceState (SourceType.Fx, state);

		UpdateSoundState (state);
	}

	void UpdateSoundState(int State){
		print (State);
		// Every switch gets the same state.
		for (int i = 0; i < soundSwitch.Length; i++) {
			soundSwitch [i].SetState (State);
		}
	}
    /// <summary>
    /// 商店界面的购买页面
    /// </summary>
	public enum ItemId { item1,item2,item3,item4,item5, };
	public enum mmFunc{order_n, order_time, query, unsubscribe};

	private static Dictionary<ItemId, string> s_payCodes;

	public ItemId m_payCode = ItemId.item1;
	public GameObject m_target = null;
	public mmFunc m_mmF = mmFunc.order_n;
	public bool m_isNextCycle = false;
    public int m_count = 1;

    static AndroidJavaObject s_jo = null;

	void mmHandle()
	{
	}

    /// <summary>
    /// 按不同按钮的内购
    /// </summary>
    public void Pay1() {
        int index = 1;
        // Pay1 to Pay6 differ only in the index handed to IAPManager.Purchase together with this
        // GameObject.
        IAPManager.Instance.Purchase(index, this.gameObject);
        Debug.Log("itemprice_id:" + index);
    }
    public void Pay2() {

        int index = 2;
        IAPManager.Instance.Purchase(index, this.gameObject);
        Debug.Log("itemprice_id:" + index);
    }
    public void Pay3() {

        int index = 3;
        IAPManager.Instance.Purchase(index, this.gameObject);
        Debug.Log("itemprice_id:" + index);
    }
    public void Pay4() {

        int index = 4;
        IAPManager.Instance.Purchase(index, this.gameObject);
        Debug.Log("itemprice_id:" + index);
    }
    public void Pay5() {

        int index = 5;
        IAPManager.Instance.Purchase(index, this.gameObject);
        Debug.Log("itemprice_id:" + index);
    }
    public void Pay6() {

        int index = 6;
        IAPManager.Instance.Purchase(index, this.gameObject);
        Debug.Log("itemprice_id:" + index);
    }
    
}
