/*
 * Drives the title screen: Start hides every panel and fades iBG's alpha from 0 to 1 over
 * Config.TitleSec, and GameStart then shows the main panel. Settings handlers write music,
 * sound-effect and text-speed state into GlobalSetting.core and slide a marker object to x 125,
 * 210 or 300 to show the chosen option. A hidden room-choice panel opens after enough clicks on
 * three buttons and starts a chosen room and sub-room from two dropdowns. Game start goes through
 * core.StartGame with 1 for a new game and 2 to continue.
 */
using UnityEngine;
using UnityEngine.UI;



public class Title : Link_Base {
	public RawImage iBG;
	public GameObject gPanel;
	public GameObject gSetting;
	public GameObject gReplayNewGame;
	public GameObject gRoomChoice;

	public GameObject gSetBTN1 ;
	public GameObject gSetBTN2;
	public GameObject gSetBTN3 ;
	public GameObject gNewGameBtn;
	public GameObject gContenuGameBtn;

	public Dropdown myDropdown;
	public Dropdown myDropdownSub;

	public Text oVersionText;

	void Start () {

        // The main panel stays hidden until the fade completes and GameStart runs.
        gPanel.SetActive (false);
		gSetting.SetActive (false);
		gReplayNewGame.SetActive (false);
		gRoomChoice.SetActive (false);

		// start game
		LeanTween.value(this.gameObject,Alpha,0,1,GlobalSetting.Config.TitleSec).setOnComplete(GameStart);

		// These counters build up across RoomChocie calls and are reset only here.
		iRoomChoiceClick1 =
		iRoomChoiceClick2 =
			iRoomChoiceClick3 = 0;

		string text = Application.version;
		// The version label is written only when a Text is assigned, shown as "LITE(" plus the
		// application version plus ")".
		if (oVersionText != null) {
            oVersionText.text = "LITE(" + text + ")";
        }
	}

	/// <summary>
	/// LeanTween callback for the fade; Color is a struct, so it is copied, its alpha changed, and
	/// assigned back.
	/// </summary>
	void Alpha( float aa )
	{
		Color color = iBG.color;
		color.a = aa;
		iBG.color = color;
	}

	/// <summary>
	/// Dropdown positions map to ids through the arrays in the same order RoomChocie added them,
	/// e.g. the third room option gives room 5 and the last sub option gives 99.
	/// </summary>
	public void OnRoomChocie(){
		int idxRoom = iRoomList [myDropdown.value];
		int subRoom = iSubRoomList[myDropdownSub.value];
		GlobalSetting.core.StartGameWithChoiceRoom (idxRoom, subRoom);
	}
		

	/// <summary>
	/// Entry i here is option i of myDropdown, so reordering changes which room each option starts.
	/// </summary>
	int[] iRoomList =new int[]{
		1, 8, 5, 4, 9, 10, 12, 2, 11, 13, 3,
		14, 15, 16, 17, 18, 19, 23, 24, 20, 25, 26
	};

    /// <summary>
    /// Entry i here is option i of myDropdownSub.
    /// </summary>
    int[] iSubRoomList = new int[]{
		0, 1, 2, 3, 4, 5, 6, 99
	};

	#region button


	int iRoomChoiceClick1;
	int iRoomChoiceClick2;
	int iRoomChoiceClick3;

	/// <summary>
	/// Any idx outside 1 to 3 counts nothing but still runs the check below. The panel opens only
	/// once the counters reach 20, 20 and 2; since they are never lowered, every later click
	/// reopens it and rebuilds the options.
	/// </summary>
	public void RoomChocie( int idx ){

		switch (idx) {
		case 1:
			iRoomChoiceClick1 += 1;
			break;
		case 2:
			iRoomChoiceClick2 += 1;
			break;
		case 3:
			iRoomChoiceClick3 += 1;
			break;
		}

		// enable choice room choice
		if (iRoomChoiceClick1 < 20 ||
			iRoomChoiceClick2 < 20 ||
			iRoomChoiceClick3 < 2) {
			return;
		}

		gPanel.SetActive (false);
		gSetting.SetActive (false);
		gReplayNewGame.SetActive (false);
		gRoomChoice.SetActive (true);

		// Clearing first keeps repeated openings from duplicating entries; each option's text is
		// the id number itself.
		myDropdown.ClearOptions ();
		foreach(int value in iRoomList){
			myDropdown.options.Add (new Dropdown.OptionData (value+""));
		}
		myDropdownSub.ClearOptions ();
		foreach(int value in iSubRoomList){
			myDropdownSub.options.Add (new Dropdown.OptionData (value+""));
		}
	}
	#endregion

	#region PanelMain
	/// <summary>
	/// Fade-completion callback; New Game always shows, and Continue shows only when core.isNewGame
	/// is false.
	/// </summary>
	private void GameStart()
	{
		gPanel.SetActive (true);
		gReplayNewGame.SetActive (false);
		if (GlobalSetting.core.isNewGame) {
			gNewGameBtn.SetActive (true);
			gContenuGameBtn.SetActive (false);
		} else {
			gNewGameBtn.SetActive (true);
			gContenuGameBtn.SetActive (true);
		}
	}

	public void ExitGame()
	{
		Application.Quit();
	}
	#endregion
	#region PanelSet

	/// <summary>
	/// Returns from settings to the main panel with the click sound.
	/// </summary>
	public void Back()
	{
		gPanel.SetActive (true);
		gSetting.SetActive (false);
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// The core speed and the gSetBTN3 marker change only when the speed differs; the click sound
	/// plays either way. Slow, normal and fast use x 125, 210 and 300, matching Setup.
	/// </summary>
	public void DspTextSlow()
	{
		
		GlobalSetting.core.Print ("DspTextSlow("+GlobalSetting.core.GetTextSpeed()+").................................");
		if (GlobalSetting.core.GetTextSpeed () != (int)GlobalSetting.TEXT_SPEED.SLOW)
		{
			GlobalSetting.core.SetTextSpeed ((int)GlobalSetting.TEXT_SPEED.SLOW);
			Vector2 vec = gSetBTN3.transform.localPosition;
			vec.x = 125;
			gSetBTN3.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void DspTextNormal()
	{
		
		GlobalSetting.core.Print ("DspTextNormal("+GlobalSetting.core.GetTextSpeed()+").................................");
		if (GlobalSetting.core.GetTextSpeed () != (int)GlobalSetting.TEXT_SPEED.NORMAL) {
			GlobalSetting.core.SetTextSpeed ((int)GlobalSetting.TEXT_SPEED.NORMAL);
			Vector2 vec = gSetBTN3.transform.localPosition;
			vec.x = 210;
			gSetBTN3.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void DspTextFast()
	{

		
		GlobalSetting.core.Print ("DspTextFast("+GlobalSetting.core.GetTextSpeed()+").................................");
		if (GlobalSetting.core.GetTextSpeed () != (int)GlobalSetting.TEXT_SPEED.FAST)
		{
			GlobalSetting.core.SetTextSpeed ((int)GlobalSetting.TEXT_SPEED.FAST);
			Vector2 vec = gSetBTN3.transform.localPosition;
			vec.x = 300;
			gSetBTN3.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// bMU is set before PlayMU, and the gSetBTN1 marker moves to 125 for on; MusicOff uses 210.
	/// </summary>
	public void MusicOn()
	{
		if (!GlobalSetting.core.aAudio.bMU) {
			GlobalSetting.core.aAudio.bMU = true;
			GlobalSetting.core.aAudio.PlayMU ();
			Vector2 vec = gSetBTN1.transform.localPosition;
			vec.x = 125;
			gSetBTN1.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void MusicOff()
	{
		if (GlobalSetting.core.aAudio.bMU) {
			GlobalSetting.core.aAudio.bMU = false;
			GlobalSetting.core.aAudio.StopMU ();
			Vector2 vec = gSetBTN1.transform.localPosition;
			vec.x = 210;
			gSetBTN1.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// Only the bSE flag and the gSetBTN2 marker change here; no sound is started besides the
	/// click.
	/// </summary>
	public void SEOn()
	{
		if (!GlobalSetting.core.aAudio.bSE) {
			GlobalSetting.core.aAudio.bSE = true;
			Vector2 vec = gSetBTN2.transform.localPosition;
			vec.x = 125;
			gSetBTN2.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void SEOff()
	{
		if (GlobalSetting.core.aAudio.bSE) {
			GlobalSetting.core.aAudio.bSE = false;
			Vector2 vec = gSetBTN2.transform.localPosition;
			vec.x = 210;
			gSetBTN2.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}
	#endregion
	#region PanelRe

	/// <summary>
	/// Closes the confirmation and returns to the main panel.
	/// </summary>
	public void CancleReNewGame()
	{
		GlobalSetting.core.aAudio.PlaySE ("1");
		gPanel.SetActive (true);
		gSetting.SetActive (false);
		gReplayNewGame.SetActive (false);
	}

	/// <summary>
	/// StartGame(1) is called before the music stops and the click plays.
	/// </summary>
	public void OkReNewGame()
	{
		GlobalSetting.core.StartGame (1);
		GlobalSetting.core.aAudio.StopMU ();
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// With core.isNewGame set the game starts at once; otherwise gReplayNewGame is shown instead
	/// of starting.
	/// </summary>
	public void NewGame()
	{
		if (GlobalSetting.core.isNewGame) {
			GlobalSetting.core.aAudio.StopMU ();
			OkReNewGame ();
		}else {
			gPanel.SetActive (false);
			gSetting.SetActive (false);
			gReplayNewGame.SetActive (true);
		}

	}

	/// <summary>
	/// Continue path: stops the title music, then StartGame(2).
	/// </summary>
	public void Contenu()
	{
		GlobalSetting.core.aAudio.PlaySE ("1");
		
		//	Contenu Song   close
		GlobalSetting.core.aAudio.StopMU ();

		GlobalSetting.core.StartGame (2);
	}

	/// <summary>
	/// Opens settings and moves each marker to the current state on every open. isOpen is always
	/// true, so each else-if acts as a plain else. A text speed outside the three cases leaves
	/// gSetBTN3 where it was.
	/// </summary>
	public void Setup(){
		bool isOpen = true;
		gPanel.SetActive (false);
		gSetting.SetActive (true);

		Vector2 vec = gSetBTN1.transform.localPosition;
		bool musicIsOpen = GlobalSetting.core.aAudio.bMU;
		if (!musicIsOpen) {
			vec.x = 210;
			gSetBTN1.transform.localPosition = vec;
		}else if (musicIsOpen == isOpen)
		{
			vec.x = 125;
			gSetBTN1.transform.localPosition = vec;
		}

		vec = gSetBTN2.transform.localPosition;
		bool se = GlobalSetting.core.aAudio.bSE;
		if (!se){
			vec.x = 210;
			gSetBTN2.transform.localPosition = vec;
		}else if (se == isOpen)
		{
			vec = gSetBTN2.transform.localPosition;
			vec.x = 125;
			gSetBTN2.transform.localPosition = vec;
		}
		GlobalSetting.core.Print ("Setup DspTextSpeed("+GlobalSetting.core.GetTextSpeed()+").................................");
		vec = gSetBTN3.transform.localPosition;
		switch (GlobalSetting.core.GetTextSpeed()) {
		case (int)GlobalSetting.TEXT_SPEED.SLOW:
			vec.x = 125;
			gSetBTN3.transform.localPosition = vec;
			break;
		case (int)GlobalSetting.TEXT_SPEED.NORMAL:
			vec.x = 210;
			gSetBTN3.transform.localPosition = vec;
			break;
		case (int)GlobalSetting.TEXT_SPEED.FAST:
			vec.x = 300;
			gSetBTN3.transform.localPosition = vec;
			break;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	#endregion
}
