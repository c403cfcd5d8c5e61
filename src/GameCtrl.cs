/*
 * Runs one game session as a frame-driven state machine: Update dispatches on GState.m_State to
 * one handler per STATE_START value, and each handler branches further on that state's sub-step
 * counter in GState.Content. Init shows the loading screen and picks the entry path, Load applies
 * the save and debug overrides, RoomSetting builds the room's background, seek layer and UI,
 * Sinario1 plays the room's opening script, and Seek and Seek_Proc handle clicks on room objects.
 * Button presses reach BTNProc, which changes sub-steps, items and rooms, while the GameOBJ slots,
 * indexed by OBJG, own every spawned object so later steps can find and destroy them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameCtrl : Link_Base{

	public enum OBJG{
		Function = 0,
		Loading = 1 , 
		BackGround = 2, 
		TalkSys = 3, 
		UI = 4,
		Seek = 5,
		BG2 = 6,
		SelectRoom = 7,
		MsgBox = 8,
		Mission = 9,
		TalkView = 10,
		Ending = 11,
		MAX=12
	}

	public bool Reset ; 
	private bool isChangeSubRoom ;
	public int DebugChara = -1 ;
	public int DebugRoom = -1;
	public int DebugTime = -1 ;

	public enum STATE_START {INIT = 0 ,LOAD = 1 , ROOMSETTING = 2 , SINARIO1 = 3 , SEEK = 4 , SEEK_PROC =5 ,ENDING = 6 , MAX = 7}
	/// <summary>
	/// Turns a state number into its enum name for the debug log; any value outside 0..7 gives
	/// "NONE".
	/// </summary>
	public string STATE_DSP(int st){
		switch (st) {
		case (int)STATE_START.INIT :
			return "INIT" ;
		case (int)STATE_START.LOAD :
			return "LOAD" ;
		case (int)STATE_START.ROOMSETTING :
			return "ROOMSETTING" ;
		case (int)STATE_START.SINARIO1 :
			return "SINARIO1"  ;
		case (int)STATE_START.SEEK :
			return "SEEK" ;
		case (int)STATE_START.SEEK_PROC :
			return "SEEK_PROC" ;
		case (int)STATE_START.ENDING :
			return "ENDING" ;
		case (int)STATE_START.MAX :
			return "MAX" ;
		default :
			return "NONE" ;
		}
	}

	/// <summary>
	/// Holds the current top-level state plus one sub-step counter per state, read as
	/// Content[state].ST.
	/// </summary>
	private GameState GState  = new GameState() ;
	/// <summary>
	/// Shortest time the loading screen stays up, compared against the Loading timer started in
	/// Init.
	/// </summary>
	private float fLoadingSec ;
	public GameObject test  ;
	public GameObject[] GameOBJ;

	public Camera cCamera ;

	private MTextReader Txt_Sinario1 ;
	/// <summary>
	/// Per-room rows from the item-act file that match the current sub room; Seek.ActCheck resolves
	/// clicks against them.
	/// </summary>
	private bool isNeedResetRootForRoomSetting= true ;

	public bool DelLoading ;

	private List<string[]> ActList = new List<string[]>() ;

	/// <summary>
	/// Remembers the last clicked object's name and the act resolved for it, so Seek_Proc can act
	/// on the click on a later frame.
	/// </summary>
	private class ClickItem{
		public string SeekTarget = string.Empty ;
		public string SeekAct = string.Empty ;

		public ClickItem() {
		}

		public void Set(string target,string act) {
			SeekTarget = target ;
			SeekAct = act ;
		}
	}
	private ClickItem cClickTarget = new ClickItem() ;

	public bool IsGameCtrlStateInSINARIO1 () {
		return GState.m_State == (int)STATE_START.SINARIO1 ;
	}

	public int GetGameCtrlState () {
		return GState.m_State ;
	}

	#region init
	// Use this for initialization
	void Start () {
		// Sizes the state table by STATE_START.MAX and the object slots by OBJG.MAX, so every
		// state and OBJG value has an entry.
		GState.InitState ((int)STATE_START.MAX) ;
		GState.m_State = (int)STATE_START.INIT ;
		GameOBJ = new GameObject[(int)OBJG.MAX] ;
		fLoadingSec = GlobalSetting.Config.Min_LoadingSec ;
	}
	// Update is called once per frame
	void Update () {

		switch (GState.m_State) {
		case (int)STATE_START.INIT :
			Init () ;
			break ;
		case (int)STATE_START.LOAD :
			Load () ;
			break ;
		case (int)STATE_START.ROOMSETTING :
			RoomSetting () ;
			break ;
		case (int)STATE_START.SINARIO1 :
			Sinario1 () ;
			break ;
		case (int)STATE_START.SEEK :
			Seek () ;
			break ;
		case (int)STATE_START.SEEK_PROC:
			Seek_Proc () ;
			break ;			
		case (int)STATE_START.ENDING:
			Ending () ;
			break ;
		default :
			break ;	
		}
		// Reset is checked after the state handler, so a reset takes effect from the next frame,
		// starting again from INIT.
		if (Reset == true) {
			ResetGame () ;
		}

		// The loading screen closes only when all three hold: the minimum time has passed,
		// DelLoading is set, and isCloseADLoading is set; the flags are then cleared so this runs
		// once per loading screen.
		if (GT.CompTime ((int)GT.SETTIME.Loading, fLoadingSec) == true && DelLoading == true ) {
			if (GlobalSetting.core.isCloseADLoading == true) {
				DelLoading = false ;
				GlobalSetting.core.isLoading = false ;
				GlobalSetting.core.isCloseADLoading = false ;
				Destroy( GameOBJ[(int)OBJG.Loading]);
				GameOBJ[(int)OBJG.Loading] = null ;
			}
		}
	}
	#endregion

	#region ResetGame
	private void ResetGame (){
		Reset = false ;
		GlobalSetting.core.ResetRoot() ;

		GState.m_State = (int)STATE_START.INIT ;


		// Clears each state's sub-step data, so re-entering a state starts at its first step.
		for(int i  = 0 ; i < GState.Content.Length ; i ++){
			GState.Content[i].Reset() ;
		}
	}
	#endregion
	#region Init
	private void Init (){
		// Starts the loading timer that the loading-screen check in Update compares against.
		GT.SetTime ((int)GT.SETTIME.Loading) ;
		if (GlobalSetting.core.isTestLoadingAD) {
			GlobalSetting.core.isFirstLoadinfAD =false ;
		}
		// Update destroys the loading screen once loading may close.
		GameOBJ[(int)OBJG.Loading] = GT.Instantiate("Prefab/LoadingAD","Loading",GlobalSetting.core.Root) ;
		GlobalSetting.core.isLoading = true ;
		// Select 0 takes room and room step from the Editer component, 3 goes straight to room
		// setup without reading the save, and any other value goes through Load first.
		switch (GlobalSetting.core.GetSelect()) {
		case 0 :
			Editer dEditer = GameObject.Find("GlobalSetting").GetComponent<Editer>() ;
			GlobalSetting.core.GD.RoomID = dEditer.RoomID ;
			GlobalSetting.core.GD.RoomST = dEditer.RoomST ;
			if (GlobalSetting.core.bTestGame == true) {
				// With bTestGame, RoomST is forced to 999, which makes RoomSetting skip the
				// opening script and go straight to SEEK.
				GlobalSetting.core.GD.RoomST = 999 ;
			}
			// A room ID above the threshold skips play and goes straight to the ending scene.
			if (dEditer.RoomID > GlobalSetting.core.iTestGameOverMoreThenRoomID) {
				GState.SetState ((int)STATE_START.ENDING) ;
			} else {
				GState.SetState ((int)STATE_START.ROOMSETTING);
			}
			break ;
		case 3 :
			GState.SetState ((int)STATE_START.ROOMSETTING);
			break ;
		default :
			GState.SetState ((int)STATE_START.LOAD);
			break;
		}
	}
	#endregion
	#region Load
	private void Load (){
		dumpPrint("Load" , " GState.m_State : "+STATE_DSP(GState.m_State) + ", ST ( "+ GState.Content[GState.m_State].ST + " )") ;

		// Loads the save before the debug overrides, so the overrides replace the saved values.
		GlobalSetting.core.GetSaveData();
		if (DebugRoom != -1) {
			GlobalSetting.core.GD.RoomID = DebugRoom  ;
			// Debug overrides are reset to -1 after use, so they apply to one load only.
			DebugRoom = -1 ;
		}

		
        if (DebugTime != -1) {
            GlobalSetting.core.GD.TimePo = DebugTime;
            DebugTime = -1;
        }
		GState.SetState ((int)STATE_START.ROOMSETTING);
	}
	#endregion
	#region RoomSetting
	private void RoomSetting () {
		bool canPlay = GlobalSetting.core.checkTrialCanPlay ();
		dumpPrint("RoomSetting---" , " GState.m_State : "+STATE_DSP(GState.m_State) + ", ST ( "+ GState.Content[GState.m_State].ST 
			+ " ) checkTrialCanPlay ( " + canPlay 
			+ " )  isTrial ( " + GlobalSetting.isTrial 
			+ " )  , RoomID( " + GlobalSetting.core.GD.RoomID.ToString() 
			+ " ) , SubRoomID( " + GlobalSetting.core.GD.SubRoomID
			+ " ) , RoomST( " + GlobalSetting.core.GD.RoomST
			+ " ) , iTrialRoomID( " + GlobalSetting.iTrialRoomID 
			+" )~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~"
			+"RoomSetting..........................................."
		) ;

		// When the trial check fails, play stops at ENDING; DelLoading is still set so the loading
		// screen can close.
		if (canPlay == false) {
			GState.SetState ((int)STATE_START.ENDING , 0) ;
			DelLoading = true ;
			return ;
		}
		switch (GState.Content [(int)STATE_START.ROOMSETTING].ST) {
		case 0 :
			// When only the sub room changed, the existing background, seek and UI objects are
			// kept and just given the new room data.
			if (isChangeSubRoom == false) {
				GameOBJ [(int)OBJG.BackGround] = GT.Instantiate ("Prefab/BackGround", "BackGround", GlobalSetting.core.Root);
				GameOBJ [(int)OBJG.Seek] = GT.Instantiate ("Prefab/Seek", "Seek", GlobalSetting.core.Root);
				GameOBJ [(int)OBJG.UI] = GT.Instantiate ("Prefab/UserInterFace", "UserInterFace", GlobalSetting.core.Root);
			}
			GameOBJ [(int)OBJG.BackGround].GetComponent<BackGround> ().SetPic (GlobalSetting.core.GD.RoomID, GlobalSetting.core.GD.SubRoomID);
			GameOBJ[(int)OBJG.BackGround].GetComponent<Canvas>().worldCamera = cCamera ;

			// The act list must be rebuilt before the seek layer reads rules and places items,
			// since clicks are later resolved against it.
			ResetActList (GlobalSetting.core.GD.RoomID.ToString (), GlobalSetting.core.GD.SubRoomID.ToString ()) ;

			GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().GetItemRule (GlobalSetting.core.GD.RoomID, GlobalSetting.core.GD.SubRoomID);
			GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().SetRoomItem (false ,GlobalSetting.core.GD.RoomID, GlobalSetting.core.GD.SubRoomID);
			GameOBJ[(int)OBJG.Seek].GetComponent<Canvas>().worldCamera = cCamera ;
			GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().SetInterface_Off ();
			isChangeSubRoom = false;

			// RoomST 999 marks a room whose opening script is already done, so play goes straight
			// to SEEK.
			if (GlobalSetting.core.GD.RoomST ==  999) {
				DelLoading = true ;
				GState.SetState ((int)STATE_START.SEEK , 0) ;
			} else {
				// The script file is named from the room ID and room step, e.g. room 3 at step 1
				// reads ".../Sinario/3_1"; a null Array means no script for that step and play
				// goes to SEEK.
				Txt_Sinario1 = GT.ReadFile ("TextFile/Text/Sinario/" + GlobalSetting.core.GD.RoomID.ToString () + "_" + GlobalSetting.core.GD.RoomST);
				if (Txt_Sinario1.Array != null) {
					GameOBJ[(int)OBJG.TalkSys] = GT.Instantiate("Prefab/TalkSys","TalkSys",GlobalSetting.core.Root) ;
					GameOBJ[(int)OBJG.TalkSys].GetComponent<TalkSys>().SetTalk(Txt_Sinario1.Array) ;
					GState.SetState ((int)STATE_START.SINARIO1 , 0) ;
				} else {
					DelLoading = true ;
					GState.SetState ((int)STATE_START.SEEK , 0) ;
				}
			}
			DelLoading = true ;
			break ;
		default :
			break  ;
		}
	}
	#endregion

	#region Sinario1
	/// <summary>
	/// Sub-step 0 sets up the scenario UI and clears the talk history, step 1 waits until the
	/// "Talk_Compleate" button advances it, and step 2 ends the script.
	/// </summary>
	private void Sinario1 () {
		DelLoading = true ;
		switch (GState.Content [(int)STATE_START.SINARIO1].ST) {
		case 0 :
			GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().SetInterface_Sinario ();
			GlobalSetting.core.clearTalkHistory() ;

			GState.Content [(int)STATE_START.SINARIO1].AddST();
			break ;
		case 1 :
			break ;
		case 2 :
			// Storing RoomST 999 and saving means the script is not played again when the room is
			// loaded later.
			GlobalSetting.core.GD.RoomST = 999 ;
			GlobalSetting.core.SaveUserData();
			Destroy (GameOBJ [(int)OBJG.TalkSys]);
			GState.SetState ((int)STATE_START.SEEK , 0) ;
			GlobalSetting.core.aAudio.FadeIn("Seek" ,2) ;
			break ;
		}
	}
	#endregion
	#region Seek
	private void Seek () {
		// Step 0 shows room characters and the seek UI once; step 1 is the idle loop that waits
		// for clicks, which BTNProc sends through CheckAct into SEEK_PROC.
		switch (GState.Content [(int)STATE_START.SEEK].ST) {
		case 0 :
			GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().SetRoomCharaActive (true) ;
			GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().SetInterface_Seek ();
			GState.Content [(int)STATE_START.SEEK].AddST();
			break ;
		case 1 :
			if (GlobalSetting.core.aAudio.isPlaying() == false) {
				// Restarts the seek music when nothing is playing and the current track is not
				// already "Seek".
				if (GlobalSetting.core.aAudio.sCurMU != "Seek") {
					GlobalSetting.core.aAudio.FadeIn("Seek" ,2) ;
				}
			}
			// In test-game mode, the click phase is bypassed: SEEK_PROC starts at step 1, which
			// runs the scripted test talk.
			if (GlobalSetting.core.bTestGame == true) {
				GState.SetState ((int)STATE_START.SEEK_PROC , 0) ;
				GState.Content [(int)STATE_START.SEEK_PROC].ST = 1 ;
			}
			break ;
		default :
			break ;
		}
	}
	#endregion
	#region Seek_Proc
	private void Seek_Proc () {
		switch (GState.Content [(int)STATE_START.SEEK_PROC].ST) {
		case 0 :
			// The resolved act is split on '_' and its first field picks the branch, e.g.
			// "SUBROOM_2" switches to sub room 2.
			string[] tmpSeekAct = cClickTarget.SeekAct.Split ("_" [0]);
			dumpPrint ("Seek_Proc" , " GState.m_State : " + STATE_DSP(GState.m_State) + " cClickTarget SeekTarget( " + cClickTarget.SeekTarget 
				+ ")  SeekAct( " + cClickTarget.SeekAct + " ) command: "+ tmpSeekAct[ 0 ]) ;
			switch(tmpSeekAct[ 0 ]){
			// there is a event
			case "EVENT":
					if (GameOBJ [(int)OBJG.TalkSys] != null) {					
							Destroy (GameOBJ [(int)OBJG.TalkSys]);
							GameOBJ [(int)OBJG.TalkSys] = null ;
					}
					GameOBJ [(int)OBJG.TalkSys] = GT.Instantiate ("Prefab/TalkSys", "TalkSys", GlobalSetting.core.Root);
					GameOBJ [(int)OBJG.TalkSys].GetComponent<TalkSys> ().SetEvent (cClickTarget.SeekAct);
					GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().SetRoomCharaActive (false);
					// Sub-step 1000 is an idle wait; "Talk_Compleate" advances it to 1001, which
					// destroys the talk and returns to SEEK.
					GState.Content [(int)STATE_START.SEEK_PROC].ST = 1000;
				break ;

			// switch to the subroom
			case "SUBROOM":			
					// ChangeSubRoom sends control back to ROOMSETTING, so the room is rebuilt for
					// the new sub room on the next frame.
					ChangeSubRoom (int.Parse(tmpSeekAct[1] ));

				break ;

			// common reply just to make a sentence !!
			case "COMMON" :
				if (GameOBJ [(int)OBJG.TalkSys] != null) {					
					Destroy (GameOBJ [(int)OBJG.TalkSys]);
					GameOBJ [(int)OBJG.TalkSys] = null ;
				}
				GameOBJ [(int)OBJG.TalkSys] = GT.Instantiate("Prefab/TalkSys","TalkSys",GlobalSetting.core.Root) ;
					GState.Content [(int)STATE_START.SEEK_PROC].ST = 1000;
				break ;

			default:
				if (GameOBJ [(int)OBJG.TalkSys] != null) {					
					Destroy (GameOBJ [(int)OBJG.TalkSys]);
					GameOBJ [(int)OBJG.TalkSys] = null ;
				}	
				GameOBJ [(int)OBJG.TalkSys] = GT.Instantiate("Prefab/TalkSys","TalkSys",GlobalSetting.core.Root) ;
				string tmpTalk = string.Empty ;
				// The clicked object's name is split on '_' and its second field is the item key
				// looked up in the room's item-name text.
				string [] tmpItem = cClickTarget.SeekTarget.Split ("_" [0]);

				tmpTalk = GT.GetText ("TextFile/Text/Item/ItemName" + GlobalSetting.core.GD.RoomID , tmpItem [1] ,2) ;
				// When the looked-up text is "…", no talk is shown and step 1001 returns to SEEK
				// on the next frame.
				if (tmpTalk != "…") {
					GameOBJ[(int)OBJG.TalkSys].GetComponent<TalkSys>().SetTalk(tmpTalk) ;
					GState.Content [(int)STATE_START.SEEK_PROC].ST = 1000 ;
				} else {
					GState.Content [(int)STATE_START.SEEK_PROC].ST = 1001 ;
				}

				break ;
			}
			break ;
		case 1 :
			// bTestGame is cleared first so the test talk runs only once.
			GlobalSetting.core.bTestGame = false;
			if (GameOBJ [(int)OBJG.TalkSys] != null) {					
				Destroy (GameOBJ [(int)OBJG.TalkSys]);
				GameOBJ [(int)OBJG.TalkSys] = null ;
			}
			string[][] testTalk = new string[3][];
			// Builds a three-entry script: a TALK line, a GAME entry that launches
			// GlobalSetting.core.testGame, and a closing TALK line.
			testTalk[0] = new string[]{"TALK",string.Empty,"-1","遊戲["+ GlobalSetting.core.testGame+ "]測試開始...................."};
			testTalk[1] = new string[]{"GAME",GlobalSetting.core.testGame};
			testTalk[2] = new string[]{"TALK",string.Empty,"-1","遊戲完成................................."};

			GameOBJ[(int)OBJG.TalkSys] = GT.Instantiate("Prefab/TalkSys","TalkSys",GlobalSetting.core.Root) ;
			GameOBJ[(int)OBJG.TalkSys].GetComponent<TalkSys>().SetTalk(testTalk) ;
			GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().SetRoomCharaActive (false);
			GState.Content [(int)STATE_START.SEEK_PROC].ST = 1000;
			break ;
		case 1000 :
			break ;
		case 1001 :
			Destroy( GameOBJ[(int)OBJG.TalkSys] ) ;
			GState.SetState ((int)STATE_START.SEEK , 0);
			break ;
		default :
			break ;
		}
	}
	#endregion

	#region Ending
	/// <summary>
	/// Saves, counts one more replay, and loads the GameOverTrial scene in place of the current
	/// one.
	/// </summary>
	private void Ending () {
		dumpPrint ("Ending----------------------------------------------" , "  GState.m_State : " + STATE_DSP(GState.m_State) + " , ST ( " + GState.Content[GState.m_State].ST + " ) isTrial ( "+ GlobalSetting.isTrial +" )  , RoomID( " + GlobalSetting.core.GD.RoomID.ToString() + " ) , iTrialRoomID( " + GlobalSetting.iTrialRoomID + " )");
        GlobalSetting.core.SaveUserData();
        GlobalSetting.core.iRePlay++;
			UnityEngine.SceneManagement.SceneManager.LoadScene("Scene/GameOverTrial",UnityEngine.SceneManagement.LoadSceneMode.Single);

	}
	#endregion
	#region ActList
	private void ResetActList ( string roomID , string subroomID){
		// Fields are split on space, tab, carriage return and double quote.
		char[] splitter = {' ' , '\t' , '\r' , '\"'} ;

		MTextReader tmpText = GT.ReadFile ("TextFile/Data/Room/Act/ItemAct_" + roomID,splitter);
		ActList.Clear ();
		for (int i = 0; i < tmpText.Array.Length; i++) {
			// Keeps only rows with at least four fields whose second field equals the sub room; an
			// empty first field becomes "-1", e.g. ["", "2", ...] in sub room "2" is stored as
			// ["-1", "2", ...].
			if (tmpText.Array[i].Length >= 4) {
				if (tmpText.Array [i] [1] == subroomID ) {
					string[] acts = tmpText.Array[i]  ;
					if (acts[0] == string.Empty) {
						acts[0] = "-1" ;
					}
					ActList.Add (acts);
				}
			}
		}
	}

	private void FlagProc(string[] command){
		// Commands hold two leading fields and then name/value pairs, so the pair count is
		// (Length-2)/2, e.g. {a, b, "F3", "1", "F5", "0"} gives 2 pairs.
		int tmpFlagChangeNum = ( command.Length - 2 ) / 2 ;
		string[] tmpName ;

		for (int j = 0; j< tmpFlagChangeNum; j++) {
			// Splitting "F3" on 'F' gives ["", "3"], so the second part is the flag ID; the first
			// flag with that ID gets the parsed value, and names with no match are ignored.
			tmpName = command [2 + j*2].Split ("F" [0]);
			for (int i = 0; i < GlobalSetting.core.GD.Flag.Count; i++) {
				if (GlobalSetting.core.GD.Flag [i].ID.ToString () == tmpName [1]) {
					GlobalSetting.core.GD.Flag [i].ST = int.Parse (command [2 + j * 2 + 1]);
					break ;
				}
			}
		}
	}
	#endregion
	#region event
	public override void BTNProc (GameObject obj) {
		
		dumpPrint("BTNProc" , " GState.m_State : "+STATE_DSP( GState.m_State )+ " , ST ( "+GState.Content[GState.m_State].ST +" ) , GameObject ( "+obj.name+" )  isLoading("+GlobalSetting.core.isLoading +" )" );					
		// While a loading screen is up, every button except "CLOSE_LOADING" is ignored.
		if (GlobalSetting.core.isLoading == true) {
			switch (obj.name) {
			case "CLOSE_LOADING":
				DelLoading = true ;
            	break;
			default:
				break ;
			}
			return;
		}
		switch (GState.m_State) {
		// Script and seek-processing states share these handlers: talk completion, item gain and
		// loss, lighting, mini-game results and room changes.
		case (int)STATE_START.SINARIO1:
		case (int)STATE_START.SEEK_PROC :

			switch (obj.name) {
			case "ResetRoomItem" :
				ResetActList (GlobalSetting.core.GD.RoomID.ToString(),GlobalSetting.core.GD.SubRoomID.ToString());
				// Rebuilds the seek layer from scratch for the current room and sub room, after
				// the act list has been reloaded.
				Destroy (GameOBJ [(int)OBJG.Seek]) ;
				GameOBJ [(int)OBJG.Seek] = null ;
				GameOBJ [(int)OBJG.Seek] = GT.Instantiate("Prefab/Seek","Seek",GlobalSetting.core.Root) ;

				GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().GetItemRule (GlobalSetting.core.GD.RoomID, GlobalSetting.core.GD.SubRoomID);
				GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().SetRoomItem (false ,GlobalSetting.core.GD.RoomID, GlobalSetting.core.GD.SubRoomID);
				GameOBJ[(int)OBJG.Seek].GetComponent<Canvas>().worldCamera = cCamera ;
				break ;
			case "LIGHTOFF":
				GlobalSetting.core.GD.isRoomLightOn =  false ;
				GameOBJ [(int)OBJG.Seek].GetComponent<Seek>().setLight();
				break ;
			case "LIGHTON":
				GlobalSetting.core.GD.isRoomLightOn =  true ;
				GameOBJ [(int)OBJG.Seek].GetComponent<Seek>().setLight();
				break ;
			case "CallGame":
				GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().SetInterface_Off ();;
				break ;
			case "Talk_Compleate" :
				// Advances whichever state is current: Sinario1 from step 1 to 2, or Seek_Proc
				// from 1000 to 1001.
				GState.Content [GState.m_State].AddST();
				break ;
			case "CLOSE_LOADING":
				DelLoading = true ;
			break; 
			case "ChangeRoom":
				// ResetRoom already queues ROOMSETTING; the trial check then either overrides that
				// with ENDING or puts up a new loading screen.
				ResetRoom () ;
				if( GlobalSetting.core.checkTrialCanPlay () == false )
				{
					GState.SetState ((int)STATE_START.ENDING) ;
				}
				else {
					GameOBJ[(int)OBJG.Loading] = GT.Instantiate("Prefab/LoadingAD","Loading",GlobalSetting.core.Root) ;
					GlobalSetting.core.isLoading = true;

				}
			break ;
			case "Game_OK":
				// These three results go to the open TalkSys, so they are only valid while a talk
				// object exists.
				GameOBJ[(int)OBJG.TalkSys].GetComponent<TalkSys>().SetGame((int)TalkSys.GAMERESULT.COMP) ;
				break ;
			case "Game_Fail" :
				GameOBJ[(int)OBJG.TalkSys].GetComponent<TalkSys>().SetGame((int)TalkSys.GAMERESULT.FAIL) ;
				break ;
			case "Game_Cancel" :
				GameOBJ[(int)OBJG.TalkSys].GetComponent<TalkSys>().SetGame((int)TalkSys.GAMERESULT.CANCEL) ;
				break ;
			case "Game_Over" :
					GState.SetState ((int)STATE_START.ENDING , 0) ;
					DelLoading = true ;

				break ;
			case "Item_Info" :
				GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().CloseItemInfo ();
				break ;
			default :
				string[] tmpS = obj.name.Split ("_" [0]);
				switch (tmpS [0]) {
					case "GETITEM" :
						//even to get Item
						GlobalSetting.core.GD.AddItem (tmpS [1]);
						GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().ResetItemPicItem ();
						GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().GetItem_ShowInfo (tmpS [1]);
						break ;
					case "DELITEM" :
						// check what is removed item And now using it.
						if( GlobalSetting.core.CD.iUsingItem == tmpS [1]){
							GlobalSetting.core.CD.iUsingItem = "200";
						}
						// remove item in package
						GlobalSetting.core.GD.DelItem(tmpS [1]) ;
						GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().ResetItemPicItem ();
						break ;
				}
				break ;
			}
			break ;
		case (int)STATE_START.SEEK :
			switch (obj.name) {
			case "Item_Info" :
				GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().CloseItemInfo ();
				break ;
			default :
				// CheckAct handles "Chara_" and "Item_" names; other names fall through to the
				// GETITEM check below.
				CheckAct (obj.name) ;
				string[] tmpSeekName = obj.name.Split ("_" [0]);
				switch (tmpSeekName [0]) {
					case "GETITEM" :
						GlobalSetting.core.GD.AddItem (tmpSeekName [1]);
						GameOBJ [(int)OBJG.UI].GetComponent<UserInterFace> ().ResetItemPicItem ();
						break ;
				}
				break ;
			}
			break ;
		case (int)STATE_START.ENDING :
			break ;
		default :
			break ;
		}
	}
	#endregion event

	/// <summary>
	/// Destroys the room's four spawned objects, frees unused assets, and queues a full rebuild;
	/// isChangeSubRoom is cleared so RoomSetting spawns fresh objects, and the game is saved.
	/// </summary>
	public void ResetRoom () {
		Destroy( GameOBJ [(int)OBJG.BackGround]) ;
		GameOBJ [(int)OBJG.BackGround] = null ;

		Destroy( GameOBJ [(int)OBJG.Seek]) ;
		GameOBJ [(int)OBJG.Seek] = null ;

		Destroy( GameOBJ [(int)OBJG.TalkSys]) ;
		GameOBJ [(int)OBJG.TalkSys] = null ;

		Destroy( GameOBJ [(int)OBJG.UI]) ;
		GameOBJ [(int)OBJG.UI] = null ;

		GlobalSetting.core.ResetRoot() ;
		Resources.UnloadUnusedAssets();
		GC.Collect();
		isChangeSubRoom = false ;
		GState.SetState ((int)STATE_START.ROOMSETTING , 0);
		GlobalSetting.core.SaveUserData () ;
	}

	/// <summary>
	/// Only the sub room ID changes, and RoomSetting step 0 reuses the existing objects because
	/// isChangeSubRoom is set.
	/// </summary>
	public void ChangeSubRoom ( int SubRoom ) {
		GlobalSetting.core.GD.SubRoomID = SubRoom ;

		isChangeSubRoom = true ;
		GState.SetState ((int)STATE_START.ROOMSETTING , 0);
	}

	/// <summary>
	/// Resolves a "Chara_x" or "Item_x" click into an act through the seek layer and the current
	/// act list, stores both, and moves to SEEK_PROC step 0.
	/// </summary>
	public void CheckAct ( string name) {
		string[] tmpTarget ;

		tmpTarget = name.Split ("_" [0]);
		switch (tmpTarget [0]) {
		case "Chara" :
		case "Item" :
			string tmpCheckAct ;
			tmpCheckAct = GameOBJ [(int)OBJG.Seek].GetComponent<Seek> ().ActCheck( tmpTarget[ 1 ] ,ActList) ; 
			cClickTarget.Set (name , tmpCheckAct) ;
			GState.SetState ((int)STATE_START.SEEK_PROC , 0); 
			break ;
		default :

			break ;
		}
	}

	/// <summary>
	/// Prefixes each log line with a tag and the current room and sub room.
	/// </summary>
	private void dumpPrint ( string sTag , string slog) {
		GlobalSetting.core.Print ("======> Game Ctrrl[" + sTag + "]  , Room( "  + GlobalSetting.core.GD.RoomID.ToString ()  + " _ " + GlobalSetting.core.GD.SubRoomID + " )" + slog);
	}
}
