/*
 * Holds the run's state and the player's saved progress: score from distance travelled, gold
 * earned this run and in total, timed power-ups, the accelerate charge bar and the owned and
 * selected character and skateboard. Update recomputes the score, ends power-ups by comparing
 * Time.time with stored end times and, while GameState is GameReady, fills the charge bar. Gold
 * lives in the gold field, loaded on first use by GetGold and written to PlayerPrefs on every
 * change. PayGold is the affordability check used by GUICamera and by the character and skateboard
 * purchases. GUICamera calls StartGame, Relief and GameEnd at the matching points of its panel
 * flow.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
/// <summary>
/// 游戏的主要操作代码
/// </summary>
public class GameMain : MonoBehaviour {

    public PlayerControl playerControl;
    public GUICamera guiCamera;
    public StartCamera startCamera;
    /// <summary>
    /// 游戏状态控制代码 0主界面 1游戏开始 
    /// </summary>
    public static int GameState;
    /// <summary>
    /// 增加的金币的效果
    /// </summary>
    public ParticleSystem addGoldShow;
    /// <summary>
    /// 游戏到目前为止的分数
    /// </summary>
    public float score;
    /// <summary>
    /// 游戏中累积的金币
    /// </summary>
    public int addGold;
    Vector3 playerStartPoint;

    public delegate void AddGoldDelegate();
    public event AddGoldDelegate AddGoldEvent;
    /// <summary>
    /// 游戏中人物贴图的选择
    /// </summary>
    public PlayerChange playerChange;
    /// <summary>
    /// 显示本局游戏中使用的滑板
    /// </summary>
    public ShowObject showSkateboard;


    /// <summary>
    /// 复活后无敌时间
    /// </summary>
    public BoxCollider remProp;
    /// <summary>
    /// 加速时的无敌时间
    /// </summary>
    public BoxCollider remPropAccelerate;


    /*   道具的管理代码   */ 
	/// <summary>
	/// 是否处于吸金币状态
	/// </summary>
	public bool isMagnet;
	/// <summary>
	/// 磁铁时间
	/// </summary>
	public float magnetTime;
    /// <summary>
    /// 是否处于加速状态
    /// </summary>
    public bool isAccelerate;
    /// <summary>
    /// 加速时间
    /// </summary>
    public float accelerateTime;
    /// <summary>
    /// 显示加速光效
    /// </summary>
    public ParticleSystem particleAccelerate;
    /// <summary>
    /// 是否处于无敌状态
    /// </summary>
    public bool isInvincible;
    /// <summary>
    /// 无敌时间
    /// </summary>
    public float invincibleTime;
    /// <summary>
    /// 显示无敌机关
    /// </summary>
    public ParticleSystem particle_Invincible;
    public GameObject invincible_Object;
    /// <summary>
    /// 是否在复活状态下
    /// </summary>
    public bool isRelief;
    /// <summary>
    /// 显示充加速条用
    /// </summary>
    public ShowBar showBar;
    /// <summary>
    /// 加速条的数值
    /// </summary>
    public float showBarValue;
    /// <summary>
    /// 仅次游戏中的金币数
    /// </summary>
    public int magnetAddGold;
    /// <summary>
    /// 磁铁累积数
    /// </summary>
    public int allMagnetAddGold;
    /// <summary>
    /// 游戏时间 累计的游戏时间
    /// </summary>
    public float gameTime;

    /// <summary>
    /// 主界面显示的游戏金币
    /// </summary>
    public int gold=-1;

    /// <summary>
    /// 主界面中显示的内购总金额
    /// </summary>
    public int allPayGold;

    /// <summary>
    /// 修改删除内存数据用 - 已弃用
    /// </summary>
    public bool isDele;

    //人物和滑板的价格
    private int[] pay_Player = { 0, 10000, 650000, 110000, 150000, 65000 };
    private int[] pay_Skateborad = { 0,1000, 15000, 320000, 160000, 150000,65000,21000 };

    public delegate void GameEnd_Delegate();
    public event GameEnd_Delegate GameEnd_Event;

    /// <summary>
    /// 历史最高分
    /// </summary>
    public int maxScore;

    /// <summary>
    /// 游戏中选择的任务玩家
    /// </summary>
    public int select_Player;
    /// <summary>
    /// 游戏中使用的滑板
    /// </summary>
    public int select_Skateboard;

    /// <summary>
    /// 设置玩家人物外皮的显示
    /// </summary>
    public ShowObject[] showObject;
    void Awake()
    {
        //主界面增加的总金币数
        allMagnetAddGold = PlayerPrefs.GetInt("allMagnetAddGold");
        // Saved selections are read in Awake, so the chosen skateboard model already shows on the
        // menu.
        select_Player = PlayerPrefs.GetInt("select_Player");

 

        //判断主界面使用的滑板
        if (!PlayerPrefs.HasKey("select_Skateboard"))
        {
            select_Skateboard = 0;
        }
        else
        {
            select_Skateboard = PlayerPrefs.GetInt("select_Skateboard");
        }
        showSkateboard.ShowIndext(select_Skateboard);
        //主界面付费总金额
        allPayGold = PlayerPrefs.GetInt("allPayGold");
    }
	// Use this for initialization
	void Start () {
        //播放背景音乐
        ZSound.zSound.PlaySound("bg", true, SourceType.Bg, "Sound/");

        // The start z captured here is what score and MoveDistance measure from.
        playerStartPoint = transform.position;
        //判断历史最高分
        maxScore = PlayerPrefs.GetInt("maxScore");
	}
	
	// Update is called once per frame
	void Update () {
        // Pressing the A key runs AddGold, the same path as a coin pickup.
        if (Input.GetKeyDown(KeyCode.A))
        {
            AddGold();
        }
        //计算游戏的分数 移动的距离
        score = Mathf.Abs(transform.position.z - playerStartPoint.z)*5;
        // score is five times the z distance from the start; for example, 20 units gives 100. The
        // label truncates it to an int.
        guiCamera.game_Score.text = "" + (int)score;
        //检查道具
        CheckPropTime();
        //计算游戏时间
        if (GameState == (int)ProGameState.GameReady)
        {
            // gameTime only grows while GameReady. The bar fills by deltaTime/60, so it is full
            // after 60 seconds, and it is clamped to 1 so ButtonShowBar's equality test can pass.
            gameTime += Time.deltaTime;
            if (showBarValue < 1)
            {
                showBarValue += Time.deltaTime/60;
            }
            if (showBarValue > 1)
            {
                showBarValue = 1;
            }
            showBar.SetSlider(showBarValue);
        }
	}



	public float MoveDistance() {

		// Raw distance without the score factor of 5, shown on the end screen.
		return Mathf.Abs (transform.position.z - playerStartPoint.z);
	}


    #region 道具管理
    /// <summary>
    /// 道具时间管理
    /// </summary>
    public void CheckPropTime()
    {
        // Each *Time field holds an end time in Time.time terms, so a power-up ends in the first
        // frame after it. Switching an active power-up on again overwrites its end time rather
        // than adding to it.
        if (isMagnet && Time.time > magnetTime)
        {
            SetMagnet(false, 0);
        }
        if (isAccelerate && Time.time > accelerateTime)
        {
            SetAccelerate(false, 0);
        }
        if (isInvincible && Time.time > invincibleTime)
        {
            SetInvincible(false, 0);
        }
    }
	public void SetMagnet(bool State,float StateTime){
		isMagnet = State;
		if (State) {
            ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
            // Ends StateTime seconds from now; switching off leaves magnetTime as it was.
            magnetTime = Time.time + StateTime;
		}
	}
    public void SetAccelerate(bool State, float StateTime)
    {
        isAccelerate = State;
        if (State)
        {
            ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");

            accelerateTime = Time.time + StateTime;
            // Triples the current forward speed; switching off passes -1 to SetPropSpeed. The
            // accelerate collider is enabled only while accelerating.
            playerControl.SetPropSpeed(playerControl.moveVelocity.z* 3f);
            particleAccelerate.Play();
            playerControl.PlayAni("Run");
        }
        else
        {
            playerControl.SetPropSpeed(-1f);
            particleAccelerate.Stop();
            playerControl.PlayAni("Normal");
        }
        remPropAccelerate.enabled = State;
    }
    public void SetInvincible(bool State, float StateTime)
    {
        isInvincible = State;
        // The end time is written whether switching on or off; invincible_Object is optional and
        // skipped when null.
        invincibleTime = Time.time + StateTime;
        if (State) {
            ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
        }
        if (invincible_Object != null)
        {
            invincible_Object.SetActive(State);
        }
    }
    /// <summary>
    /// 增加金币时管理
    /// </summary>
    public void AddGold()
	{
        // Counts this run's coins. The magnet counters grow only while the magnet is active, and
        // GameEnd saves allMagnetAddGold. Subscribers are notified last.
        addGold++;
		guiCamera.game_Gold.text=""+addGold;
		addGoldShow.Play ();

        if (isMagnet)
        {
            magnetAddGold++;
            allMagnetAddGold++;
        }
        ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
        if (AddGoldEvent!=null)
        {
            AddGoldEvent();
        }
	}

	/// <summary>
	/// 开始游戏
	/// </summary>
	public void StartGame()
    {
        // Started by name, so the coroutine could also be stopped by that name.
        StartCoroutine("StartGameTime");
    }
	
    //控制游戏人物和镜头的运动
	IEnumerator StartGameTime()
    {
        // The start animation and camera move begin at once. After 0.5 seconds GameReady starts
        // the game clock and the charge bar. Skateboards 4 and 6 get start speed 1.5, and
        // skateboards 3, 5 and 7 show the accelerate button through GUICamera.
        playerControl.ani.Play("Start");
        startCamera.StartGame(true);
        yield return new WaitForSeconds(0.5f);
        ZSound.zSound.PlaySound("start", false, SourceType.Fx, "Sound/");
		GameState = (int)ProGameState.GameReady;

        if (select_Skateboard == 4 || select_Skateboard == 6)
        {
            playerControl.SetStartSpeed(1.5f);
        }

        if (select_Skateboard == 3 || select_Skateboard == 5 || select_Skateboard == 7)
        {
            guiCamera.StartShowAccelearte();
        }
    }

    #region 金币管理
    /// <summary>
    /// 获得金币数
    /// </summary>
    /// <returns></returns>
    public int GetGold() {
        // -1 marks gold as not yet loaded, and the first call reads "Gold". GUICamera.Start calls
        // this; ChangeGold and PayGold use the field directly, so it must have run first.
        if (gold == -1)
        {
            gold = PlayerPrefs.GetInt("Gold");
        }
        return gold;
    }
    /// <summary>
    /// 改变金币数
    /// </summary>
    public void ChangeGold(int State) {

        // State is signed, and a negative result is clamped to 0; for example, 100 plus -250 gives
        // 0. The menu label and the saved value are both updated.
        gold += State;
        if (gold < 0)
        {
            gold = 0;
        }
        guiCamera.menu_Gold.text = "" + gold;

        //时时存储
        PlayerPrefs.SetInt("Gold", gold);
    }

    /// <summary>
    /// 花钱购买道具
    /// </summary>
    /// <param name="StateGold"></param>
    /// <returns></returns>
    public bool PayGold(int StateGold) {

        Debug.Log(StateGold+"  "+ gold);
        // Tried on a copy first: gold 2000 with StateGold -1500 leaves 500 and charges, while 1000
        // would leave -500 and return false with nothing changed. A result of exactly 0 is
        // allowed. allPayGold accumulates StateGold as passed.
        int SurplusGold = gold;
        SurplusGold += StateGold;
        if (SurplusGold >= 0)
        {
            ChangeGold(StateGold);
            UpdateGold();
            allPayGold += StateGold;
            PlayerPrefs.SetInt("allPayGold", allPayGold);
            return true;
        }
        else
        {
            return false;
        }
    }

    //存储金币数量
    public void UpdateGold() {
        PlayerPrefs.SetInt("Gold", gold);
    }
    #endregion

    #region playerSkateboard
    /// <summary>
    /// 换人物
    /// </summary>
    /// <param name="Indext"></param>
    public void SelectPlayer(int Indext) {

        Debug.LogError("SelectPlayer:" + Indext);
        // "1" means owned and is just shown, while "0" is bought at pay_Player[Indext], which has
        // 6 entries. Any other string skips both branches, but the selection is still saved.
        string InfoString = ZGameClass.GetPlayer(Indext);
        if (InfoString=="1")
        {
            playerChange.ChangeShowPlayer(Indext);
        }
        else if (InfoString=="0")
        {
            bool ispayok=PayGold(-pay_Player[Indext]);
            if (ispayok)
            {
                ZGameClass.SetPlayer(Indext, "1");
                playerChange.ChangeShowPlayer(Indext);
            }
            else
            {
                // Failed purchase: the prompt answers through To_Pay and the selection is not
                // saved.
                guiCamera.panel_Prompt.ShowPrompt(To_Pay);
                return;
            }
        }
        SetSelect_Palyer(Indext);

        UpdateShow();
    }

    /// <summary>
    /// 换外形
    /// </summary>
    /// <param name="Indext"></param>
    public void Reward_Player(int Indext)
    {
        // Unlocks, shows and selects without any payment.
        ZGameClass.SetPlayer(Indext, "1");
        playerChange.ChangeShowPlayer(Indext);
        SetSelect_Palyer(Indext);

        UpdateShow();
    }

    /// <summary>
    /// 购买页面设置
    /// </summary>
    /// <param name="State"></param>
    void To_Pay(int State)
    {
        guiCamera.panel_Prompt.SetShow(false);
        // State 1 opens the shop, and any other value only closes the prompt.
        switch (State)
        {
            case 0:
                break;
            case 1:
                guiCamera.panelShop.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 更改外皮后，界面刷新
    /// </summary>
    void UpdateShow(){
        // Every ShowObject refreshes after an unlock or selection.
        for (int i = 0; i < showObject.Length; i++)
        {
            showObject[i].UpdateShowState();
        }
    }

    /// <summary>
    /// 选择滑板
    /// </summary>
    /// <param name="Indext"></param>
    public void SelectSkateboard(int Indext)
    {
        // Any answer other than "1" is charged from pay_Skateborad, which has 8 entries.
        string InfoString = ZGameClass.GetSkateboard(Indext);
        if (InfoString == "1")
        {
            showSkateboard.ShowIndext(Indext);
        }
        else
        {
            bool ispayok= PayGold(-pay_Skateborad[Indext]);
            if (ispayok)
            {
                showSkateboard.ShowIndext(Indext);
                // The unlock is saved only after payment succeeds.
                ZGameClass.SetSkateboard(Indext, "1");
            }
            else
            {
                guiCamera.panel_Prompt.ShowPrompt(To_Pay);
                return;
            }
        }
        SetSelect_Skateboard(Indext);

        UpdateShow();
    }

    /// <summary>
    /// 获得到更改外形
    /// </summary>
    /// <param name="Indext"></param>
    public void Reward_Skateboard(int Indext)
    {
        showSkateboard.ShowIndext(Indext);
        ZGameClass.SetSkateboard(Indext, "1");
        SetSelect_Skateboard(Indext);

        UpdateShow();
    }

    void SetSelect_Palyer(int State)
    {
        // Each selection is persisted immediately.
        select_Player = State;
        PlayerPrefs.SetInt("select_Player", select_Player);
    }
    void SetSelect_Skateboard(int State)
    {
        select_Skateboard = State;
        PlayerPrefs.SetInt("select_Skateboard", select_Skateboard);
    }
    #endregion
    #endregion

    /// <summary>
    /// 复活流程控制代码
    /// </summary>
    public void Relief() { 
        // Clears death and returns to GameReady; ReTime enables the remProp collider for one
        // second.
        playerControl.isDie=false;
		GameState = (int)ProGameState.GameReady;
        StartCoroutine("ReTime");
    }
    IEnumerator ReTime() {
        isRelief=true;
        remProp.enabled=true;
        yield return new WaitForSeconds(1);
        remProp.enabled = false;
        isRelief = false;
    }

    /// <summary>
    /// 使用加速的充能条后的加速
    /// </summary>
    public void UseShowBar()
    {
        // Empties the bar and accelerates for 10 seconds; GUICamera.ButtonShowBar calls it only
        // with a full bar.
        showBarValue = 0;
        SetAccelerate(true,10);
    }

    /// <summary>
    /// 游戏结束时得到现在使用的滑板
    /// 及主角色选择的类型
    /// </summary>
    /// <param name="State"></param>
    public void SelectSkateBoard(int State)
    {
        // Sets the field only and does not save it, unlike SetSelect_Skateboard.
        select_Skateboard = State;
    }

    /// <summary>
    /// 游戏到结束状态
    /// </summary>
    public void GameEnd()
    {
        // Banks the run's gold through ChangeGold, which clamps and saves, then notifies
        // listeners, saves the magnet total and stops the background music.
        ChangeGold(addGold);
        UpdateGold();
        if (GameEnd_Event != null)
        {
            GameEnd_Event();
        }
        PlayerPrefs.SetInt("allMagnetAddGold", allMagnetAddGold);
        ZSound.zSound.StopSound("bg");
    }


    public void SetMaxScore(int MaxScore)
    {
        // Persisted here; GUICamera.EndShow calls this only when the score beats maxScore.
        maxScore = MaxScore;
        PlayerPrefs.SetInt("maxScore", maxScore);
    }



    //按钮游戏金币加钱，
    public void Button_AddGold()
    {
    }

}

/// <summary>
/// GameMain.GameState: 0 the menu, 1 the run.
/// </summary>
public enum ProGameState { Menu = 0, GameReady = 1 }
