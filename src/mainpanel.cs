/*
 * Runs the game's main menu screen. It finds NGUI buttons and labels by name and binds them to
 * handlers. It switches sub-panels by moving them onto or off the screen. It spends and grants
 * gold, crystals, hearts and training items held in the static MainInfro, saving each change to
 * PlayerPrefs. Awake hooks the purchase events, and Start looks up every scene object before
 * anything reads them, then refreshes the labels and picks the first panel (results, daily reward
 * or main menu). A one-second repeating timer counts down survival mode availability, and entering
 * survival replaces this panel with a preload prefab.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class mainpanel : MonoBehaviour {

	/// <summary>
	/// Passed to Advertisement.Initialize in Start; being public, it is set in the Inspector.
	/// </summary>
	public string unityGameID;

	private UILabel Play_name,Play_lv,GoldNumber,CryNumber,La_renwu,La_Shengcun_Time;

	private GameObject Bu_playswich,Bu_play_image;//切换主角界面返回按键
	private GameObject Bu_lvup_Info;//升级主角按键
	
	private GameObject Bu_Back_Menu;//返回主菜单按键
	private GameObject Bu_GameBegin; //开始游戏按键
	private GameObject Bu_goldAdd,Bu_cryAdd,Bu_heartAdd,Bu_cry_1,Bu_cry_2,Bu_cry_4,Bu_cry_6,Bu_cry_1000;
	private GameObject Bu_video;
	private GameObject Bu_renwu,Bu_shengcun;
	private GameObject Bu_ExitGame,Bu_BackGame;
	
	private GameObject Bu_defen,Bu_skillban,Bu_dargon,Bu_hpadd;//锻炼按键

	private UISprite Play_Image,Rank_Image;//主界面上的角色图片

	//升级界面上的变量
	private UISprite Info_Skill_Image,Info_Skill_pross,Info_Act_Pross,Info_Mgadd_Pross,Info_Super_Pross;
	
	private UILabel Defen_Number,Skillban_Number,Dargon_Number,Hpadd_Number;
	
	private GameObject swichUi;//切换界面
	
	private GameObject BigMap;//锚点物体

	private GameObject ShopObject,Midmenu,MainMenu,InfoPanel,SucessObject;//锻炼画面

	private GameObject Sucess_back,Anchor,Sucess_lvup;

	private GameObject ExitGame_Ui;

	int LvupGold = 0;//主角升级费用
	
	private GameObject Preload;
	
	private GameObject Custom;//自定义模式主角选择页面
	
	private SucessMenu sucessmenu;

	/// <summary>
	/// Code of the panel now shown, set only by PanelState: 0 main menu, 1 InfoPanel, 2 ShopObject,
	/// 3 Custom, 4 SucessObject, 5 exit prompt, 6 everything moved away. BackState reads it to
	/// decide where Back or Escape leads.
	/// </summary>
	private  int PanelWhat = 0;

	private HelpMainSc help;

	NewLvUpSc lvup;

	/// <summary>
	/// Read from PlayerPrefs in initState with default 1; a value of 40 or more counts as survival
	/// mode unlocked, as does MainInfro.is_shengcun_Unock == 1.
	/// </summary>
	int UnlockNum =0;

	private long fixedTime = 200000;

	GameObject LableAnimo;

	private GameObject helpObj;

	/// <summary>
	/// Daily reward object. IsAddSee shows it when at least a day has passed, and Start hides it
	/// after a game-over return.
	/// </summary>
	public GameObject DayAddObject;

	int nowDay;
	
	int oldDay;

	private string datStr = "LoadDay";
	
	private string oldStr = "OldDay";

	/// <summary>
	/// Store product IDs. In OnPurchaseFlowFinishedAction, PRODUCT_ID_1 grants 20 crystals and
	/// PRODUCT_ID_2 grants 50.
	/// </summary>
	private string PRODUCT_ID_1 = "buycoin1";

	private string PRODUCT_ID_2 = "buycoin2";

	int endTime;
	
	int currentTime;
	
	/// <summary>
	/// Seconds left before survival mode is ready; initState computes it and each timeAdd tick
	/// lowers it by one.
	/// </summary>
	int startTime;
	
	int second;
	
	int minute;
	
	int hour;
	
	string stringEndTime;

	public GameObject Bu_Buyplay;

	/// <summary>
	/// Subscribes here, before Start calls Init, so the connection result of that Init can reach
	/// OnConnectFinished.
	/// </summary>
	private void Awake()
	{
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnConnectFinished;
	}
	
	private void Start () {

		// Must run first: every later call reads references that InitObject looks up by name, and
		// they stay null until then.
		InitObject();

		initState();
		
		flashGold();
		
		flashItem();

		// Returning from a finished game shows the results panel and clears the flag, so a later
		// load of this scene goes through the daily check instead.
		if (MainInfro.is_GameOver) {
			
			sucessmenu = SucessObject.GetComponent<SucessMenu>();
			
			PanelState(4);
			
			sucessmenu.FlashState();
			
			MainInfro.is_GameOver = false;

			DayAddObject.SetActive(false);

		}else {

			IsAddSee();
		}

		// Ads initialise only where Unity Ads is supported; the false argument leaves test mode
		// off.
		if (Advertisement.isSupported) {

			Advertisement.Initialize(unityGameID, false);
		}

		// Initialises the purchase manager once; PayCry2, PayCry4 and EnterShengcun call Purchase
		// on it.
		if (!SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited) 
		{
			SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
		}

	}

	private void IsAddSee(){
	
		// Whole days since DateTime's zero point, taken from local time, so any two moments on the
		// same local date give the same value.
		nowDay = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerDay);

		// The stored day defaults to 0, so with nothing saved the difference is very large and the
		// daily panel opens.
		oldDay = PlayerPrefs.GetInt (oldStr,0);

		Debug.Log("nowDay"+nowDay);

		// Any later day triggers the reward panel. DayAddSc gets this panel through setMain, and
		// state 6 moves all other panels away.
		if ((nowDay - oldDay) >= 1) {	

			DayAddObject.SetActive(true);

			DayAddObject.GetComponent<DayAddSc>().setMain(this);

			PanelState(6);
		}else 
		{
			PanelState(0);
			
			DayAddObject.SetActive(false);
		}

	}

	/// <summary>
	/// Handles the on-screen back buttons and Escape, which Update sends here with a null argument.
	/// From the main menu it opens the exit prompt. From the results screen it goes to the Custom
	/// page and calls sucessmenu.StateClear. States 1, 2, 3 and 5 return to the main menu. State 6
	/// has no case, so Back does nothing while the daily reward is up.
	/// </summary>
	void BackState(GameObject obj){
		switch (PanelWhat) {
				
		case 1:
			PanelState(0);
			break;
		case 2:
			PanelState(0);
			break;
		case 3:
			PanelState(0);
			break;
		case 4:
			PanelState(3);

			sucessmenu.StateClear();
			break;
		case 0:
		
			PanelState(5);

			break;
		case 5:
			
			PanelState(0);
			
			break;
		}
	}

	/// <summary>
	/// Panels are never deactivated. Each state moves every panel either to its on-screen spot or
	/// about 3000 units away, and also records PanelWhat. Values outside 0 to 6 change nothing.
	/// </summary>
	public void PanelState(int what){

		switch (what) {
		case 0:
			PanelWhat = 0;
			Midmenu.transform.localPosition = new Vector3(3000,0,0);
			MainMenu.transform.localPosition = new Vector3(0,20,0);
			InfoPanel.transform.localPosition = new Vector3(3000,0,0);
			ShopObject.transform.localPosition = new Vector3(-3000,0,0);
			Custom.transform.localPosition = new Vector3(0,3000,0);
			Bu_Back_Menu.transform.localPosition = new Vector3(0,-3000,0);
			SucessObject.transform.localPosition = new Vector3(-3000,0,0);
			ExitGame_Ui.transform.localPosition = new Vector3(-3000,0,0);
			
			// For new players (is_New_Player == 0) or after a failure, HelpMainSc gets a step per
			// state: 1 on the main menu, 2 on the shop and 0 everywhere else. The main menu uses
			// step 3 only after a failure.
			if(MainInfro.is_New_Player == 0 && help != null){
				help.HelpStep(1);
			}else if (MainInfro.isFailed && help != null) {
				help.HelpStep(3);
			}
			break;
		case 1:
			PanelWhat = 1;
			Midmenu.transform.localPosition = new Vector3(-290,0,0);
			MainMenu.transform.localPosition = new Vector3(3000,0,0);
			InfoPanel.transform.localPosition = new Vector3(0,0,0);
			ShopObject.transform.localPosition = new Vector3(-3000,0,0);
			Custom.transform.localPosition = new Vector3(0,3000,0);
			Bu_Back_Menu.transform.localPosition = new Vector3(462,242,0);
			SucessObject.transform.localPosition = new Vector3(-3000,0,0);
			ExitGame_Ui.transform.localPosition = new Vector3(-3000,0,0);
			
			if(MainInfro.is_New_Player == 0 && help != null){
				help.HelpStep(0);
			}else if (MainInfro.isFailed && help != null) {
				help.HelpStep(0);
			}
			
			break;
		case 2:
			PanelWhat  = 2;		
			Midmenu.transform.localPosition = new Vector3(3000,0,0);
			MainMenu.transform.localPosition = new Vector3(3000,0,0);
			InfoPanel.transform.localPosition = new Vector3(3000,0,0);
			ShopObject.transform.localPosition = new Vector3(-240,0,0);
			Custom.transform.localPosition = new Vector3(0,3000,0);
			Bu_Back_Menu.transform.localPosition = new Vector3(462,242,0);
			SucessObject.transform.localPosition = new Vector3(-3000,0,0);
			ExitGame_Ui.transform.localPosition = new Vector3(-3000,0,0);
			
			if(MainInfro.is_New_Player == 0 && help != null){
				help.HelpStep(2);
			}else if (MainInfro.isFailed && help != null) {
				help.HelpStep(2);
			}
			break;
		case 3:
			PanelWhat = 3;
			Midmenu.transform.localPosition = new Vector3(3000,0,0);
			MainMenu.transform.localPosition = new Vector3(3000,0,0);
			InfoPanel.transform.localPosition = new Vector3(3000,0,0);
			ShopObject.transform.localPosition = new Vector3(3000,0,0);
			Custom.transform.localPosition = new Vector3(0,0,0);
			Bu_Back_Menu.transform.localPosition = new Vector3(462,242,0);
			SucessObject.transform.localPosition = new Vector3(-3000,0,0);
			ExitGame_Ui.transform.localPosition = new Vector3(-3000,0,0);
			
			if(MainInfro.is_New_Player == 0 && help != null){
				help.HelpStep(0);
			}else if (MainInfro.isFailed && help != null) {
				help.HelpStep(0);
			}
			break;
		case 4:
			PanelWhat = 4;
			Midmenu.transform.localPosition = new Vector3(130,0,0);
			MainMenu.transform.localPosition = new Vector3(3000,0,0);
			InfoPanel.transform.localPosition = new Vector3(3000,0,0);
			ShopObject.transform.localPosition = new Vector3(-3000,0,0);
			Custom.transform.localPosition = new Vector3(0,3000,0);
			Bu_Back_Menu.transform.localPosition = new Vector3(462,242,0);
			SucessObject.transform.localPosition = new Vector3(-200,0,0);
			ExitGame_Ui.transform.localPosition = new Vector3(-3000,0,0);
			
			if(MainInfro.is_New_Player == 0 && help != null){
				help.HelpStep(0);
			}else if (MainInfro.isFailed && help != null) {
				help.HelpStep(0);
			}
			break;

		// Case 5 leaves MainMenu where it is, so the exit prompt at the origin appears over the
		// main menu.
		case 5:
			PanelWhat = 5;
			Midmenu.transform.localPosition = new Vector3(3000,0,0);
			InfoPanel.transform.localPosition = new Vector3(3000,0,0);
			ShopObject.transform.localPosition = new Vector3(-3000,0,0);
			Custom.transform.localPosition = new Vector3(0,3000,0);
			Bu_Back_Menu.transform.localPosition = new Vector3(3000,270,0);
			SucessObject.transform.localPosition = new Vector3(3000,0,0);
			ExitGame_Ui.transform.localPosition = new Vector3(0,0,0);
			
			if(MainInfro.is_New_Player == 0 && help != null){
				help.HelpStep(0);
			}else if (MainInfro.isFailed && help != null) {
				help.HelpStep(0);
			}
			break;

		// Moves every panel away, leaving visible only the DayAddObject that IsAddSee activated.
		case 6:
			PanelWhat = 6;
			
			MainMenu.transform.localPosition = new Vector3(3000,0,0);
			Midmenu.transform.localPosition = new Vector3(3000,0,0);
			InfoPanel.transform.localPosition = new Vector3(3000,0,0);
			ShopObject.transform.localPosition = new Vector3(-3000,0,0);
			Custom.transform.localPosition = new Vector3(0,3000,0);
			Bu_Back_Menu.transform.localPosition = new Vector3(3000,270,0);
			SucessObject.transform.localPosition = new Vector3(3000,0,0);
			ExitGame_Ui.transform.localPosition = new Vector3(3000,0,0);
			
			if(MainInfro.is_New_Player == 0 && help != null){
				help.HelpStep(0);
			}else if (MainInfro.isFailed && help != null) {
				help.HelpStep(0);
			}
			break;
		}
	}

	/// <summary>
	/// Chooses the character sprite from MainInfro.whatPlayer; a name that matches none of the
	/// three keeps the previous sprite. It then asks the NewLvUpSc on InfoPanel to refresh player
	/// and skill info.
	/// </summary>
	public void FlashImage(){

		if(MainInfro.whatPlayer.Equals("warrior")){
			Play_Image.spriteName = "worria";
			Play_Image.MakePixelPerfect();
		}else if (MainInfro.whatPlayer.Equals("magic")) {
			Play_Image.spriteName = "magic";
			Play_Image.MakePixelPerfect();
		}else if (MainInfro.whatPlayer.Equals("acher")) {
			Play_Image.spriteName = "archer";
			Play_Image.MakePixelPerfect();
		}

		lvup.FlashPlayInfo();
		lvup.FlashSkill();
	}

	void initState(){

		FlashImage();

		//MainInfro.Rank 0代表D级、1代表C级、2代表B级、3代表A级、4代表S级。
		switch (MainInfro.Rank) {
				
		case 0:
			Rank_Image.spriteName = "d";
			break;
		case 1:
			Rank_Image.spriteName = "c";
			break;
		case 2:
			Rank_Image.spriteName = "b";
			break;
		case 3:
			Rank_Image.spriteName = "a";
			break;
		case 4:
			Rank_Image.spriteName = "s";
			break;
		default:
			Rank_Image.spriteName = "d";
			break;
		}
		// Shows Start_Number against a fixed total of 120.
		La_renwu.text = MainInfro.Start_Number+"/120";

		//开始生存模式的时间
		startTime = (MainInfro.Shengcun_SaveTime - (int)(System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond));
		
		// A saved time that is now or already past means survival is available at once.
		if (startTime <= 0) {
			MainInfro.is_ShengCun_Cry = true;
		}
		
		UnlockNum = PlayerPrefs.GetInt(MainValue.UNLOCKNUM,1);

		// timeAdd runs immediately and then every second until it cancels itself.
		InvokeRepeating("timeAdd",0,1);
		
		// READY! appears only when survival is unlocked; otherwise the countdown in timeAdd writes
		// the label.
		if (UnlockNum >= 40 || MainInfro.is_shengcun_Unock == 1) {
			if (MainInfro.is_ShengCun_Cry) {
				
				La_Shengcun_Time.text = "READY!";
			}
		}

	}

	/// <summary>
	/// Opens the character switch screen. It instantiates the playswich prefab under BigMap at the
	/// origin with unit scale, and swichUi then holds that instance. It then destroys this panel's
	/// GameObject, which ends this script as well.
	/// </summary>
	void pressSwich(GameObject obj){		
		
		swichUi = Instantiate(swichUi) as GameObject;
		
		swichUi.transform.parent = BigMap.transform;
		
		swichUi.transform.localPosition = new Vector3(0,0,0);
		
		swichUi.transform.localScale = new Vector3(1,1,1);
		
		Destroy(this.gameObject);

	}

	/// <summary>
	/// Shared handler for the four training buttons. Defense and HP items cost crystals through
	/// BuyCry; skill and dragon items cost gold. Each count stops at 99.
	/// </summary>
	void itemAdd(GameObject obj){

		// The && chain tests the cap before calling BuyCry, so with 99 items no crystals are
		// charged.
		if (obj == Bu_defen && MainInfro.defen_number < 99 && BuyCry(MainInfro.defen_pay)) {
			
			if(MainInfro.defen_number < 99){
				
				MainInfro.defen_number ++;
				
				PlayerPrefs.SetInt(MainValue.PREDEFEN,MainInfro.defen_number);
			}
		
			
		}else if(obj == Bu_skillban && MainInfro.GoldNumber >= MainInfro.skillban_pay){
			
			// With enough gold but the count already at 99, nothing is charged, and the GoldAdd
			// fallback below is not reached either.
			if (MainInfro.skillban_number < 99) {
				
				CreatLabelAnimo(-MainInfro.skillban_pay+"","金币",0.3f,1f,new Vector3(150,100,0));
				
				MainInfro.GoldNumber -= MainInfro.skillban_pay;
				MainInfro.skillban_number ++;
				
				PlayerPrefs.SetInt(MainValue.PRESKILLBAN,MainInfro.skillban_number);
			}
			
		}else if(obj == Bu_dargon && MainInfro.GoldNumber >= MainInfro.dargon_pay){
			
			if(MainInfro.dargon_number < 99){
				CreatLabelAnimo(-MainInfro.dargon_pay+"","金币",0.3f,1f,new Vector3(150,100,0));
				
				MainInfro.GoldNumber -= MainInfro.dargon_pay;
				MainInfro.dargon_number ++;
				
				PlayerPrefs.SetInt(MainValue.PREDARGON,MainInfro.dargon_number);
			}
			
		}else if(obj == Bu_hpadd && MainInfro.hpadd_number < 99 && BuyCry(MainInfro.hpadd_pay)){
			
			
			if (MainInfro.hpadd_number < 99) {
				
				MainInfro.hpadd_number ++;
				
				PlayerPrefs.SetInt(MainValue.PREHPADD,MainInfro.hpadd_number);
			}
			
		}else if(obj == Bu_defen || obj == Bu_hpadd){

			
		}else {
			GoldAdd(obj);
		}
		
		// Gold is saved after every press, whichever branch ran.
		PlayerPrefs.SetInt(MainValue.PREGOLD,MainInfro.GoldNumber);
		
		flashGold();
		flashItem();
	}
	
	
	/// <summary>
	/// Bound to the gold button and used as itemAdd's fallback. It exchanges MainInfro.CrySub
	/// crystals for MainInfro.GoldAdd gold, floats both amounts near their counters and saves both
	/// values. Without enough crystals it starts the PRODUCT_ID_2 purchase instead.
	/// </summary>
	void GoldAdd(GameObject obj){

		
		
		if(MainInfro.CryNumber >= MainInfro.CrySub)
		{
			CreatLabelAnimo("-"+MainInfro.CrySub+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			MainInfro.CryNumber -= MainInfro.CrySub;
			
			CreatLabelAnimo("+"+MainInfro.GoldAdd+"","金币",0.3f,1f,new Vector3(Bu_goldAdd.transform.position.x,Bu_goldAdd.transform.position.y-150,0));
			MainInfro.GoldNumber += MainInfro.GoldAdd;
			
			PlayerPrefs.SetInt(MainValue.PREGOLD,MainInfro.GoldNumber);
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			
			flashGold();
		}else {
			
			PayCry4(obj);
		}
	}
	/// <summary>
	/// A magic or archer character at level 0 or below must be bought first. BuyPlayer charges
	/// crystals right away, and the press then returns without opening InfoPanel.
	/// </summary>
	void PressPlayInfo(GameObject obj){

		if( MainInfro.whatPlayer.Equals("magic")&& MainInfro.LV_MAGIC <= 0){
			
			BuyPlayer(obj);
			return;
		}
		else if( MainInfro.whatPlayer.Equals("acher")&& MainInfro.LV_ACHER <= 0){
			
			BuyPlayer(obj);
			return;
		}

		
		PanelState(1);
		
		
	}
	
	/// <summary>
	/// Copies the four training item counts from MainInfro into their labels.
	/// </summary>
	public void flashItem(){
		
		Dargon_Number.text = string.Empty+MainInfro.dargon_number;
		Skillban_Number.text = string.Empty+MainInfro.skillban_number;
		Defen_Number.text =string.Empty+ MainInfro.defen_number;
		Hpadd_Number.text = string.Empty+MainInfro.hpadd_number;
	}

	public void flashGold(){

		GoldNumber.text = string.Empty+MainInfro.GoldNumber;
		
		CryNumber.text =string.Empty+ MainInfro.CryNumber;
	}
	
	//进入生存模式前的检查，如果紫水晶不够就充钱。
	void  EnterShengcun (GameObject obj){

		// If survival is already unlocked, it enters directly. Otherwise a one-time unlock costs
		// 20 crystals and is saved under SHENGCUNLOCK, so later visits skip the charge. With fewer
		// than 20 crystals it starts the PRODUCT_ID_1 purchase and stays on this panel.
		if (UnlockNum >= 40 || MainInfro.is_shengcun_Unock == 1) {
			
			MainInfro.GameModel = MainValue.MODE_SHENGCUN;

			LoadShengCunMode();
		}else if (MainInfro.CryNumber >= 20) {
			
			CreatLabelAnimo("-"+20+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			MainInfro.CryNumber -= 20;
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			MainInfro.is_shengcun_Unock = 1;
			PlayerPrefs.SetInt(MainValue.SHENGCUNLOCK,1);
			
			MainInfro.GameModel = MainValue.MODE_SHENGCUN;
			LoadShengCunMode();
		}else {
			
			SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(PRODUCT_ID_1);

		}
	}
	
	//进入游戏前的检查，检查购买主角情况。
	void StartGame (GameObject obj){

		if(MainInfro.whatPlayer.Equals("magic") && MainInfro.LV_MAGIC <= 0){
			
			BuyPlayer(obj);
			return;
		}
		else if(MainInfro.whatPlayer.Equals("acher") && MainInfro.LV_ACHER <= 0){
			
			BuyPlayer(obj);
			return;
		}

		
		LoadCustomMode();
		
	}
	
	//开启生存模式，进入场景后会初始化生存模式的必要数据，并将控制器传递到下一个场景。
	void  LoadShengCunMode()
	{
			// Needs at least one heart or the infinite-heart flag; no heart is deducted here.
			// Without either, it opens the heart popup through pressHeartAdd.
			if(MainInfro.Heart_Number >= 1 || MainInfro.is_Heart_infinite == 1)
			{
				MainInfro.Custom = 1;
				MainInfro.Sence = 1;
				Preload = Instantiate(Preload) as GameObject;
				Preload.transform.parent = BigMap.transform;
				Preload.transform.localPosition = new Vector3(0,0,0);
				Preload.transform.localScale = new Vector3(1,1,1);

				if (helpObj != null) {
					
					Destroy(helpObj);
				}

				// Destroying this GameObject also stops the repeating timeAdd and this script's
				// handlers.
				Destroy(this.gameObject);
			}else {
				
				pressHeartAdd(null);
			}
		
	}
	
	//进入自定义游戏翻页模式
	void LoadCustomMode()
	{
		PanelState(3);
	}
	
	//退出翻页模式
	void CancelCustom(GameObject obj)
	{
		// Bound to Bu_playswich; it moves to state 2, which shows ShopObject.
		PanelState(2);
	}
	
	//进入翻页模式(普通副本任务模式)
	void EnterCustom(GameObject obj)
	{
		// Sets the task game mode before showing state 2.
		MainInfro.GameModel = MainValue.MODE_RENWU;
		PanelState(2);
	}
	
	/// <summary>
	/// Looks up every UI object by its exact scene name, loads prefabs from Resources, then wires
	/// NGUI click listeners. GameObject.Find returns null for a missing or inactive object, and the
	/// chained GetComponent calls would then throw, so the scene names and this list must match.
	/// Several buttons share a handler: itemAdd serves the four training buttons, BackState both
	/// back buttons, and PayCry4 both Bu_Crly and Bu_cry_4.
	/// </summary>
	void InitObject()
	{
		
		GoldNumber = GameObject.Find("Gold_Number").GetComponent<UILabel>();
		
		CryNumber = GameObject.Find("Cry_Number").GetComponent<UILabel>();
		
		La_renwu = GameObject.Find("La_renwu").GetComponent<UILabel>();
		
		La_Shengcun_Time = GameObject.Find("La_Shengcun_Time").GetComponent<UILabel>();

		ExitGame_Ui = GameObject.Find("ExitGame_Ui");

		Bu_lvup_Info = GameObject.Find("Bu_lvup_info");
		
		Bu_playswich = GameObject.Find("Bu_playswich");
		
		Bu_goldAdd = GameObject.Find("Bu_Gold");
		
		Bu_cryAdd = GameObject.Find("Bu_Crly");
		
		Bu_shengcun = GameObject.Find("Bu_Shengcun");
		
		Bu_renwu = GameObject.Find("Bu_renwu");
		
		Bu_defen  = GameObject.Find("Bu_Defen");
		
		Bu_skillban = GameObject.Find("Bu_SkillBan");
		
		Bu_dargon = GameObject.Find("Bu_Dragon");
		
		Bu_hpadd = GameObject.Find("Bu_hpadd");
		
		Bu_Back_Menu = GameObject.Find("Bu_Back_Menu");
		
		Bu_heartAdd = GameObject.Find("Bu_Heart");
		
		Bu_GameBegin  = GameObject.Find("Bu_Game_Begin");
		
		Custom = GameObject.Find("Custommenu");
		
		Bu_cry_1  = GameObject.Find("Bu_cry_1");
		
		Bu_cry_2  = GameObject.Find("Bu_cry_2");
		
		Bu_cry_4  = GameObject.Find("Bu_cry_4");
		
		Bu_cry_6  = GameObject.Find("Bu_cry_6");
		
		Bu_cry_1000  = GameObject.Find("Bu_cry_1000");
		
		Bu_video  = GameObject.Find("Bu_video");
		
		Bu_ExitGame = GameObject.Find("Bu_EeitGame");
		
		Bu_BackGame = GameObject.Find("Bu_BackGame");
		
		Bu_play_image = GameObject.Find("Bu_player");
		
		Play_Image = Bu_play_image.GetComponentInChildren<UISprite>();
		
		Rank_Image = GameObject.Find("Sp_Rank").GetComponent<UISprite>();
		
		Defen_Number = GameObject.Find("Defen_Number").GetComponent<UILabel>();
		
		Dargon_Number = GameObject.Find("Dargon_Number").GetComponent<UILabel>();
		
		Skillban_Number = GameObject.Find("Skillban_Number").GetComponent<UILabel>();
		
		Hpadd_Number = GameObject.Find("Hpadd_Number").GetComponent<UILabel>();
		
		// These hold prefabs rather than scene objects; pressSwich and LoadShengCunMode replace
		// swichUi and Preload with instances, while CreatLabelAnimo keeps instantiating
		// LableAnimo.
		swichUi = Resources.Load("UI/playswich") as GameObject;
		
		Preload = Resources.Load("UI/Preload") as GameObject;
		
		LableAnimo = Resources.Load("UI/AnimoLabel") as GameObject;
		
		BigMap =GameObject.Find("BigMap");
		
		MainMenu = GameObject.Find("mainMenu");
		
		ShopObject = GameObject.Find("ShopObject");
		
		Midmenu = GameObject.Find("Midmenu");
		
		InfoPanel = GameObject.Find("InfoPanel");
		
		SucessObject = GameObject.Find("SucessObject");

		Sucess_back = GameObject.Find("Sucess_Button_back");
		
		Sucess_lvup = GameObject.Find("Sucess_Button");
		
		Anchor = GameObject.Find ("Anchor");

		// FlashImage uses lvup and PanelState uses help, so both must be found here before Start's
		// later calls.
		lvup = InfoPanel.GetComponent<NewLvUpSc>();

		helpObj = GameObject.Find("Help");

		help = helpObj.GetComponent<HelpMainSc>();

		
		//主面板按键
		UIEventListener.Get(Bu_playswich).onClick = CancelCustom;
		UIEventListener.Get(Bu_GameBegin).onClick = StartGame;
		UIEventListener.Get(Bu_play_image).onClick = pressSwich;
		UIEventListener.Get(Bu_renwu).onClick = EnterCustom;
		UIEventListener.Get(Bu_heartAdd).onClick = pressHeartAdd;
		
		//升级按键
		UIEventListener.Get(Bu_lvup_Info).onClick = PressPlayInfo;
		UIEventListener.Get(Bu_goldAdd).onClick = GoldAdd;
		UIEventListener.Get(Bu_cryAdd).onClick = PayCry4;
		UIEventListener.Get(Bu_shengcun).onClick = EnterShengcun;
		
		//锻炼按键
		UIEventListener.Get(Bu_defen).onClick = itemAdd;
		UIEventListener.Get(Bu_skillban).onClick = itemAdd;
		UIEventListener.Get(Bu_dargon).onClick = itemAdd;
		UIEventListener.Get(Bu_hpadd).onClick = itemAdd;

		//返回按钮
		UIEventListener.Get(Bu_Back_Menu).onClick = BackState;

		UIEventListener.Get(Sucess_back).onClick = BackState;
		UIEventListener.Get(Sucess_lvup).onClick = Press_Sucess_Lvup;
		
		//置物点
		UIEventListener.Get(Bu_cry_2).onClick = PayCry2;
		UIEventListener.Get(Bu_cry_1).onClick = BuyHeart1;
		UIEventListener.Get(Bu_cry_4).onClick = PayCry4;
		UIEventListener.Get(Bu_cry_6).onClick = BuyHeart2;
		UIEventListener.Get(Bu_video).onClick = ClickVideo;
		UIEventListener.Get(Bu_cry_1000).onClick = GoldToCry;
		
		//退出请求界面
		UIEventListener.Get(Bu_ExitGame).onClick = Press_Exit_Game;
		UIEventListener.Get(Bu_BackGame).onClick = Press_Back_Game;
	}

	void Press_Exit_Game(GameObject obj){

		// Application.Quit has no effect inside the Editor.
		Application.Quit();

	}

	void Press_Back_Game(GameObject obj){

		PanelState(0);
	}

	void Press_Sucess_Lvup(GameObject Obj){

		PanelState(1);
	}

	void Update(){

		// Escape is also what the Android back key reports in Unity; it routes through BackState
		// with no button object.
		if(Input.GetKeyDown(KeyCode.Escape)){
		
			BackState(null);
		}

	}
	/// <summary>
	/// Fixed rate: 1000 gold buys 5 crystals. With less than 1000 gold only a log line is written.
	/// </summary>
	void GoldToCry(GameObject obj){
		
		if(MainInfro.GoldNumber >= 1000){

			MainInfro.GoldNumber -= 1000;
			MainInfro.CryNumber += 5;

			CreatLabelAnimo("+"+5+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			CreatLabelAnimo("-"+1000+"","金币",0.3f,1f,new Vector3(Bu_goldAdd.transform.position.x,Bu_goldAdd.transform.position.y-150,0));
			
			flashGold();
			PlayerPrefs.SetInt(MainValue.PREGOLD,MainInfro.GoldNumber);
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);

		}else {
		
			Debug.Log("not enough gold");
		}



	}
	/// <summary>
	/// Does nothing if no ad is ready. Only a fully watched ad pays; skipped or failed results
	/// return early. The reward is MainInfro.GoldFree gold, written straight to the label and
	/// saved.
	/// </summary>
	void ClickVideo(GameObject obj){
	
		if (Advertisement.IsReady ()) {

			ShowOptions options = new ShowOptions();
			options.resultCallback = result => {

						if (result != ShowResult.Finished) {
							return;
						}

						CreatLabelAnimo("+"+MainInfro.GoldFree+"","金币",0.3f,1f,new Vector3(Bu_goldAdd.transform.position.x,Bu_goldAdd.transform.position.y-150,0));
						
						MainInfro.GoldNumber += MainInfro.GoldFree;
						
						GoldNumber.text = string.Empty+MainInfro.GoldNumber;
						
						PlayerPrefs.SetInt(MainValue.PREGOLD,MainInfro.GoldNumber);
			};
			Advertisement.Show(options);
		}

	}



	/// <summary>
	/// 10 crystals buy one heart, and both counts are saved.
	/// </summary>
	void BuyHeart1(GameObject Obj){
		
		
		if (MainInfro.CryNumber >= 10) {
			
			MainInfro.CryNumber -= 10;
			
			CreatLabelAnimo("-"+10+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			
			MainInfro.Heart_Number ++;
			
			PlayerPrefs.SetInt(MainValue.PREHEART,MainInfro.Heart_Number);
			
			flashGold();
			
		}else {
			
			Debug.Log("not enough crystal");
		}
		
	}
	
	/// <summary>
	/// 60 crystals set the infinite-heart flag and save it. With the flag set, LoadShengCunMode
	/// starts without hearts and pressHeartAdd does nothing.
	/// </summary>
	void BuyHeart2(GameObject Obj){
		
		if (MainInfro.CryNumber >= 60) {
			
			MainInfro.CryNumber -= 60;
			
			CreatLabelAnimo("-"+60+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			
			MainInfro.is_Heart_infinite = 1;
			
			PlayerPrefs.SetInt(MainValue.HEARTINFINITE,1);
			
			flashGold();
			
		}else {
			
			Debug.Log("not enough crystal");
		}
	}
	
	/// <summary>
	/// Deducts Num crystals, saves and returns true when enough are held. Otherwise it starts the
	/// PRODUCT_ID_2 purchase and returns false, so callers grant their item only on true. It does
	/// not refresh the counters; itemAdd calls flashGold afterwards.
	/// </summary>
	public bool BuyCry(int Num){
		
		if (MainInfro.CryNumber >= Num) {
			
			CreatLabelAnimo("-"+Num+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			MainInfro.CryNumber -= Num;
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			
			return true;
			
		}else {
			
			PayCry4(null);
			return false;
		}
		
	}

	/// <summary>
	/// Spawns the heart purchase popup prefab under BigMap and hands it this panel's GameObject;
	/// with infinite hearts it does nothing.
	/// </summary>
	void pressHeartAdd(GameObject obj){
		
		if (MainInfro.is_Heart_infinite == 0) {
			
			GameObject heartadd = Resources.Load("UI/heartadd") as GameObject;
			
			heartadd = Instantiate(heartadd) as GameObject;
			
			heartadd.transform.parent = BigMap.transform;
			
			heartadd.GetComponent<HeartAddSc>().setPanel(this.gameObject);
		}

	}

	/// <summary>
	/// Lowers startTime by one and formats it as hours, then zero-padded minutes and seconds, with
	/// hours left unpadded. For example, 3726 remaining gives endTime 3725, so hour 1, minute 2 and
	/// second 5 show as 1:02:05. Once the value would drop below zero, it stops and marks survival
	/// ready only if survival is unlocked.
	/// </summary>
	void timeAdd(){
		
		// Once is_ShengCun_Cry is true, the ticks keep firing but do nothing.
		if (!MainInfro.is_ShengCun_Cry) {
			
			endTime = startTime - 1;
			
			if (endTime >=0) {
				
				hour = endTime/3600;
				
				minute = (endTime-hour*3600)/60;
				
				second = endTime - hour*3600 - minute*60;
				string secondString ;
				if (second<10) {
					secondString = ":0";
				}else {
					secondString = ":";
				}
				
				string minuteString;
				
				if (minute<10) {
					minuteString = ":0";
				}else {
					minuteString = ":";
				}
				
				stringEndTime = hour+minuteString+minute+secondString+second;
				
				La_Shengcun_Time.text = stringEndTime;
				
				startTime = endTime;
				
				
			}else {
				
				if (MainInfro.is_shengcun_Unock == 1 || UnlockNum >= 40) {

					MainInfro.is_ShengCun_Cry = true;
					La_Shengcun_Time.text = "READY!";
				}
				
				// CancelInvoke with no argument stops every Invoke on this script, not only
				// timeAdd.
				CancelInvoke();
				
			}
			
		}
		
		
	}

	/// <summary>
	/// Starts the PRODUCT_ID_1 store purchase; crystals are added only later, in
	/// OnPurchaseFlowFinishedAction.
	/// </summary>
	void PayCry2(GameObject obj){

		SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(PRODUCT_ID_1);

	}
	
	//超值礼包2
	void PayCry4(GameObject obj){

		SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(PRODUCT_ID_2);
	}
	
	
	
	/// <summary>
	/// Unlocks the magic character for 100 crystals: sets LV_MAGIC to 1, saves it under the key
	/// "magic" and hides Bu_Buyplay. PayAcher does the same for 80 crystals under "acher".
	/// </summary>
	public void PayMagic(){
		
		if (MainInfro.CryNumber >= 100) {
			
			MainInfro.CryNumber -= 100;
			
			
			
			CreatLabelAnimo("-"+100+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			flashGold();
			
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			
			MainInfro.LV_MAGIC = 1;
			
			PlayerPrefs.SetInt("magic",MainInfro.LV_MAGIC);
			
			Bu_Buyplay.SetActive(false);
			
		}else {
			
			Debug.Log("not enough crystal");
		}
	}
	
	public void PayAcher(){
		
		
		if (MainInfro.CryNumber >= 80) {
			
			MainInfro.CryNumber -= 80;
			
			
			
			CreatLabelAnimo("-"+80+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			flashGold();
			
			PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			
			MainInfro.LV_ACHER = 1;
			
			PlayerPrefs.SetInt("acher",MainInfro.LV_ACHER);
			
			Bu_Buyplay.SetActive(false);
			
		}else {
			
			Debug.Log("not enough crystal");
		}
		
		
	}
	
	/// <summary>
	/// Picks the purchase from the selected character; a name matching neither branch, such as
	/// warrior, does nothing.
	/// </summary>
	public void BuyPlayer(GameObject obj){
		
		if (MainInfro.whatPlayer.Equals("acher")) {
			
			PayAcher();
		}else if (MainInfro.whatPlayer.Equals("magic")) {
			PayMagic();
		}
		
	}
	
	
	/// <summary>
	/// Spawns a floating label from the AnimoLabel prefab under BigMap and passes all five
	/// arguments to NewLabelAnimo.Init. Callers pass a world position, usually 150 units below the
	/// gold or crystal button.
	/// </summary>
	void CreatLabelAnimo(string text,string name,float scal,float Speed,Vector3 postion){
		
		GameObject LabelAnimo = Instantiate(LableAnimo) as GameObject;
		
		LabelAnimo.transform.parent = BigMap.transform;
		
		LabelAnimo.GetComponent<NewLabelAnimo>().Init(text, name, scal, Speed, postion);
		
	}

	/// <summary>
	/// Maps a code string to a display update. 001 and 002 float +20 and +50 crystal labels, 003
	/// and first only refresh the counters, and 005 unlocks survival mode and saves it. None of
	/// these branches changes CryNumber.
	/// </summary>
	void ReceivePay(string money)
	{
		if (money.Equals("001")) {
			
			CreatLabelAnimo("+"+20+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			flashGold();
		}else if (money.Equals("002")) 
		{
			CreatLabelAnimo("+"+50+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
			
			flashGold();
		}else if (money.Equals("003")) 
		{
			flashGold();
		}else if (money.Equals("005"))
		{
			MainInfro.is_shengcun_Unock = 1;
			PlayerPrefs.SetInt(MainValue.SHENGCUNLOCK,1);
		}
		
		if (money.Equals("first")) 
		{
			flashGold();
		}
	}
	
	/// <summary>
	/// Unsubscribes itself first, so it handles one result per subscription made in Awake. On
	/// success, PRODUCT_ID_1 adds 20 crystals and PRODUCT_ID_2 adds 50, each saved and animated;
	/// any other ID only refreshes the labels. A failure is only logged.
	/// </summary>
	void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
		if(result.isSuccess) {
			
			Debug.Log("Product " + result.product.id + " purchase Success");

			if (result.product.id.Equals(PRODUCT_ID_1)) {
				
					CreatLabelAnimo("+"+20+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
					
					MainInfro.CryNumber += 20;
					
					PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);

			}else if (result.product.id.Equals(PRODUCT_ID_2)) {
				
					CreatLabelAnimo("+"+50+"","cry_new",0.3f,1f,new Vector3(Bu_cryAdd.transform.position.x,Bu_cryAdd.transform.position.y-150,0));
					
					MainInfro.CryNumber += 50;
					
					PlayerPrefs.SetInt(MainValue.PRECRY,MainInfro.CryNumber);
			}
			
			flashGold();
			
		} else {
			
			Debug.Log("Product " + result.product.id + " purchase Failed");
		}
	}
	
	/// <summary>
	/// Unsubscribes itself, then logs whether the billing connection succeeded.
	/// </summary>
	void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
		
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
		
		if(result.isSuccess) {
			
			Debug.Log("Connected");
		} else {
			
			Debug.Log("Failed to connect");
		}
	}
	
	/// <summary>
	/// Subscribed in Awake; logs the outcome of the Init call made in Start.
	/// </summary>
	void OnConnectFinished(UM_BillingConnectionResult result) {
		if(result.isSuccess) {
			Debug.Log("Billing init Success");
		} else {
			Debug.Log("Billing init Failed");
		}
	}
	
}
