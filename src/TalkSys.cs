/*
 * Runs a line-by-line scenario script as a per-frame state machine on a Unity component. SetTalk
 * or SetEvent load the script into sData and set PROC, and each Update in PROC executes the
 * command in column 0 of line iPo, then usually advances iPo. Commands that need time move to WAIT
 * until a click arrives through ClickTalk or ClickTalkSkip, to EFFECT until a tween callback sets
 * CHECKEND, or to GAME until SetGame reports a result. CHECKEND then either returns to PROC or
 * closes the talk. Results reach the controller as named messages through SendMSG2Ctrl, which also
 * sets the next state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class TalkSys : MonoBehaviour
{
    /// <summary>
    /// Outcome codes stored through SetGame; Update in GAME state acts on COMP and CANCEL, keeps
    /// waiting on PLAY and FAIL, and has no branch for CLOSE.
    /// </summary>
    public enum GAMERESULT{ CLOSE , PLAY , COMP , FAIL , CANCEL }
	public GameObject gClickTalkHistory;// Talk History
	public GameObject gClickTalkPoint ;
	public GameObject gBG;
	public Transform tGame;//ゲームオブジェクトの親階層

	/// <summary>
	/// Holds a STATE value as an int; SendMSG2Ctrl, tween callbacks and click handlers all write
	/// it, so the last writer before the next Update decides what that frame does.
	/// </summary>
	private int state;
	/// <summary>
	/// Index of the next script line in sData; SkipToNext and both SetTalk overloads move it
	/// directly.
	/// </summary>
	public int iPo;
	/// <summary>
	/// Overlay images created by IMG_PROCESS lines, keyed by image name so later lines reuse the
	/// same object; only DELETE removes entries.
	/// </summary>
	private Dictionary<string,GameObject> imgDictionary = new Dictionary<string,GameObject>();
	private GameObject gGame;
	private GameObject gEffect;
	/// <summary>
	/// When true, Update returns before any state handling.
	/// </summary>
	private bool bWait;
	private int iGameResult;
	public Camera cCamera;
	/// <summary>
	/// The loaded script: one string array per line, with the command or narration text in column 0
	/// and its arguments after it.
	/// </summary>
	private List<string[]> sData = new List<string[]> ();
	public CharaTalkBalance cCharaBalance;//　キャラの立ち絵と吹き出しとインイベントした時のイベント処理
	public TalkBoard cTalkBoard;//　台詞ボード
    public BG2 cBG2;// 背景画像群
	private string IMG_PATH = "Pic/Img";
    /// <summary>
    /// Target set by a NEXT line for ClickTalkSkip; the literal SEEK means jump to the last line of
    /// the current script instead of loading a file. Both SetTalk overloads clear it.
    /// </summary>
    private string sSkipToNext = String.Empty;
	/// <summary>
	/// Image chosen by the latest IMG_PROCESS line; setSpriteAlpha and the OFF callback read this
	/// field when they run, not a copy taken when the tween started.
	/// </summary>
	private GameObject oImgObject;


    /// <summary>
    /// PROC runs a line, WAIT waits for a click, EFFECT waits for a tween callback, GAME polls
    /// iGameResult, and CHECKEND picks between the next line and closing; Update has no branch for
    /// CLOSE or FADEIN, so those states do nothing there.
    /// </summary>
    private enum STATE
	{
		CLOSE,
		PROC,
		WAIT,
		GAME,
		CHECKEND,
		EFFECT,
		FADEIN,
		MAX
	}

    /// <summary>
    /// Turns a state int into its enum name for log text; for example 7 gives MAX and 8 gives NONE.
    /// </summary>
    public String STATE_DSP( int st )
	{
		switch( st )
		{
			case (int)STATE.CLOSE: return( STATE.CLOSE.ToString() );
			case (int)STATE.PROC: return( STATE.PROC.ToString() );
			case (int)STATE.WAIT: return( STATE.WAIT.ToString() );
			case (int)STATE.GAME: return( STATE.GAME.ToString() );
			case (int)STATE.CHECKEND: return( STATE.CHECKEND.ToString() );
			case (int)STATE.EFFECT: return( STATE.EFFECT.ToString() );
			case (int)STATE.FADEIN: return( STATE.FADEIN.ToString() );
			case (int)STATE.MAX: return( STATE.MAX.ToString() );
		}
		return("NONE");
	}
    
    
    /*
     * 次の台詞ファイルにスキップする
     */
    public void SkipToNext()
    {
        // With SEEK the cursor moves to the last line and ClickBoard runs, which only has effect
        // in WAIT; CHECKEND then returns to PROC and that final line runs. With 12 lines, iPo
        // becomes 11.
        if (String.Compare("SEEK",sSkipToNext) == 0)
        {// ゲームオーバーも含めて終了
            this.iPo = sData.Count - 1;
            ClickBoard();
        }
        else
        {
            // Otherwise the named file replaces the script, and the character display and the
            // board are reset for it.
            MTextReader text = GT.ReadFile(sSkipToNext);
            // A missing file is logged and the current script goes on.
            if (text.Array == null)
            {
                this.dumpPrint("SkipToNext"," GState.m_State : " + STATE_DSP( this.state ) + " , iPo( " + this.iPo + " ) ,  Error : ReadFile :  SkipToNext File Not Found :" + sSkipToNext);
                return;
            }
            SetTalk(text.Array);
            cCharaBalance.Reset();
            cTalkBoard.Reset();
            sSkipToNext = String.Empty;
        }
    }
    

	// Use this for initialization
	void Start ()
	{
		// The click marker starts hidden; each SetTalk hides it again.
		gClickTalkPoint.SetActive( false );
	}
	
	// Update is called once per frame
	void Update ()
	{

		// At most one script line runs per frame, and only in PROC; the other states just wait,
		// poll or decide.
		if (bWait == true) {

			return;
		}

        if (cCharaBalance.IsAnimWorking()) {
            //  立ち絵のアニメ中は次の処理に進まない
            return;        
        }

		switch (this.state) {
			
			case (int)STATE.PROC:
				
				string sDebug = "";
				
				// Running past the last line closes the talk through the controller, so an empty
				// script closes on its first frame.
				if (iPo >= sData.Count) {
					
					SendMSG2Ctrl ("Talk_Compleate", (int)STATE.CLOSE);

                    return;

                }
				for (int i = 0; i < sData [iPo].Length; i++) {
					
					sDebug += sData [iPo] [i] + " ";
				
				}
				
				// Cases that return below leave iPo unchanged, so the same line runs again later;
				// every case that breaks falls through to iPo++.
				switch( sData[iPo][0] )
                {
					
					case "CLOSE_LOADING":
                        // Waits until the minimum loading time has passed since the Loading mark,
                        // such as the one CHANGEROOM sets with GT.SetTime. A false result returns
                        // with iPo unchanged, so the check repeats every frame.
                        if ( GT.CompTime((int)GT.SETTIME.Loading, GlobalSetting.Config.Min_LoadingSec) == false ) {
							
							return;
                        
                        }
                        
                        SendMSG2Ctrl("CLOSE_LOADING",(int)STATE.CHECKEND);

						break;
					
					case "C_R":
						
						this.state = (int)STATE.CHECKEND;
						// Column 1 must be an integer; int.Parse throws on anything else.
						this.cCharaBalance.RotateChara(int.Parse(sData[iPo][1]));
                    
                        break;
                    
                    case "C_I":

                        // A fully transparent board background fades in first. The line is not
                        // consumed, so after the fade sets CHECKEND and PROC resumes, it runs
                        // again with alpha at 1 and goes on. The same check guards TALK and
                        // narration, but not C_IR.
                        if (gBG.GetComponent<CanvasGroup>().alpha == 0.0f)
                        {

                            // フェードイン処理
                            SetEffect("TEXTBOARD_FADEIN");
                            return;
                        }
                        
                        this.state = (int)STATE.CHECKEND;

                        // C_I passes 0 and C_IR passes 180 as the first argument, and both take
                        // columns 1 and 2 as the rest.
                        this.cCharaBalance.AddChara(0, sData[iPo][1], sData[iPo][2]);

                        break;
					
					case "C_IR":
						
						this.state = (int)STATE.CHECKEND;
						this.cCharaBalance.AddChara( 180 , sData[iPo][1] , sData[iPo][2] );
                    
                        break;
					
					case "C_O":
						
						this.state = (int)STATE.CHECKEND;
						this.cCharaBalance.DelChara( sData[iPo][1] , sData[iPo][2] );
                    
                        break;
					
					case "C_OA":
						
						this.state = (int)STATE.CHECKEND;
						this.cCharaBalance.DelChara();
                    
                        break;
					
					case "C_P":
						
						this.state = (int)STATE.CHECKEND;
						this.cCharaBalance.SetCharaPosition();
                    
                        break;
					
					case "EFFECT":
                        
                        // SetEffect handles only TEXTBOARD_FADEIN; any other name leaves the state
                        // at PROC, so the following line runs on the next frame without waiting.
                        SetEffect( sData[iPo][1] );

						break;

					case "TALK":
						
						if (gBG.GetComponent<CanvasGroup>().alpha == 0.0f)
                        {
						    
						    // フェードイン処理
                            SetEffect("TEXTBOARD_FADEIN");
						    return;
						}
						
						// The state becomes WAIT before the length check, so a line with fewer
						// than four columns is logged and the talk waits for a click with iPo
						// unchanged.
						this.state = (int)STATE.WAIT;
					
						if (sData[iPo].Length < 4 ) 
                        {
							
							this.dumpPrint("Update"," GState.m_State : " + STATE_DSP( this.state ) + " , iPo( " + this.iPo + " ) , Error: TALK Format Error " );
							return;
						
                        }
						
						// Column 3 is the board text, column 2 goes to cCharaBalance.Talk, and
						// column 1 is the name shown on the board.
						this.cTalkBoard.SetData( sData [iPo] [3] );
						this.cCharaBalance.Talk( sData [iPo] [2] );
						this.cTalkBoard.SetCharaName( sData [iPo] [1] );
                        
                        // The line is also handed to core.addTalk, with columns in the order 2, 1,
                        // 3, but only while the controller reports the SINARIO1 state.
                        if (((GameCtrl)GlobalSetting.core.GetController()).IsGameCtrlStateInSINARIO1())
                        {
                            GlobalSetting.core.addTalk(sData[iPo][2], sData[iPo][1], sData[iPo][3]);
                        }


						break;
					
					case "SETFACE":
						
						this.state = (int)STATE.CHECKEND;
						this.cCharaBalance.SetFace( sData[iPo][1] , sData[iPo][2] );
                    
                        break;
					
					case "GAME":
                        
                        // Only one mini-game object is kept: a previous one is destroyed before
                        // the prefab named by Prefab/Game/ plus column 1 is created under tGame.
                        if ( gGame != null ) 
                        {     
                            GameObject.Destroy(gGame);                
                        }

						gGame = GT.Instantiate ("Prefab/Game/" + sData[iPo][1] , sData[iPo][1] , this.tGame );

						// The loaded game is expected to report its outcome through SetGame.
						this.iGameResult = (int)GAMERESULT.PLAY;
						
						// Characters and board are hidden for the game and shown again only on a
						// COMP result.
						this.cCharaBalance.gameObject.SetActive( false );
						this.cTalkBoard.Reset();
						this.cTalkBoard.gameObject.SetActive( false );
                        
                        // iPo still advances after this case, so after COMP the line following
                        // GAME is the next to run.
                        this.SendMSG2Ctrl( "CallGame" , (int)STATE.GAME );

                        break;
					
					case "IF":
						
                        this.state = (int)STATE.CHECKEND;
						
						// Every flag from column 1 onward must pass CheckActFlag, and the first
						// failure closes the talk at once. For example, IF A B with B failing ends
						// the script there.
						for (int i = 1; i < sData[iPo].Length ;i++ )
                        {
							
							if ( GlobalSetting.core.CheckActFlag( sData[iPo][i] ) == false )
                            {
                            
								this.SendMSG2Ctrl ("Talk_Compleate", (int)STATE.CLOSE);

                                return;                            
							}                            
						}
						
                        break;
					
					case "SETF":
						
                        this.state = (int)STATE.CHECKEND;

						// Each flag whose ID equals column 1 gets the integer from column 2, so
						// duplicate IDs are all updated. With no match nothing changes, but the
						// data is still saved and ResetRoomItem is still sent.
						for (int i = 0 ; i < GlobalSetting.core.GD.Flag.Count ; i++ )
						{
							if ( GlobalSetting.core.GD.Flag[i].ID == sData[iPo][1] )
							{
								GlobalSetting.core.GD.Flag[i].ST = int.Parse( sData[iPo][2] );
							}
						}
						
						GlobalSetting.core.SaveUserData();
						
						SendMSG2Ctrl("ResetRoomItem",(int)STATE.CHECKEND);
						
                        break;
					
					case "GETITEM":
						
						// The controller receives GETITEM_ plus column 1, and SendMSG2Ctrl sets
						// CHECKEND; saving and the sound follow after the controller has handled
						// it. DELITEM works the same way without a sound.
						SendMSG2Ctrl("GETITEM_"+sData[iPo][1] ,(int)STATE.CHECKEND );
						GlobalSetting.core.SaveUserData();
						GlobalSetting.core.aAudio.PlaySE("12",4);
                    
                        break;
					
					case "DELITEM":
						
						SendMSG2Ctrl("DELITEM_"+sData[iPo][1],(int)STATE.CHECKEND );
						GlobalSetting.core.SaveUserData();
					
                        break;
					
					case "MUSIC":

						this.state = (int)STATE.CHECKEND;
						
						// Column 2 is parsed with the invariant culture, so 1.5 reads the same on
						// devices whose locale uses a decimal comma.
						GlobalSetting.core.aAudio.FadeIn( sData[iPo][1] , float.Parse( sData[iPo][2] , CultureInfo.InvariantCulture ) );
                    
                        break;
					
					case "MUSICSTOP":
						
						this.state = (int)STATE.CHECKEND;
						
						GlobalSetting.core.aAudio.StopMU();
                    
                        break;
					
					case "SE":
						
                        state = (int)STATE.CHECKEND;

						GlobalSetting.core.aAudio.PlaySE( sData[iPo][1] , float.Parse( sData[iPo][2] , CultureInfo.InvariantCulture ) );
                    
                        break;
					
					case "LIGHTOFF":
						
						this.state = (int)STATE.CHECKEND;
                        // 照明を落とす
						GlobalSetting.core.GD.isRoomLightOn = false;
						SendMSG2Ctrl("LIGHTOFF",(int)STATE.CHECKEND);
                    
                        break;
					
					case "LIGHTON":
						
						this.state = (int)STATE.CHECKEND;
                        // 照明をつける
						GlobalSetting.core.GD.isRoomLightOn = true;
						SendMSG2Ctrl("LIGHTON",(int)STATE.CHECKEND);
                    
                        break;
                    
                    case "BGIN0":
                        this.state = (int)STATE.CHECKEND;
						// BGIN0 shows the background with no tween: BG_BLACK only makes the black
						// layer opaque, and any other name sets that image and calls Fade(1)
						// directly.
						if ( sData[iPo][1] == "BG_BLACK" )
						{
							this.cBG2.SetBlackAlpha(1);
						}
						else
						{
							this.cBG2.SetBG( sData[iPo][1] );
							this.cBG2.Fade( 1 );
						}
						
						this.SetBG2Active( true );
						this.cTalkBoard.Reset();
						this.cTalkBoard.SetVisible( false );
                    
                        break;
                    
                    case "IMG_PROCESS":
                        // 画面画像制御
                        this.state = (int)STATE.EFFECT;
                        // BG2.SetBGは呼ばない
                        this.SetImageProcess( sData[iPo] );
                    
                        break;
                    
					case "BGIN":
						
						this.state = (int)STATE.EFFECT;
						this.cBG2.gameObject.SetActive( true );
						this.cBG2.SetBG( sData[iPo][1] );
						// Fades cBG2 from 0 to 1 over Config.BG2FadeIn seconds through
						// updateBG2FadeIn. EFFECT holds the script until the callback sets
						// CHECKEND, makes the black layer opaque and keeps cBG2 active.
						LeanTween.value(this.gameObject, updateBG2FadeIn, 0.0f,1.0f,GlobalSetting.Config.BG2FadeIn).setEase(LeanTweenType.linear).setOnComplete( ()=>{
							
							this.state = (int)STATE.CHECKEND;
							this.cBG2.SetBlackAlpha(1);
							this.SetBG2Active( true );

						});
						this.cTalkBoard.Reset();
						this.cTalkBoard.SetVisible( false );
					
                        break;
					
					case "BGOUT":
						
						this.state = (int)STATE.EFFECT;
						// BGOUT fades from 1 back to 0, and unlike BGIN and BG_NONE it hides the
						// board without resetting it.
						LeanTween.value(this.gameObject, updateBG2FadeIn, 1.0f,0.0f,GlobalSetting.Config.BG2FadeIn).setEase(LeanTweenType.linear).setOnComplete( ()=>{
							
							this.state = (int)STATE.CHECKEND;
						});
						this.cTalkBoard.SetVisible( false );
					
                        break;
					
					case "BG_NONE":
						
						this.state = (int)STATE.EFFECT;
						
						// BG_NONE clears the black layer first, then fades out the same way as
						// BGOUT.
						this.cBG2.SetBlackAlpha(0);
						LeanTween.value(this.gameObject, updateBG2FadeIn,1.0f,0.0f,GlobalSetting.Config.BG2FadeIn).setEase(LeanTweenType.linear).setOnComplete( ()=>{
							
							this.state = (int)STATE.CHECKEND;
							
						});
						this.cTalkBoard.Reset();
						this.cTalkBoard.SetVisible( false );

						break;
					
                    case "NEXT":
                        // 次に読み込むファイルの名前をセットしておく
                        sSkipToNext = sData[iPo][1];
                        break;
					
					// Adds columns 1 and 2 to the game notes and saves at once; the state stays
					// PROC, so the next line follows on the next frame.
					case "NOTE":
						GlobalSetting.core.GD.AddNote( sData[iPo][1] , sData[iPo][2] );
						GlobalSetting.core.SaveUserData();
                    
                        break;
					
					case "EVENT":
						
						// Replaces the current script and returns before iPo++, because SetTalk
						// has already reset iPo to 0 for the new lines. A missing file is logged
						// and the line is passed over.
						MTextReader text = GT.ReadFile(sData[iPo][1]);
						if (text.Array == null) {
							this.dumpPrint("Update"," GState.m_State : " + STATE_DSP( this.state ) + " , iPo( " + this.iPo + " ) ,  Error : ReadFile :  EVENT File Not Found :" + sData[iPo][1]);
							break;
						}
						SetTalk(text.Array);
						this.cCharaBalance.Reset();
						this.cTalkBoard.Reset();
						
						return;
					
					// Closes the talk without advancing iPo.
					case "TO_SEEK":
                        
                        SendMSG2Ctrl("Talk_Compleate", (int)STATE.CLOSE);

                        return;
                    
					case "RESETROOMITEM":
                        
                        SendMSG2Ctrl("ResetRoomItem", (int)STATE.CHECKEND);

						break;
					
					// Marks the loading start for a later CLOSE_LOADING check, moves to the room
					// in column 1, adds one to TimePo, and resets the sub-room and room state
					// before the controller changes rooms; the talk then closes.
					case "CHANGEROOM":
						
						GT.SetTime((int)GT.SETTIME.Loading);

						GlobalSetting.core.GD.RoomID = int.Parse(sData[iPo][1]);

						GlobalSetting.core.GD.TimePo++;

						GlobalSetting.core.GD.SubRoomID = 0;
						
						GlobalSetting.core.GD.RoomST = 0;
						
						SendMSG2Ctrl("ChangeRoom",(int)STATE.CLOSE);

                        break;
					
					// END and GAMEOVER send different messages, but both close the talk.
					case "END":
						
						SendMSG2Ctrl ("Talk_Compleate", (int)STATE.CLOSE);
                    
                        break;
					
					case "GAMEOVER":
						
						SendMSG2Ctrl("Game_Over",(int)STATE.CLOSE);
                    
                        break;
					
					// Any unknown column 0 is shown as narration: that column becomes the board
					// text with a blank name, and the rest of the line is ignored.
					default:
						
						if (gBG.GetComponent< CanvasGroup >().alpha == 0.0f)
                        {
						    
						    // フェードイン処理
							SetEffect("TEXTBOARD_FADEIN");
							return;
						}
						
						this.state = (int)STATE.WAIT;
						this.cTalkBoard.SetData( sData[iPo][0] );
						this.cTalkBoard.SetCharaName( " " );
                        break;
				
				}

				// Reached only by cases that break. It advances even when the state is now EFFECT,
				// WAIT or GAME, so resuming goes on at the following line.
				this.iPo++;
			
				break;
			
			// GAME re-checks iGameResult every frame, so a SetGame call takes effect on the next
			// Update.
			case (int)STATE.GAME:
	
				switch( this.iGameResult )
                {
				
                    case (int)GAMERESULT.PLAY:
					
            			break;
				
				    // COMP destroys the game object, shows the characters and board again, and
				    // lets CHECKEND pick the next line.
				    case (int)GAMERESULT.COMP:
				    	
				    	this.state = (int)STATE.CHECKEND;
				    	
				    	// ゲームでイベント発生してTueeTalkも無いときにStateがGAMEになったままなので戻す
		                UnityEngine.Object.Destroy( gGame );

		                this.cCharaBalance.gameObject.SetActive( true );
		                this.cTalkBoard.gameObject.SetActive( true );
				    	
				    	break;
				    
				    case (int)GAMERESULT.FAIL:
				    	// FAILなら何もしない(選択肢を選ばすTALKで待つ)
				    	break;
				    
				    // CANCEL closes the talk straight from the game.
				    case (int)GAMERESULT.CANCEL:
				        
				        this.SendMSG2Ctrl("Talk_Compleate",(int)STATE.CLOSE);
				        
				        break;
				
				}

				break;
			
			case (int)STATE.WAIT:
				
				break;
				
			// A finished step either closes the talk, when iPo is past the last line, or returns
			// to PROC for the next one.
			case (int)STATE.CHECKEND:
				
				if (this.iPo >= this.sData.Count )
                {
                    this.SendMSG2Ctrl("Talk_Compleate",(int)STATE.CLOSE);
                }
                else
                {
					this.state = (int)STATE.PROC;
                }
                
                break;
			
		}



	}

    /*
     * 画像アルファ値設定
     */
    public void setSpriteAlpha( float val )
    {
        // Tween callback for image alpha. It reads oImgObject on every call, so a tween still
        // running acts on whichever image the latest IMG_PROCESS selected, and it changes only the
        // alpha of the Image color.
        if (oImgObject == null)
             return;
        
        Color col = oImgObject.GetComponent<Image>().color;

        col.a = val;

        oImgObject.GetComponent<Image>().color = col;       
    }
    
    /*
     * 画像加工
     */
    public void SetImageProcess( string[] sProcess )
    {
        // Handles a line of the form IMG_PROCESS, process, image name, arguments. Update has
        // already set EFFECT; each rejected or finished step sets CHECKEND to release it, either
        // at once or from a tween callback. Images are cached by name under the cBG2 object.
        bool isNew = true;
        
        // A line too short, or with no process or image name, ends the step at once.
        if ( sProcess.Length < 3 )
        {
            state = (int)STATE.CHECKEND;
            return;
        }
        
        // 加工処理
        string process = sProcess[1];

        Debug.Log("IMG_PROCESS  :" + process );
        
                
        // A process name shorter than two characters ends the step.
        if ( process == null || process.Length < 2 )
        {
            state = (int)STATE.CHECKEND;
            return;
        }
        
        
        // 画像ファイル名
        string sImgName = sProcess[2];
        
        if ( sImgName == null || sImgName.Length < 1 )
        {
            state = (int)STATE.CHECKEND;
            return;
        }

        Debug.Log("sImgName  :" + sImgName );
        
        
        // 既存のオブジェクトかどうかを判定
        if ( imgDictionary.ContainsKey( sImgName ) )
        {
            // 既存の場合
            oImgObject = imgDictionary[ sImgName ];
            // A cached image is parented under cBG2 again and shown, and it keeps its earlier
            // position and size.
            oImgObject.transform.SetParent( cBG2.gameObject.transform );            
            
            oImgObject.SetActive(true);
            
            isNew = false;                                                                        
        }
        else
        {
            // 新規の場合
            
            Sprite oSprite = ResourceTool.ImgPrefab.loadSprite(IMG_PATH +"/" + sImgName );

            Debug.Log("oSprite :" + oSprite );
            
            // A new image loads its sprite from Pic/Img plus the name, and it is created and
            // cached before the process arguments are checked, so a rejected line still leaves it
            // in imgDictionary.
            oImgObject = new GameObject();

            oImgObject.name = sImgName;

            //set this.gameObject is the child of the parent.
            oImgObject.transform.SetParent( cBG2.gameObject.transform );
                        
            Image i = oImgObject.AddComponent<Image>();                                                    
            i.overrideSprite = oSprite;
            
            // 新規オブジェクトは辞書に追加
            imgDictionary.Add( sImgName , oImgObject );
        }

        Debug.Log("isNew  :" + isNew );
        Debug.Log("oImgObject  :" + oImgObject );

        if ( this.oImgObject == null )
        {
             return;
        }
        
        // Defaults for the cases below; each case overwrites the ones it uses.
        int x = 0;
        int y = 0;
        int ix = 0; // x
        int iy = 0; // y
        int iw = 0; // width
        int ih = 0; // height
        /*
         * Alpha変化
         */
        float alphaFrom = 0.0f;
        float alphaTo = 0.0f;
        
        /*
         * 拡大率
         */
        float zoomfrom = 0.0f;
        float zoomto = 0.0f;
        float xZoom = 0.0f;
        float yZoom = 0.0f;

        float fTime = 1.0f;
        
        switch( process )
        {
            // ON takes exactly 10 columns: x, y, width, height, alpha from, alpha to and seconds.
            // Position and size are applied only to a new image, while a reused one keeps its
            // place and only fades.
            case "ON":
                /*
                 * 画像を表示させる
                 * 
                 * 座標、大きさ
                 * Alpha変化
                 * 時間
                 */
                
                // 引数チェック
                if (sProcess.Length != 10 )
                {
                    state = (int)STATE.CHECKEND;
                    return;
                }
                
                // A value that fails to parse ends the step with CHECKEND and starts no tween.
                try
                {
                    x = int.Parse(sProcess[3]);
                    y = int.Parse(sProcess[4]);

                    iw = int.Parse(sProcess[5]);
                    ih = int.Parse(sProcess[6]);

                    alphaFrom = float.Parse(sProcess[7]);
                    alphaTo = float.Parse(sProcess[8]);

                    fTime = float.Parse(sProcess[9]);
                                                           
                }
                catch(System.Exception)
                {
                    state = (int)STATE.CHECKEND;
                    break;
                }
                
                Debug.Log("alphaFrom :" + alphaFrom );
                Debug.Log("alphaTo :" + alphaTo );
                Debug.Log("fTime :" + fTime );
                
                if ( isNew == true )
                {
                    // 新規オブジェクトの反映
                    // 座標反映
                    oImgObject.transform.localPosition = new Vector3( x , y , 0 );

                    // 大きさ反映
                    oImgObject.transform.localScale = new Vector3( 1 , 1 , 1 );
                    (oImgObject.transform as RectTransform).sizeDelta = new Vector2(iw,ih);
                }
                // Alpha変化
                LeanTween.value( oImgObject , setSpriteAlpha , alphaFrom , alphaTo , fTime ).setEase(LeanTweenType.linear).setOnComplete( ()=>{                    
                     // 終了処理
                     state = (int)STATE.CHECKEND;
                }) ;                
                
                break;
                                
            // OFF takes exactly 6 columns: alpha from, alpha to and seconds. When the fade ends,
            // the image is deactivated but stays cached for a later ON.
            case "OFF":
                /*
                 * 画像を非表示にする
                 * Alpha変化
                 * 
                 * 時間
                 */
                if ( sProcess.Length != 6 )
                {
                    state = (int)STATE.CHECKEND;
                    return;
                }
                try
                {                    
                    alphaFrom = float.Parse(sProcess[3]);
                    alphaTo = float.Parse(sProcess[4]);

                    fTime = float.Parse(sProcess[5]);
                                                           
                }
                catch(System.Exception)
                {
                    state = (int)STATE.CHECKEND;
                    break;
                }

                // Alpha変化
                LeanTween.value( oImgObject , setSpriteAlpha , alphaFrom , alphaTo , fTime ).setEase(LeanTweenType.linear).setOnComplete( ()=>{
                     // 終了処理
                     state = (int)STATE.CHECKEND;
                     oImgObject.SetActive( false ); // 非表示
                }) ;                

                break;
                
            case "DELETE":
                /*
                 * 画像を削除する
                 */
                oImgObject.SetActive(false);
                // The cache entry is removed before the object is destroyed, so a later line with
                // the same name builds a fresh object.
                imgDictionary.Remove( sImgName );
                Destroy( oImgObject );
                state = (int)STATE.CHECKEND;
                break;
                
            // MOVE takes exactly 8 columns: target x, target y, x scale, y scale and seconds. It
            // only animates an image that was already cached, and for a new one the step ends at
            // once.
            case "MOVE":
                /*
                 *　画像を移動させる
                 * 
                 * 座標変化 x1 y1 -> x2 y2
                 * 拡大率　p1 p2 
                 * 時間
                 */
                if ( sProcess.Length != 8 )
                {
                    state = (int)STATE.CHECKEND;
                    return;
                }
                
                try
                {
                    ix = int.Parse(sProcess[3]);
                    iy = int.Parse(sProcess[4]);

                    xZoom = float.Parse(sProcess[5]);
                    yZoom = float.Parse(sProcess[6]);

                    fTime = float.Parse(sProcess[7]);
                                                           
                }
                catch(System.Exception)
                {
                    state = (int)STATE.CHECKEND;
                    break;
                }
                
                Debug.Log("iXTo :" + ix );
                Debug.Log("iYTo :" + iy );
                Debug.Log("fxScale :" + xZoom );
                Debug.Log("fyScale :" + yZoom );
                Debug.Log("fTime :" + fTime );

                if ( isNew == true )
                {
                    state = (int)STATE.CHECKEND;
                    return;
                }
                
                LeanTween.scale( oImgObject , new Vector3( xZoom , yZoom , 1 ) , fTime ).setEase(LeanTweenType.linear);
                // Scale and move run for the same time, and only the move tween's callback ends
                // the step.
                LeanTween.moveLocal( oImgObject, new Vector3( ix , iy , 0 ) , fTime ).setEase(LeanTweenType.linear).setOnComplete(()=>{
                    // 終了処理
                    state = (int)STATE.CHECKEND;
                   
                });

                break;  
                
            // SCALE takes exactly 6 columns: x scale, y scale and seconds. Like MOVE, it ends at
            // once for a new image.
            case "SCALE":
                /*
                 * 画像を拡大縮小させる
                 * 
                 * 縦横比 xxxパーセント〜yyyパーセント
                 * 時間
                 */
                if ( sProcess.Length != 6 )
                {
                    state = (int)STATE.CHECKEND;
                    return;
                }
                
                try
                {
                    xZoom = float.Parse(sProcess[3]);
                    yZoom = float.Parse(sProcess[4]);
                    fTime = float.Parse(sProcess[5]);
                                                           
                }
                catch(System.Exception)
                {
                    state = (int)STATE.CHECKEND;
                    break;
                }
                
                Debug.Log("fxScale :" + xZoom );
                Debug.Log("fyScale :" + yZoom );
                Debug.Log("fTime :" + fTime );

                if ( isNew == true )
                {
                    state = (int)STATE.CHECKEND;
                    return;
                }                
                LeanTween.scale( oImgObject , new Vector3( xZoom , yZoom , 1 ) , fTime ).setEase(LeanTweenType.linear).setOnComplete(()=>{
                    // 終了処理
                    state = (int)STATE.CHECKEND;
                   
                });

                break;                
                
            // ZOOM_FADE takes exactly 12 columns: x, y, width, height, alpha from and to, scale
            // from and to, and seconds. It sets position and size whether the image is new or not.
            case "ZOOM_FADE":
                /*
                 *　画像を移動、拡大させ、アルファ値も変化させる
                 * 
                 * 座標、大きさ
                 * 拡大率　p1 p2 
                 * Alpha変化
                 * 
                 * 時間
                 */
                
                // 引数チェック
                if (sProcess.Length != 12 )
                {
                    state = (int)STATE.CHECKEND;
                    return;
                }
                
                try
                {
                    x = int.Parse(sProcess[3]);
                    y = int.Parse(sProcess[4]);

                    iw = int.Parse(sProcess[5]);
                    ih = int.Parse(sProcess[6]);

                    alphaFrom = float.Parse(sProcess[7]);
                    alphaTo = float.Parse(sProcess[8]);
                    
                    zoomfrom = float.Parse(sProcess[9]);
                    zoomto = float.Parse(sProcess[10]);

                    fTime = float.Parse(sProcess[11]);
                                                           
                }
                catch(System.Exception)
                {
                    state = (int)STATE.CHECKEND;
                    break;
                }

                Debug.Log("alpha From :" + alphaFrom +"   ,  To :" + alphaTo );
                Debug.Log("scale From :" + zoomfrom +"   ,  To :" + zoomto );
                Debug.Log("fTime :" + fTime );
                
                // 座標、大きさ反映
                oImgObject.transform.localPosition = new Vector3( x , y , 0 );

                // The scale is uniform on all axes; for example, 0.5 to 1.0 grows the image from
                // half to full size, and the alpha tween's callback ends the step.
                oImgObject.transform.localScale = new Vector3( zoomfrom , zoomfrom , zoomfrom );
                (oImgObject.transform as RectTransform).sizeDelta = new Vector2(iw,ih);
                
                LeanTween.scale( oImgObject , new Vector3( zoomto , zoomto , zoomto ) , fTime ).setEase(LeanTweenType.linear);
                LeanTween.value( oImgObject , setSpriteAlpha , alphaFrom , alphaTo , fTime ).setEase(LeanTweenType.linear).setOnComplete( ()=>{                    
                     // 終了処理
                     state = (int)STATE.CHECKEND;
                }) ;                
                
                
                break;
                    
            case "STOP":
                // 実行中の画像加工処理をすべて止める
                LeanTween.pauseAll();
                // pauseAll and reset act on every LeanTween tween, not only overlay images, so
                // background and board fades stop too; the step ends here without waiting.
                LeanTween.reset();
                state = (int)STATE.CHECKEND;
                break;

            // An unknown process ends the step with no change.
            default:
                state = (int)STATE.CHECKEND;
                break;
            

        }
        
    }

	/// <summary>
	/// Stores a GAMERESULT value as an int, which Update reads only while in GAME state.
	/// </summary>
	public void SetGame ( int st ) {

		iGameResult = st;
	
	}
	
	
	/// <summary>
	/// The message travels as the name of a temporary GameObject handed to BTNProc, and the longer
	/// constructor name is replaced by msg alone. The state is written after BTNProc returns, so st
	/// replaces any state set during that call.
	/// </summary>
	private void SendMSG2Ctrl (string msg , int st)
	{
		GameObject gSend = new GameObject("SendMSG2Ctrl.."+msg+".."+st);
		gSend.name = msg;
		GlobalSetting.core.GetController().BTNProc(gSend);
		state = st;
		Destroy(gSend);
	}

	public void SetEvent (string eventID)
	{
		// Event scripts are looked up under TextFile/Text/Event. If the file is missing, this logs
		// the error and sets an empty script, so the talk closes and seeking goes on.
		MTextReader text = GT.ReadFile("TextFile/Text/Event/" + eventID);
		if (text.Array == null) {
			
			this.dumpPrint("Update"," GState.m_State : " + STATE_DSP( this.state ) + " , iPo( " + this.iPo + " ) ,  Error : ReadFile :  SetEvent File Not Found :TextFile/Text/Event/" + eventID);
			SetTalk(new string[0][]);

        }else{
			
			SetTalk(text.Array);
		
		}
		
	}
	
	public void SetEffect (string command)
	{
		switch (command)
        {
            
            // 台詞ボード表示を伴うfadeinの時はコレを使う。
            // フェードイン中は次の処理に進まない。
            case "TEXTBOARD_FADEIN":
                
                this.state = (int)STATE.EFFECT;
				// The board background's CanvasGroup fades from 0 to 1 in 0.3 seconds; the
				// callback sets CHECKEND, then makes the board visible.
				LeanTween.value(this.gameObject, updateBGFadeIn,0.0f,1.0f,0.3f).setEase(LeanTweenType.linear).setOnComplete(()=> {
                    
                    EffectEnd();
                    this.cTalkBoard.SetVisible(true);
				
                
                });
                
                
                break;
       	}
	}
	
	/// <summary>
	/// LeanTween value callback used by the cBG2 fades in BGIN, BGOUT and BG_NONE.
	/// </summary>
	void updateBG2FadeIn( float val )
	{
		this.cBG2.Fade(val);
	}
	public void updateBGFadeIn( float val )
	{
		
		// 背景画像のアルファ値を変更する
		gBG.GetComponent< CanvasGroup >().alpha = val;
	}
	
	/// <summary>
	/// Sets CHECKEND, releasing EFFECT so that Update resumes the script.
	/// </summary>
	public void EffectEnd()
	{
		state = (int)STATE.CHECKEND;
	}
	
	/*
	 * 背景画像の表示を切り替える
	 */
	public void SetBG2Active( bool set )
	{
		this.cBG2.gameObject.SetActive( set );
	}
	
	/*
	 * 次の台詞ファイルの内容で台詞をSetする。
	 */
	public void SetTalk ( string[][] data )
	{
        sSkipToNext = String.Empty;
	    sData.Clear();

		for (int i = 0; i < data.Length; i++) {

            sData.Add( data[i] ); 
		
		}

		this.iPo = 0;
		this.state = (int)STATE.PROC;

		gClickTalkPoint.SetActive( false );
	}
	
	/// <summary>
	/// Runs one string as a single-line script: a plain sentence reaches the default case and shows
	/// as narration, while a command word such as END is executed.
	/// </summary>
	public void SetTalk (string data)
	{

		gClickTalkPoint.SetActive( false );
        sSkipToNext = String.Empty;
		sData.Clear();
        string[] tmp = new string[1];
        tmp[0] = data;
        sData.Add( tmp );
		this.iPo = 0;
		this.state = (int)STATE.PROC;
		
	}

	/*
	 * 台詞送りの決まりごと
	 * 
	 * WAITの時：台詞ボードにTalk.setされていて次の処理を待機してる時
	 * 
	 * CHECKENDの時：次の処理を進めていい時
	 * 
	 */	
	public void ClickTalk ()
	{

		// Clicks are ignored entirely while loading, with no sound; otherwise the click sound
		// plays even when the board refuses the click.
		if (GlobalSetting.core.isLoading)
		{
			//  読込中は操作させない
			return;
		}
		
		if (IsAcceptClick())
		{
            ClickBoard();
		}
		
		GlobalSetting.core.aAudio.PlaySE("1",1.0f);
		
	}
    
	public void ClickTalkSkip()
	{
	    if ( IsAcceptClick() )
        {
         	// A length over 1 means a NEXT target or SEEK is pending; an empty value falls back to
         	// a normal advance.
         	if (sSkipToNext.Length > 1)
            {
                // true:次の台詞ファイルに行く
                SkipToNext(); 
            }
            else
            {
                // 今の台詞ファイルを進める
                ClickBoard();                
            }
		}
		
		GlobalSetting.core.aAudio.PlaySE("1",1.0f); 
	}

	public void ClickBoard () {
		
		// Only WAIT reacts to clicks; clicks during PROC, EFFECT or GAME are dropped, not queued.
		if (state == (int)STATE.WAIT) {

			state = (int)STATE.CHECKEND;
			
		
		}
	} 
    public bool IsAcceptClick()
    {
       
        return this.cTalkBoard.GetClick();
    
    }

	private void dumpPrint( string sTag , string slog )
	{
		// Each log line is prefixed with the current room and sub-room from the game data.
		GlobalSetting.core.Print("########> TalkSys [" + sTag + "]  , Room( "+ GlobalSetting.core.GD.RoomID.ToString() + " _ " + GlobalSetting.core.GD.SubRoomID +" )" +  slog);
	}
}
