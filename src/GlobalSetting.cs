using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Process-wide singleton MonoBehaviour that owns the startup state machine (INIT, LOGO, TITLE,
/// WAIT), the save file, flags and settings; every other script reaches it through the static core
/// field.
/// </summary>
public class GlobalSetting : Link_Base {

	/// <summary>
	/// True if is debug print.
	/// </summary>
	public bool isDebugPrint = false;
	/// <summary>
	/// True if is show ad test open close
	/// </summary>
	public bool isShowAd = true;
	/// <summary>
	/// The bEditer for flag
	/// </summary>
	public bool bEditer = false;
	/// <summary>
	/// The bEditer for flag
	/// </summary>
	public bool bTestGame = false;

	public bool isTestLoadingAD = false;
	/// <summary>
	/// The debug for Tast game over string
	/// </summary>
	public int iTestGameOverMoreThenRoomID = 10001;
	/// <summary>
	/// The debug for Tast game over string
	/// </summary>
	public string testGame = "Game021";
	/// <summary>
	/// The editer iRePlay flag
	/// 重新回到首頁，不要跑進 (iRePlay==0) {local data == false init newgame}
	/// </summary>
	public int iRePlay = 0;
	/// <summary>
	/// True  是否Show  show applicaion quit can ad pop up
	/// </summary>
	public bool isShowApplicationWaitPopUp = false;

	/// <summary>
	/// 是否讀檔中
	/// </summary>
	public bool isLoading = false;


	#region  非開發者不能任意更改此5個參數  start 

	// For  unity Analytics EventID
	private string AnalyticsWeaponID = "Weapon_1234";
	//起始 是否載入廣告--否則隨著遊戲次數刷新
	public bool isFirstLoadinfAD = true;
	/// <summary>
	/// When true, the loading screen skips its ad; PrepareAD sets this on the first load and clears
	/// it on later loads.
	/// </summary>
	public bool isCloseADLoading = false;
	/// <summary>
	/// Minimum number of fixed-time seconds between ad checks, compared against ADSaveTime in
	/// CompADTime.
	/// </summary>
	public float ADfCD = 10;
	public string ADGameID=string.Empty;
	#endregion

	/// <summary>
	/// Time.fixedTime when SetADTime last ran; Awake sets it, so the first cooldown counts from
	/// startup.
	/// </summary>
	private float ADSaveTime = 0f;

	public void SetADTime() { ADSaveTime = Time.fixedTime; }
	/// <summary>
	/// 上次畫面結束時間() 與現在時間 >10 
	/// </summary>
	/// <returns></returns>
	public bool CompADTime() {
		// Elapsed fixed time since the last SetADTime. With ADfCD = 10, a save at 3.0 s lets this
		// return true from 13.0 s on.
		float a = Time.fixedTime - ADSaveTime;
		if (a >= ADfCD) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// 準備廣告 第一次載入不顯示廣告
	/// </summary>
	public void PrepareAD() {
		// The first load after StartGame never shows an ad, because StartGame sets
		// isFirstLoadinfAD back to true; later loads show one.
		if (isFirstLoadinfAD) {
			isShowAd = false;
			isFirstLoadinfAD = false;
			isCloseADLoading = true;
		} else {
			isShowAd = true;
			isCloseADLoading = false;
		}
		// The test switch runs after the branch above, so it forces the ad on even for the first
		// load.
		if (core.isTestLoadingAD) {
			core.isShowAd = true;
			LoadingAD.iLoadingADAndShowAD = Config.AD_NEED_RUN_AFTER_SKIP_TIMES;
		}
	}


	#region  Define

	/// <summary>
	/// A enumerate of the OBJG.
	/// </summary>
	public enum OBJG
	{
		/// <summary>
		/// These values index GameOBJ, so the order must stay as it is: slot 0 holds the Root
		/// object and slot 1 holds the current screen prefab.
		/// </summary>
		Root = 0,
		Interface,					//  Prefab/GameCtrl 下的 UIEvent , UI 的 控制contriller
		MAX
	};

	/// <summary>
	/// The STATE_START.
	/// </summary>
	private enum STATE_START
	{
		/// <summary>
		/// The numeric values are saved into GState.m_State and compared as ints in Update_Game and
		/// checkKeyPressEscToQuit.
		/// </summary>
		INIT = 0,
		EDITER,
		GOLOGO,
		GOTITLE,
		WAIT,
		MAX
	};

	/// <summary>
	/// enum 文字速度  
	/// </summary>
	public enum TEXT_SPEED
	{
		/// <summary>
		/// The order must match GlobalData.TextDspSpeed values 0, 1 and 2, which GetTextSpeedCDN
		/// maps to the Config delays.
		/// </summary>
		SLOW = 0,
		NORMAL,
		FAST
	};

	/// <summary>
	/// The game state.
	/// </summary>
	protected	GameState GState = new GameState();
	#endregion

	/// <summary>
	/// Set to false by any save, and to true by Init only when no save file exists.
	/// </summary>
	public bool isNewGame = true;
	public bool isShowTitleAllBtn = true;

	public class Config {
		public const int AD_NEED_RUN_AFTER_SKIP_TIMES = 3;

		public const int AD_NEED_SHOW_WAIT_SECONDS = 2;

		public const bool isShowClickPoint = false;
		/// <summary>
		/// 預設App版本
		/// </summary>
		public const string AhAppVersion="1.0";
		/// <summary>
		/// True Debug windows.
		/// </summary>
		public const bool DebugWindow = false;

		/// <summary>
		/// The audio max volume.
		/// </summary>
		public const float AudioMaxVolume = 0.5f;

		/// <summary>
		/// The LIGH t_ MAS k_ ALPHA.
		/// </summary>
		public const float LIGHT_MASK_ALPHA = 0.7f;

		/// <summary>
		/// The CHA r_ SEL f_ DS p_ TEX t_ COLO.
		/// </summary>
		public const string CHAR_SELF_DSP_TEXT_COLOR = "#E5D48F";

		/// <summary>
		/// Text Speed
		/// </summary>
		public const int TEXT_SPEED_FAST = 0;
		/// <summary>
		/// Per-character delay values; a larger number means slower text, so FAST = 0 shows the
		/// text at once.
		/// </summary>
		public const int TEXT_SPEED_NORMAL = 6;
		public const int TEXT_SPEED_SLOW = 10;

		/// <summary>
		/// The NOTEBO o_ HEA d_ FON t_ SIZE.
		/// </summary>
		public const int NOTEBOOK_HEAD_FONT_SIZE = 28;
		/// <summary>
		/// NOTEBOO k_ HEA d_ FON t_ COLOR.
		/// </summary>
		public const string NOTEBOOK_HEAD_FONT_COLOR = "black";
		public const string NOTEBOOK_HEAD_NUM_FONT_COLOR = "red";

		/// <summary>
		/// The NOTEBO o_ CONTEN t_ FON t_ SIZE.
		/// </summary>
		public const int NOTEBOOK_CONTENT_FONT_SIZE = 24;
		/// <summary>
		/// NOTEBOO k_ CONTEN t_ FON t_ COLOR.
		/// </summary>
		public const string  NOTEBOOK_CONTENT_FONT_COLOR = "black";

		/// <summary>
		/// The NOTEBO o_ FOOTE r_ FON t_ SIZE.
		/// </summary>
		public const int NOTEBOOK_FOOTER_FONT_SIZE = 24;
		/// <summary>
		/// NOTEBOO k_ FOOTE r_ FON t_ COLOR.
		/// </summary>
		public const string  NOTEBOOK_FOOTER_FONT_COLOR = "#800000";

		/// <summary>
		/// 是否為開發中  True
		/// </summary>
		public const bool GameDebug = false;

		/// <summary>
		///  顯示讀取時間 最短 1.5 s
		/// </summary>
		public const float Min_LoadingSec = 1.5f;

		/// <summary>
		/// 顯示Logo 時間  2.5秒
		/// </summary>
		public const float LogoSec = 2.5f;

		/// <summary>
		/// 顯示Title Logo 時間 1.5秒
		/// </summary>
		public const float TitleSec = 1.5f;

		/// <summary>
		/// False 存檔 不動作  
		/// 
		/// </summary>
		public const bool SaveActive = true;

		/// <summary>
		/// 填空為零格 
		/// </summary>
		public const float BlankItem = 0.0f;

		/// <summary>
		/// The game fade in.
		/// </summary>
		public const float GameFadeIn = 3.0f;

		/// <summary>
		/// The b g2 fade in.
		/// </summary>
		public const float BG2FadeIn = 2.0f;
	}

	/// <summary>
	/// The G data.
	/// </summary>
	public GlobalData GD = new GlobalData();

	/// <summary>
	/// The CD.
	/// </summary>
	public CommonData CD = new CommonData();

	/// <summary>
	/// The core.
	/// </summary>
	public static GlobalSetting core = null;

	/// <summary>
	/// The channel.
	/// </summary>
	public const   bool isTrial = true;

	/// <summary>
	/// A room ID that trial play may not enter; see checkTrialCanPlay.
	/// </summary>
	public const int iTrialRoomID = 5;


	#region   CEO來源連結 分發者可更改此參數

	/// <summary>
	/// Opened by AppQuit.BtnFBClick through Application.OpenURL.
	/// </summary>
	public const string ReleaseURL = "fb://page/100000000000000";
	#endregion


	/// <summary>
	///  訊息輸入欄  
	/// </summary>
	public TalkListHistory TalkHistory
	{
		get
		{
			return m_TalkListHistory;
		}
	}
	/// <summary>
	/// The m_ talk list history.
	/// </summary>
	private TalkListHistory m_TalkListHistory = new TalkListHistory();

	/// <summary>
	/// Clear the talk history 
	/// </summary>
	public void clearTalkHistory()
	{
		m_TalkListHistory.clear();
	}

	/// <summary>
	/// 加入 對話 到 訊息欄
	/// </summary>
	/// <param name="charid">Char identifier.</param>
	/// <param name="charName">Char name.</param>
	/// <param name="charTalk">Char talk.</param>
	public void addTalk(string charid, string charName, string charTalk)
	{
		//New TalkItem class
		m_TalkListHistory.addTalkItem(charid, charName, charTalk);
	}

	/// <summary>
	/// The data path.
	/// </summary>
	private	string sDataPath;

	/// <summary>
	/// The game object.
	/// </summary>
	protected GameObject[] GameOBJ;

	/// <summary>
	/// The root.
	/// </summary>
	public Transform Root;

	/// <summary>
	/// The audio system.
	/// </summary>
	public Audio aAudio;

	/// <summary>
	/// The time flag.
	/// </summary>
	private float fTimeFlag;

	/// <summary>
	/// The i select.
	/// </summary>
	private int iSelect;
	public int GetSelect(){ return iSelect; }


	/// <summary>
	/// Print the specified str.
	/// </summary>
	/// <param name="str">String.</param>
	public void Print(string str)
	{
		// Static guard, so Print can be called before Awake assigns core, or after it is cleared,
		// without throwing.
		if (core != null && core.isDebugPrint == true)
						Debug.Log(str);
	}


	/// <summary>
	/// Gets the controller.
	/// </summary>
	/// <returns>The controller.</returns>
	public Link_Base GetController()
	{
		// Throws if slot 1 is empty or the object has no Link_Base component; it is only valid
		// once GameCtrl has been instantiated.
		return GameOBJ [ 	(int)OBJG.Interface ].GetComponent<Link_Base>();
	}




		/// <summary>
		/// Gets the save data path.
		/// </summary>
		/// <returns>The save data path.</returns>
		public string GetSaveDataPath()
		{
			return sDataPath;
		}

		#region XML存取

	/// <summary>
	/// Saves the user data.
	/// </summary>
		public void SaveUserData()
		{
			SaveUserData("GlobalData");
		}

	/// <summary>
	/// Loads the user data.
	/// </summary>
		public	void LoadUserData()
		{
			LoadUserData("GlobalData");
		}

	/// <summary>
	/// Saves the user data.
	/// </summary>
	/// <param name="filename">Filename.</param>
	public void SaveUserData(string filename)
	{
		isNewGame = false;
		switch(filename)
		{
		case "GlobalData":
  		// Only the "GlobalData" name writes anything; any other filename does nothing except clear
  		// isNewGame.
  		GT.Serialize<GlobalData>(sDataPath+"/"+filename+".xml", GD );
		break;
		}	
	}

	/// <summary>
	/// Loads the user data.
	/// </summary>
	/// <param name="filename">Filename.</param>
	public void LoadUserData(string filename)
	{
		switch(filename)
		{
		case "GlobalData":
		// Replaces the GD instance entirely, so any reference to the old GD kept elsewhere no
		// longer reflects what was loaded.
		GD = GT.Deserialize<GlobalData>(sDataPath+"/GlobalData.xml");
		break;
		}
	}

#endregion 





		/// <summary>
		/// Analytics the event log....Unity Analytics 
		/// New Varaible need Up nputy version
		/// </summary>
		/// <param name="sEvent">Event name.</param>
		/// <param name="smsg">Message.</param>
		public void AnalyticsEventLog(string sEvent, string smsg ) {
			// These locals are computed but never sent anywhere, so this call currently has no
			// effect.
			float t = Time.time;
			string sP = Application.platform.ToString();
			string sID = core.GetInstanceID().ToString();
		}


	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	void OnApplicationQuit(){
		AnalyticsEventLog("OnApplicationQuit",string.Empty);
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Built before core is assigned, so the log shows "null" on the very first Awake.
		string stmp = "====GlobalSetting=====Awake========== core [    " +
					(core == null ? "null" : core.GetInstanceID ().ToString ()) +
					" ]=======gameObject[" + gameObject.GetInstanceID()+"]===========================================================";
	
		//如果第一次 core為null 的話  就 assign 自己是core
		if (core == null) 
		{
			// The first instance becomes core; any later duplicate destroys its own GameObject
			// below, while the rest of Awake keeps working on core.
			core = this;
		}

		AnalyticsEventLog("Application Start",string.Empty);

		if (core != this) 
		{
			GameObject.Destroy (gameObject);
		}

		Print(stmp);

		// When iRePlay > 0, returning to the title rebuilds Root and skips LOGO. Start then runs
		// on the new object and sets m_State again, to INIT or EDITER.
		if(core.iRePlay > 0 )
		{
			// GameOBJ is only allocated in Start, so this branch needs an earlier core that has
			// already run Start.
			GameObject.Destroy(core.GameOBJ[(int)OBJG.Root]);
			core.GameOBJ[(int)OBJG.Root] = new GameObject();
			core.GameOBJ[(int)OBJG.Root].name = "Root";
			core.Root = core.GameOBJ[(int)OBJG.Root].transform;


			if(bEditer == true ){
				core.GState.m_State = (int)STATE_START.EDITER;
			}
			else{
				core.GState.SetState((int)STATE_START.GOTITLE, 0);
			}
		}else{
			core.GState.m_State = (int)STATE_START.INIT;
		}


		// Starts the ad cooldown from scene load.
		SetADTime();
	}


	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		Print("====GlobalSetting=====Start========== core [    " + core + " ]==================================================================");
		//不允許休眠
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//轉場用
		GameOBJ = new GameObject[(int)OBJG.MAX];

		// One content slot per STATE_START value; GoLOGO and GoTitle index Content by m_State, so
		// MAX must stay last.
		GState.InitState( (int)STATE_START.MAX );

		if(bEditer == true ){
			GState.m_State =  (int)STATE_START.EDITER;
		}
		else{
			GState.m_State =  (int)STATE_START.INIT;
		}
	}
	    
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate()
	{
		// The state machine runs at the fixed timestep, not once per rendered frame.
		Update_Game();
	}
	/// <summary>
	/// key press esc to quit
	/// </summary>
	private void checkKeyPressEscToQuit() {
		// Escape is ignored during init, logo and title, and only opens the quit popup in WAIT,
		// that is, during play.
		switch (GState.m_State) {
			case	(int)STATE_START.INIT:
			case	(int)STATE_START.EDITER:
			case	(int)STATE_START.GOLOGO:
			case	(int)STATE_START.GOTITLE:
				return;
			case	(int)STATE_START.WAIT:
				break;
		}

		if (Input.GetKeyDown(KeyCode.Escape) && !isShowApplicationWaitPopUp)
		{ 
			isShowApplicationWaitPopUp = true;
			// The popup clears isShowApplicationWaitPopUp itself through AppQuit.ReturnGame or
			// GotoMainTitle; until then Update_Game does nothing.
			GT.Instantiate("Prefab/AppQuit", "AppQuit");
		}
	}

	/// <summary>
	/// Update_s the game.
	/// </summary>
	private void Update_Game(){
		
		checkKeyPressEscToQuit();

		if (isShowApplicationWaitPopUp)
		{
			return;
		}

		switch(GState.m_State)
		{
			case (int)STATE_START.INIT:     //  STATE_START.INIT
				Init();
			break;

			case (int)STATE_START.GOLOGO:                    //  STATE_START.GOLOGO
				GoLOGO();
			break;

			case (int)STATE_START.GOTITLE:                  //  STATE_START.GOTITLE
				GoTitle();
			break;
		
			case (int)STATE_START.EDITER:                             //  STATE_START.EDITER
				Editer();
			break;
		}
	}

		//======================================================================= Function Start ===

	/// <summary>
	/// Editer for flag 
	/// </summary>
	private void Editer()
	{
		// The editor path resets GD and goes straight to GameCtrl without loading or saving the
		// file.
		sDataPath = Application.persistentDataPath;
		GD.init();
			ResetRoot();

		GameObject.Destroy(GameOBJ[(int)OBJG.Interface]);
		GameOBJ[(int)OBJG.Interface] = GT.Instantiate("Prefab/GameCtrl","GameCtrl");
		GState.SetState((int)STATE_START.WAIT, 0);
	}

	/// <summary>
	/// 初始化玩法 
	/// </summary>
	private void Init()
	{
		sDataPath = Application.persistentDataPath;
		GD.init();
		// An existing save is loaded; otherwise the freshly reset GD is written out at once, so
		// the file exists from the first launch on.
		if (File.Exists(sDataPath+"/GlobalData.xml")) {
			isNewGame = false;
			Print("init....... file exist .......LoadUserData("+sDataPath+"/GlobalData.xml)");
			LoadUserData();
		}
		else  {
			SaveUserData("GlobalData");
			isNewGame = true; 
		}
		ResetRoot();
		GState.SetState((int)STATE_START.GOLOGO);
	}

	/// <summary>
	/// 顯示LOGO SAMPLE 
	/// </summary>
	private void GoLOGO()
	{
		// ST is a sub-step counter per state. Step 0 only advances, which spends one tick before
		// the logo prefab is created.
		switch(GState.Content[GState.m_State].ST)
		{
			case 0:
				GState.Content[GState.m_State].AddST();
				break;
			case 1:
				GameOBJ[(int)OBJG.Interface] = GT.Instantiate("Prefab/LOGO","LOGO");
				fTimeFlag = Config.LogoSec;			//show 時間
				GState.Content[GState.m_State].AddST();
				break;
			case 2:
				// FixedUpdate drives this, where Time.deltaTime equals the fixed step, so LogoSec
				// = 2.5 counts down in about 2.5 s of fixed-step time.
				fTimeFlag -= Time.deltaTime;
				//delect and next list
				if(fTimeFlag < 0f)
				{
					Destroy(GameOBJ[(int)OBJG.Interface]);
					GameOBJ[(int)OBJG.Interface] = null;
					GState.Content[GState.m_State].AddST();
				}
				break;
			case 3:
				GState.SetState((int)STATE_START.GOTITLE, 0);
				break;
	}
	}

	/// <summary>
	/// The second flow while re-play.
	/// </summary>
	public void ReGotoGoTitle()
	{
		ResetRoot();
		GState.SetState((int)STATE_START.GOTITLE, 0);
		// Reset after SetState so that GoTitle always restarts at sub-step 0, even if SetState
		// kept the old value.
		GState.Content[GState.m_State].ST = 0;
	}

	/// <summary>
	/// all frist enter title 
	/// </summary>
	private void GoTitle()
	{
		switch(GState.Content[GState.m_State].ST)
		{
			case 0:
				GState.Content[GState.m_State].AddST();
				break;
			case 1:
				aAudio.PlayMU("Title");
				Destroy(GameOBJ[(int)OBJG.Interface]);
				GameOBJ[(int)OBJG.Interface] = null;
				// Unloads the logo or game assets before the title is loaded, to keep peak memory
				// down.
				Resources.UnloadUnusedAssets();
				System.GC.Collect(); 
				GameOBJ[(int)OBJG.Interface] = GT.Instantiate("Prefab/Title","Title");
				GState.Content[GState.m_State].AddST();
				break;
			// WAIT in sub-step 2 does nothing; leaving the title happens through StartGame, called
			// from outside.
			case 2:
				switch (iSelect)
				{
				case 1:
					break;
				case 2:
					break;
				}
				break;
}
	}

		/// <summary>
		/// Starts the content of the game.
		/// </summary>
		/// <param name="Roomid">Roomid.</param>
		/// <param name="subid">Subid.</param>
		public void StartGameWithChoiceRoom(int Roomid, int subid)
		{
			core.GD.RoomID = Roomid;
			core.GD.RoomST = subid;
			// Select 3 matches neither case in GetSaveData, so the room chosen here is neither
			// reset nor reloaded.
			StartGame(3);
		}

		/// <summary>
		/// The game starts 
		/// 進入遊戲
		/// </summary>        
		/// <param name="select">Select.</param>
		public void StartGame(int select)
		{
			iSelect = select;
			// Forces the next PrepareAD call to skip the ad, so the first loading screen after
			// entering play shows none.
			isFirstLoadinfAD = true;
			Destroy(GameOBJ[(int)OBJG.Interface]);
			GameOBJ[(int)OBJG.Interface] = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect(); 

			GameOBJ[(int)OBJG.Interface] = GT.Instantiate("Prefab/GameCtrl","GameCtrl");
			// WAIT is not handled in Update_Game; from here GameCtrl drives the game.
			GState.SetState((int)STATE_START.WAIT, 0);

		}

	/// <summary>
	/// 存檔與讀檔
	/// </summary>
		public void GetSaveData()
		{
			switch(iSelect)
			{
				// Select 1 is a new game, which resets GD and overwrites the save; select 2 is
				// continue, which reloads from the file.
				case 1:
				GD.init();
					SaveUserData();
					break;
				case 2:
					LoadUserData();
					break;
			}
		}


	/// <summary>
	/// Resets the root.
	/// </summary>
		public void ResetRoot2()
		{

			if(GameOBJ[(int)OBJG.Root] != null)
			{
				GameObject.Destroy(GameOBJ[(int)OBJG.Root]);
			}
			GameOBJ[(int)OBJG.Root] = new GameObject();
			GameOBJ[(int)OBJG.Root].name = "Root";
			Root = GameOBJ[(int)OBJG.Root].transform;
		}

		public void ResetRoot()
		{
			// The new Root is created before the old one is destroyed, so Root is never null in
			// between; Destroy is deferred to the end of the frame anyway.
			GameObject Tmp = GameOBJ[(int)OBJG.Root];

			GameOBJ[(int)OBJG.Root] = new GameObject();
			GameOBJ[(int)OBJG.Root].name = "Root";
			Root = GameOBJ[(int)OBJG.Root].transform;
			Destroy(Tmp);
		}

		/// <summary>
		/// Sets the root.
		/// </summary>
		/// <param name="newRoot">New root.</param>
		public void SetRoot(GameObject newRoot){

			// The old root is destroyed after the swap. Passing in the current root object would
			// destroy it.
			GameObject Tmp = GameOBJ[(int)OBJG.Root];
			GameOBJ[(int)OBJG.Root] = newRoot;
			GameOBJ[(int)OBJG.Root].name = "Root";
			Root = GameOBJ[(int)OBJG.Root].transform;
			Destroy(Tmp);
		}

		/// <summary>
		/// Checks the act flag.
		/// </summary>
		/// <returns><c>true</c>, if act flag was checked, <c>false</c> otherwise.</returns>
		/// <param name="flag">Flag.</param>
		public bool CheckActFlag(string flag)
		{
			if(flag == string.Empty)
				return false;

			// Expected format "ID_op_value", for example "F12_>_3" is true when flag F12 has ST
			// greater than 3. A string without underscores throws on Tcmd[1].
			string[] Tcmd = flag.Split('_');
			
			// An unknown flag ID, or an unknown operator, counts as true; only the first matching
			// ID is checked.
			for(int i = 0; i < GD.Flag.Count; i++)
			{
				if( GD.Flag[i].ID == Tcmd[0] )
				{
					switch(Tcmd[1])
					{
						case "=":{
							if( GD.Flag[i].ST != int.Parse(Tcmd[2]))
								return false;
						}
						break;
						case ">":
						{
							if( GD.Flag[i].ST <= int.Parse(Tcmd[2]))
								return false;
						}
						break;
						case "<":
						{
						if( GD.Flag[i].ST >= int.Parse(Tcmd[2]))
							return false;
						}
						break;
					}
					break;
				}
			}

			return true;
		}




	/// <summary>
	/// Speed Set  
	/// </summary>
	/// <param name="ispeed">   0 slow 速慢 語音一致 1 normai 普通 2 fast 語音不一致</param>
	public void SetTextSpeed(int ispeed)
	{
		core.GD.TextDspSpeed = ispeed;
		// Every speed change is written to disk at once.
		SaveUserData();
	}

	/// <summary>
	/// Get speed
	/// </summary>
	/// <returns> 0 slow 速慢   1 normai 普通  2 fast  快速 </returns>
	public int GetTextSpeed(){ return core.GD.TextDspSpeed; }


	/// <summary>
	/// Gets the text speed CD.
	/// </summary>
	/// <returns>The text speed CD.</returns>
	public int GetTextSpeedCDN()
	{
		int iTemp = 0;
		switch(core.GD.TextDspSpeed)
		{
			// A speed value outside 0 to 2 falls through and returns 0, the same as FAST.
			case (int)TEXT_SPEED.SLOW:		//最慢 語音同步
				iTemp = Config.TEXT_SPEED_SLOW;
			break;
			case (int)TEXT_SPEED.NORMAL:	//正常
				iTemp = Config.TEXT_SPEED_NORMAL;
			break;
			case (int)TEXT_SPEED.FAST:		//最快  語音不打斷
				iTemp = Config.TEXT_SPEED_FAST;
			break;
		}
		return iTemp;
	}



	public bool checkTrialCanPlay(){
		bool isCanPlay = true;
		// Trial play is blocked in room 5 and in every room from 13 up; rooms 1 to 4 and 6 to 12
		// are allowed.
		if (core.GD.RoomID == iTrialRoomID) {
			isCanPlay = false;
		}
		else if (core.GD.RoomID >= 13) {
			isCanPlay = false;
		}
		return isCanPlay;
	}

	public string getCurRoomForNotebook(){

		string tmp = string.Empty;

		switch(core.GD.RoomID){
			//Start
			case 1: 	//309	
				tmp = "309號房";
				break;
			case 2: 	//飯店的圖書館
				tmp = "飯店的圖書館";
				break;
			case 3: 	//陰森的圖書館	
				tmp = "陰森的圖書館";
				break;
			case 4: 	//104	
				tmp = "104號房";
				break;		

			case 5: 	//105 號房	
				tmp = "105號房";
				break;	

			case 6: 	//交誼廳	
				tmp = "交誼廳";
				break;	

			case 7: 	//105 號房門口	
				tmp = "105號房門口";
				break;	

			case 8: 	//CheckIn櫃檯
				tmp = "Check In櫃檯";
				break;	

			case 9: 	//餐廳 
				tmp = "餐廳";
				break;	

				
			case 10:	//後門 酒窖
				tmp = "酒窖";
				break;	


			case 11:	//後門 酒窖
				tmp = "酒窖";
				break;	
				
			case 12:	//塵封的書房 
				tmp = "塵封的書房";
				break;	
				
			case 13:	//陽介的工作室 
				tmp = "陽介的工作室";
				break;	
				
			case 14:	//後門 酒窖
				tmp = "酒窖";
				break;	
				
			case 15:	//怪怪的儲藏間
				tmp = "怪怪的儲藏間";
				break;	
				
			case 16:	//交誼廳
				tmp = "交誼廳";
				break;	
				
			case 17:	//娛樂間
				tmp = "娛樂間";
				break;	
			//End

			case 18:	//辦公室
				tmp = "辦公室";
				break;	
				
			case 19:	//雅人的房間
				tmp = "雅人的房間";
				break;	
				
			case 20:	//實驗室
				tmp = "實驗室";
				break;	
				
			case 21:	//旅店的走廊
				tmp = "旅店的走廊";
				break;	
				
			case 22:	//浴室
				tmp = "浴室";
				break;	
				
			case 23:	//雅人的房間
				tmp = "雅人的房間";
				break;	
				
			case 24:	//怪怪的儲藏間
				tmp = "怪怪的儲藏間";
				break;	
				
			case 25:	//雅人的房間
				tmp = "雅人的房間";
				break;	

			default:
				// Unknown rooms are shown as dots followed by the ID, so a missing entry shows up
				// in the notebook instead of throwing.
				tmp = "....."+ core.GD.RoomID;
				break;

		}
		return tmp;
	}
}

#region   ITEMS & FLAG

/// <summary>
/// Serialized to GlobalData.xml, so renaming or removing public fields breaks loading of existing
/// saves.
/// </summary>
public class GlobalData
{
	public class FlagSet
	{

		public int ST = 0;

		public string ID = string.Empty;
	}

	/// <summary>
	/// The ItemFlag.
	/// </summary>
	public List<FlagSet> ItemFlag = new List<FlagSet>();

	/// <summary>
	/// The Flag.
	/// </summary>
	public List<FlagSet> Flag = new List<FlagSet>();

	/// <summary>
	/// The Time.
	/// </summary>
	public int TimePo = 0;

	/// <summary>
	/// The RoomID.
	/// </summary>
	public int RoomID = 0;

	/// <summary>
	/// The SubRoomID.
	/// </summary>
	public int SubRoomID = 0;

	/// <summary>
	/// The RoomST.
	/// </summary>
	public int RoomST = 0;

	/// <summary>
	/// Text speed settings.
	/// </summary>
	public int TextDspSpeed = 1;

	/// <summary>
	/// isRoomLightOn .
	/// </summary>
	public bool isRoomLightOn = true;

	/// <summary>
	/// The array of notebook notes.
	/// </summary>
	public List<Note> Notebook = new List<Note>();

	/// <summary>
	/// Initialize a new note
	/// </summary>
	/// <returns>Note</returns>
	/// <param name="noteLabel">note content</param>
	/// <param name="noteData">data of notes</param>
	public static Note newNote(string noteLabel, string noteData)
	{
		return new Note()
		{
	        noteLabel = noteLabel,
			noteData = noteData,
			noteTimestamp = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
		};
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void init(){
		TimePo = 0;
		RoomID = 1;
		SubRoomID = 0;
		RoomST = 0;
		isRoomLightOn = true;
		Notebook.Clear();

		ItemFlag.Clear();

		FlagSet Itmp = new FlagSet();
		// Slot 0 of ItemFlag always holds item "200", the same default as CommonData.iUsingItem;
		// DelItem never removes index 0.
		Itmp.ID = "200";
		ItemFlag.Add(Itmp);

		Flag.Clear();

		// Flag IDs come from the first column of each row in the Flag text resource; every ST
		// starts at 0.
		MTextReader mTx = GT.ReadFile("TextFile/Data/Flag");
		for(int i = 0; i < mTx.Array.Length; i ++)
		{
			FlagSet Ptmp = new FlagSet();
			Ptmp.ID = mTx.Array[i][0];
			Ptmp.ST = 0;
			Flag.Add(Ptmp);
		}
	}




	/// <summary>
	/// Append new notebook note.
	/// </summary>
	/// <param name="noteLabel">Label</param>
	/// <param name="noteData">Data</param>
	public void AddNote(string noteLabel, string noteData){
		//新建Note
		Note newNoteTMP = new Note();
		//Label
		newNoteTMP.noteLabel = noteLabel;
		//內容
		newNoteTMP.noteData = noteData;
		//時間
		newNoteTMP.noteTimestamp = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		//紀錄地點
		newNoteTMP.noteAt = GlobalSetting.core.getCurRoomForNotebook();
		//放進List fot notebook
		Notebook.Add(newNoteTMP);
	}


	public void AddItem(string item)
	{
		FlagSet Itmp = new FlagSet();
		Itmp.ID = item;
		// Duplicates are allowed; DelItem removes every copy.
		ItemFlag.Add(Itmp);
	}


	public void DelItem(string item)
	{
		// Iterates backwards so that RemoveAt does not skip items, and stops at 1 to keep the
		// default item at index 0.
		for(int i = ItemFlag.Count-1; i >= 1; i--)
		{
			if(ItemFlag[i].ID == item)
			{ 
					ItemFlag.RemoveAt(i);
			}
		}
	}


	public int FindFlag(string item)
	{
		for(int i = 0; i < Flag.Count;i++)
		{
			if(Flag[i].ID == item)
			{
				
				return i;
			}
		}
		// -1 means no flag has this ID; callers must check for it before indexing Flag.
		return -1;
	}





	/// <summary>
	/// The Note.
	/// </summary>
	public class Note{


		/// <summary>
		/// Label of notebox notes.
		/// </summary>
		public string noteLabel = string.Empty;

		/// <summary>
		/// Content of notebook notes.
		/// </summary>
		public string noteData = string.Empty;

		/// <summary>
		/// The timestamp of notebox notes.
		/// </summary>
		public string noteTimestamp = string.Empty;

		/// <summary>
		/// Location of the note.
		/// </summary>
		public string noteAt = string.Empty;
	}
}

#endregion


#region    Common Data

public class CommonData
{
	/// <summary>
	/// The IUsing.
	/// </summary>
	public string iUsingItem = "200";

	public void init()
	{
		iUsingItem = "200";
	}
}

#endregion
