/*
 * Plays the game end to end, one [Fact] per job. Each test starts from a helper such as Play.Boot,
 * Play.Title, Play.NewGame, Play.Seeking or Play.Editor. It then drives the game with Play.Click,
 * Play.Wait in game seconds and Player.Exec console commands. Its checks cover objects found by
 * slash paths, texture names, texts, the saved GlobalData and the printed output. An absent object
 * is checked as Play.Find giving null, and every test ends by calling Play.NoErrors.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played from scene 0 as the host plays it.
/// </summary>
public class JobTests
{
	[Fact]
	public void StartUpShowsTheLogosThenTheTitleAndWritesTheSave()
	{
		Play.Boot();
		Assert.NotNull(Play.Find("GameLogo"));
		// The waits trace the start-up timeline: GameLogo is up at boot and gone by 5 s, and LOGO
		// is up at 6 s and gone by 10 s. By then the title music is playing.
		Play.Wait(5);
		Assert.Null(Play.Find("GameLogo"));
		Play.Wait(1);
		Assert.NotNull(Play.Find("LOGO"));
		Play.Wait(4);
		Assert.Null(Play.Find("LOGO"));
		Assert.Equal("Title", GlobalSetting.core.aAudio.sCurMU);
		Assert.NotNull(Play.Find("Title/Panel/NewGame"));
		// A first start offers no Continue, yet has already saved a Flag list with IDs 1, 2 and 3.
		Assert.Null(Play.Find("Title/Panel/Continue"));
		Assert.Equal(new[] { "1", "2", "3" }, Play.Saved.Flag.ConvertAll(f => f.ID).ToArray());

		// Launch starts again from scene 0 with the save just written, and ten seconds later the
		// title is expected to offer Continue.
		Play.Launch();
		Play.Wait(10);
		Assert.NotNull(Play.Find("Title/Panel/Continue"));
		Play.NoErrors();
	}

	[Fact]
	public void TitleStartsANewGameContinuesAndExits()
	{
		// Play.Seeking leaves a save with RoomST 999, and Continue is expected to resume it
		// straight into seeking, with no TalkSys and Chara_1 placed.
		Play.Seeking();
		Assert.Equal(999, Play.Saved.RoomST);

		Play.Launch();
		Play.Wait(10);
		Play.Click("Title/Panel/Continue");
		Play.Wait(2);
		Assert.Null(Play.Find("Root/TalkSys"));
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Chara_1"));

		Play.Launch();
		Play.Wait(10);
		Play.Click("Title/Panel/NewGame");
		// New Game hides the panel behind a confirmation. Cancel brings the panel back, and OK
		// starts room 1 with RoomST reset from 999 to 0 and the opening talk running.
		Assert.Null(Play.Find("Title/Panel"));
		Play.Click("Title/ReplayNewGame/CancleReNewGame");
		Play.Click("Title/Panel/NewGame");
		Play.Click("Title/ReplayNewGame/OkReNewGame");
		Play.Wait(2);
		Assert.Equal(0, Play.Saved.RoomST);
		Assert.Equal(1, Play.GD.RoomID);
		Assert.NotNull(Play.Find("Root/TalkSys"));

		Play.Launch();
		Play.Wait(10);
		Play.Click("Title/Panel/Exit");
		// Exit is checked only through Engine.QuitRequested.
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void SettingsMoveTheKnobsAndSaveTheTextSpeed()
	{
		Play.Title();
		Play.Click("Title/Panel/Setting");
		// The test expects the text knob at x 125 for slow, 210 for the starting speed and 300 for
		// fast. TextDspSpeed is 0 at 125 and 2 at 300. It expects the music and SE knobs at 125
		// while on and 210 once turned off.
		Assert.Equal(210, Play.Find("Title/Setting/TextKnob").transform.localPosition.x);
		Assert.Equal(125, Play.Find("Title/Setting/MusicKnob").transform.localPosition.x);
		Play.Click("Title/Setting/TextSlow");
		Assert.Equal(125, Play.Find("Title/Setting/TextKnob").transform.localPosition.x);
		Assert.Equal(0, Play.Saved.TextDspSpeed);
		Play.Click("Title/Setting/MusicOff");
		Play.Click("Title/Setting/SEOff");
		Assert.False(GlobalSetting.core.aAudio.isPlaying());
		Assert.Equal(210, Play.Find("Title/Setting/SEKnob").transform.localPosition.x);
		Play.Click("Title/Setting/Back");

		// Settings made on the title must carry into the in-game menu: the text knob stays slow at
		// 125 and the music knob stays off at 210.
		Play.Click("Title/Panel/NewGame");
		Play.Click("Title/ReplayNewGame/OkReNewGame");
		Play.Wait(2);
		Play.Click("Root/UserInterFace/Menu");
		Assert.Equal(125, Play.Find("Root/UserInterFace/MenuPanel/TextKnob").transform.localPosition.x);
		Assert.Equal(210, Play.Find("Root/UserInterFace/MenuPanel/MusicKnob").transform.localPosition.x);
		Play.Click("Root/UserInterFace/MenuPanel/TextFast");
		Play.Click("Root/UserInterFace/MenuPanel/MusicOn");
		Assert.Equal(300, Play.Find("Root/UserInterFace/MenuPanel/TextKnob").transform.localPosition.x);
		Assert.Equal(2, Play.Saved.TextDspSpeed);
		Assert.True(GlobalSetting.core.aAudio.isPlaying());
		Play.NoErrors();
	}

	[Fact]
	public void HiddenRoomPickerStartsTheChosenRoom()
	{
		Play.Title();
		// The picker stays hidden after unlocking until RoomChocie3 is clicked, and only then does
		// the Room dropdown exist.
		Play.UnlockRoomPicker();
		Assert.Null(Play.Find("Title/RoomChoice/Room"));
		Play.Click("Title/RoomChocie3");
		Dropdown rooms = Play.Get<Dropdown>("Title/RoomChoice/Room");
		// The dropdown has 22 options. Option 7 reads "2", and selecting it with the select
		// command before OnRoomChocie starts room 2 with background BG_02_00.
		Assert.Equal(22, rooms.options.Count);
		Assert.Equal("2", rooms.options[7].text);
		Player.Exec("select Title/RoomChoice/Room 7");
		Play.Click("Title/RoomChoice/OnRoomChocie");
		Play.Wait(2);
		Assert.Equal(2, Play.GD.RoomID);
		Assert.Equal("BG_02_00", Play.Get<RawImage>("Root/BackGround").texture.name);
		Play.NoErrors();

		// PickRoom(1) is expected to pass its loading screen within three seconds into the room
		// with background BG_08_00, with Item_200 already in the hand.
		Play.PickRoom(1);
		Play.Wait(3);
		Assert.Null(Play.Find("Root/Loading"));
		Assert.Equal("BG_08_00", Play.Get<RawImage>("Root/BackGround").texture.name);
		Assert.Equal("Item_200", Play.Get<RawImage>("Root/UserInterFace/Bag/Hand").texture.name);
		Play.NoErrors();
	}

	[Fact]
	public void LoadingScreensOfferAndForceAds()
	{
		Play.Title();
		Play.Click("Title/Panel/NewGame");
		Play.Wait(1);
		// The new game's loading screen shows the character name and the plain loading panel with
		// no ad offer, and it is gone within two seconds.
		Assert.Equal("林若雪", Play.Text("Root/Loading/Name"));
		Assert.NotNull(Play.Find("Root/Loading/LoadingPanel"));
		Assert.Null(Play.Find("Root/Loading/AdPanel"));
		Play.Wait(1);
		Assert.Null(Play.Find("Root/Loading"));
		Play.Talk();

		// With Flag[0].ST at 1, Chara_3 leads to a room change whose loading screen offers an ad.
		// Clicking showAD prints the video call.
		Play.GD.Flag[0].ST = 1;
		Play.Click("Root/Seek/PanelObject/Chara_3");
		Play.Talk();
		Play.Wait(3);
		Play.Click("Root/Loading/AdPanel/showAD");
		Assert.Contains("Advertisement.Show video", Play.Output);
		Play.Wait(1);
		Assert.Null(Play.Find("Root/Loading"));

		// Two more loads in a row through GameCtrl.Reset each offer the ad and are left with
		// returnToGame. The third reset after them is expected to show AdWillShowPanel instead,
		// with no offer.
		for (int load = 1; load <= 2; load++)
		{
			Player.Exec("set GameCtrl GameCtrl.Reset true");
			Play.Wait(2);
			Play.Click("Root/Loading/AdPanel/returnToGame");
			Play.Wait(0.1f);
			Assert.Null(Play.Find("Root/Loading"));
		}
		Player.Exec("set GameCtrl GameCtrl.Reset true");
		Play.Wait(0.1f);
		// shown is taken 0.1 s after the reset, and the loop polls in 0.02 s steps until the
		// rewarded video is printed. The gap must therefore fall between 1.9 and 2 s, so the ad is
		// forced about two seconds after the warning panel appears.
		float shown = Time.time;
		Assert.NotNull(Play.Find("Root/Loading/AdWillShowPanel"));
		Assert.Null(Play.Find("Root/Loading/AdPanel"));
		while (!Play.Output.Contains("Advertisement.Show rewardedVideo"))
			Play.Wait(0.02f);
		Assert.InRange(Time.time - shown, 1.9f, 2f);
		Assert.StartsWith("謝謝觀看", Play.Text("Root/Loading/AdWillShowPanel/Reward"));
		Play.Wait(0.1f);
		Assert.Null(Play.Find("Root/Loading"));
		Play.NoErrors();
	}

	[Fact]
	public void RoomSettingPlacesThePeopleAndItemsAndStartsTheScenario()
	{
		// Room 1 opens with its talk running. Chara_1 and Item_110 are placed only after the talk
		// ends, while the door Item_150 is already there as an invisible 200 by 400 area with
		// alpha 0.
		Play.NewGame();
		Assert.Equal("BG_01_00", Play.Get<RawImage>("Root/BackGround").texture.name);
		Assert.Null(Play.Find("Root/Seek/PanelObject/Chara_1"));
		Assert.Null(Play.Find("Root/Seek/PanelObject/Item_110"));
		RawImage door = Play.Get<RawImage>("Root/Seek/PanelObject/Item_150");
		Assert.Equal(0f, door.color.a);
		Assert.Equal(new Vector2(200, 400), door.rectTransform.sizeDelta);
		Assert.Equal("Item_100", Play.Get<RawImage>("Root/Seek/PanelUI/Item_100").texture.name);
		Assert.NotNull(Play.Find("Root/TalkSys"));
		Play.Talk();
		Play.Wait(1);
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Chara_1"));
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Item_110"));

		// Setting RoomST through Editer is expected to rebuild the room in that state within two
		// seconds: the talk is gone and Chara_3 is placed.
		Editer editer = Play.Editor();
		editer.RoomST = 1;
		Play.Wait(2);
		Assert.Null(Play.Find("Root/TalkSys"));
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Chara_3"));
		Play.NoErrors();
	}

	[Fact]
	public void ScenarioTalkTypesTheLinesAndEndsInSeeking()
	{
		Play.NewGame();
		// Typing is checked by growth: the text read at 0.5 s must be shorter than the text at 1
		// s. A ClickTalk then completes the two-line text at once.
		Play.Wait(0.5f);
		string typed = Play.Text("Root/TalkSys/Board/TalkBoard/Text");
		Play.Wait(0.5f);
		Assert.True(Play.Text("Root/TalkSys/Board/TalkBoard/Text").Length > typed.Length);
		Play.Click("Root/TalkSys/ClickTalk");
		Play.Wait(0.1f);
		Assert.Equal("深夜，雨聲不斷。\n我終於抵達了這間老旅店。", Play.Shown("Root/TalkSys/Board/TalkBoard/Text"));
		Assert.Equal(1f, Play.Get<CanvasGroup>("Root/TalkSys/Board/TalkBoard/Frame").alpha);
		// The first line is narration, so the frame shows without a name plate. By the 309 line a
		// character is marked in red and the speaker's name is shown.
		Assert.Null(Play.Find("Root/TalkSys/Board/TalkBoard/NamePlate"));

		Play.Talk("309號房");
		Assert.Contains("<color=red>號</color>", Play.Text("Root/TalkSys/Board/TalkBoard/Text"));
		Assert.Equal("林若雪", Play.Text("Root/TalkSys/Board/TalkBoard/NamePlate/Name"));
		Play.Talk("陳伯");
		Play.Talk("謝謝您");
		Assert.NotNull(Play.Find("Root/TalkSys/Board/CharaTalkBalance/1/Face"));
		Play.Talk();
		// Finishing the opening talk saves RoomST 999. Four seconds later the seek music plays,
		// three notebook entries exist and Flag[2].ST is 1.
		Assert.Equal(999, Play.Saved.RoomST);
		Play.Wait(4);
		Assert.Equal("Seek", GlobalSetting.core.aAudio.sCurMU);
		Assert.Equal(3, Play.GD.Notebook.Count);
		Assert.Equal(1, Play.GD.Flag[2].ST);
		Play.NoErrors();
	}

	[Fact]
	public void SeekingResolvesEachClickFromTheActTable()
	{
		Play.Seeking();
		// Item_152 is expected to start no talk, and Item_110 starts one.
		Play.Click("Root/Seek/PanelObject/Item_152");
		Play.Wait(0.1f);
		Assert.Null(Play.Find("Root/TalkSys"));

		Play.Click("Root/Seek/PanelObject/Item_110");
		Play.Talk("1991");
		Play.Talk();
		Play.Wait(0.1f);
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Chara_1"));

		// Chara_1 is hidden while its own talk runs and placed again once it ends.
		Play.Click("Root/Seek/PanelObject/Chara_1");
		Play.Wait(0.1f);
		Assert.Null(Play.Find("Root/Seek/PanelObject/Chara_1"));
		Play.Talk("一模一樣");
		Play.Talk();
		Play.Wait(0.1f);
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Chara_1"));

		// The door Item_150 enters sub-room 1, with background BG_01_01 and Item_161, until
		// Item_160 leads back to sub-room 0.
		Play.Click("Root/Seek/PanelObject/Item_150");
		Play.Wait(0.1f);
		Assert.Equal(1, Play.GD.SubRoomID);
		Assert.Equal("BG_01_01", Play.Get<RawImage>("Root/BackGround").texture.name);
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Item_161"));
		Play.Click("Root/Seek/PanelObject/Item_160");
		Play.Wait(0.1f);
		Assert.Equal(0, Play.GD.SubRoomID);
		Play.NoErrors();
	}

	[Fact]
	public void ItemsGoToTheBagAndAreHeldShownAndTakenAway()
	{
		Play.NewGame();
		// The talk hands over an item, whose Item_Info card names it and closes when clicked.
		Play.Talk("先調查");
		Assert.Equal("舊鑰匙", Play.Text("Root/UserInterFace/Item_Info/Name"));
		Play.Click("Root/UserInterFace/Item_Info");
		Play.Wait(0.1f);
		Assert.Null(Play.Find("Root/UserInterFace/Item_Info"));
		Play.Talk();
		Play.Wait(1);

		// Hand opens the bag, and after 0.6 s its panel is at y 0.
		Play.Click("Root/UserInterFace/Bag/Hand");
		Play.Wait(0.6f);
		Assert.Equal(0f, Play.Find("Root/UserInterFace/Bag/Panel").transform.localPosition.y);
		// A long press shows the item's card: nothing at 0.9 s, the card by 1.1 s, and the release
		// leaves the hand on Item_200. A short press then selects item 101, and the bag slides
		// back to y 446.
		Player.Exec("press Root/UserInterFace/Bag/Panel/Item1");
		Play.Wait(0.9f);
		Assert.Null(Play.Find("Root/UserInterFace/Item_Info"));
		Play.Wait(0.2f);
		Assert.Equal("舊鑰匙", Play.Text("Root/UserInterFace/Item_Info/Name"));
		Player.Exec("release Root/UserInterFace/Bag/Panel/Item1");
		Assert.Equal("Item_200", Play.Get<RawImage>("Root/UserInterFace/Bag/Hand").texture.name);
		Play.Click("Root/UserInterFace/Item_Info");
		Player.Exec("press Root/UserInterFace/Bag/Panel/Item1");
		Player.Exec("release Root/UserInterFace/Bag/Panel/Item1");
		Play.Wait(0.3f);
		Assert.Equal(446f, Play.Find("Root/UserInterFace/Bag/Panel").transform.localPosition.y);
		Assert.Equal("101", GlobalSetting.core.CD.iUsingItem);
		Assert.Equal("Item_101", Play.Get<RawImage>("Root/UserInterFace/Bag/Hand").texture.name);

		// Opening the safe with the right code leaves ItemFlag as 200 then 102. The hand goes back
		// to 200 and the first bag slot shows Item_102.
		Play.OpenSafeWithKey();
		Play.Dial("12061991");
		Play.Click("Root/TalkSys/Game/Game001/Check");
		Play.Talk();
		Assert.Equal(new[] { "200", "102" }, Play.GD.ItemFlag.ConvertAll(f => f.ID).ToArray());
		Assert.Equal("200", GlobalSetting.core.CD.iUsingItem);
		Assert.Equal("Item_102", Play.Get<RawImage>("Root/UserInterFace/Bag/Panel/Item1").texture.name);
		Play.NoErrors();
	}

	[Fact]
	public void ChangingRoomLoadsTheNextRoomUntilTheTrialLimit()
	{
		Play.Seeking();
		// With Flag[0].ST at 1, Chara_3 ends room 1. While the loading screen is up, the save
		// already holds room 2, TimePo 1 and RoomST 0.
		Play.GD.Flag[0].ST = 1;
		Play.Click("Root/Seek/PanelObject/Chara_3");
		Play.Talk();
		Play.Wait(2);
		Assert.NotNull(Play.Find("Root/Loading"));
		GlobalData saved = Play.Saved;
		Assert.Equal(2, saved.RoomID);
		Assert.Equal(1, saved.TimePo);
		Assert.Equal(0, saved.RoomST);
		Play.Click("Root/Loading/AdPanel/returnToGame");
		Assert.Equal("BG_02_00", Play.Get<RawImage>("Root/BackGround").texture.name);

		Play.Talk("密碼");
		Play.Click("Root/TalkSys/ClickTalk");
		Play.Wait(0.5f);
		Play.Click("Root/TalkSys/Game/Game002/Cancel");
		Play.Wait(1);
		Play.Click("Root/Seek/PanelObject/Chara_5");
		Play.Talk();
		Play.Wait(0.1f);
		Play.Click("Root/Seek/PanelObject/Item_201");
		Play.Talk();
		Play.Wait(0.1f);
		// Finishing room 2 is expected to pass the trial limit: the game-over scene replaces Root
		// and the save records room 5.
		Assert.NotNull(Play.Find("GameOverTrial"));
		Assert.Null(Play.Find("Root"));
		Assert.Equal(5, Play.Saved.RoomID);
		Play.NoErrors();
	}

	[Fact]
	public void TrialEndingOffersTitleStoreQuitAndAd()
	{
		// Setting Editer.RoomID to 5 reaches the trial ending directly, with the googleplay badge
		// and the Memory music.
		Editer editer = Play.Editor();
		editer.RoomID = 5;
		Play.Wait(1);
		Assert.Equal("googleplay", Play.Get<RawImage>("GameOverTrial/DownApp").texture.name);
		Assert.Equal("Memory", GlobalSetting.core.aAudio.sCurMU);
		Play.Click("GameOverTrial/Store");
		Assert.Contains("Application.OpenURL fb://page/", Play.Output);
		Play.Click("GameOverTrial/AD");
		Assert.Contains("Advertisement.Show video", Play.Output);
		Play.Click("GameOverTrial/Quit");
		Assert.True(Engine.QuitRequested);
		// QuitRequested is cleared by hand so that the later Title click is checked on its own.
		Engine.QuitRequested = false;
		Play.Click("GameOverTrial/Title");
		Assert.NotNull(Play.Find("GameLogo"));
		Play.Wait(8);
		Assert.NotNull(Play.Find("Title/Panel/Continue"));
		// Title goes back through scene 0 and its logos. After the whole trip exactly one root
		// named GlobalSetting must remain.
		Assert.Single(System.Array.FindAll(Engine.Roots(), r => r.name == "GlobalSetting"));
		Play.NoErrors();
	}

	[Fact]
	public void InGameMenuOpensClosesGoesToTitleAndExits()
	{
		Play.Seeking();
		Play.Click("Root/UserInterFace/Menu");
		Assert.NotNull(Play.Find("Root/UserInterFace/MenuPanel"));
		Play.Click("Root/UserInterFace/Menu");
		Assert.Null(Play.Find("Root/UserInterFace/MenuPanel"));
		Play.Click("Root/UserInterFace/Menu");
		Play.Click("Root/UserInterFace/MenuPanel/Close");
		Assert.Null(Play.Find("Root/UserInterFace/MenuPanel"));

		// Entering sub-room 1 before GotoTitle checks that the title trip saves SubRoomID 1. After
		// two seconds the game's UI and GameCtrl must be gone.
		Play.Click("Root/Seek/PanelObject/Item_150");
		Play.Click("Root/UserInterFace/Menu");
		Play.Click("Root/UserInterFace/MenuPanel/GotoTitle");
		Assert.Equal(1, Play.Saved.SubRoomID);
		Play.Wait(2);
		Assert.Null(Play.Find("Root/UserInterFace"));
		Assert.Null(Play.Find("GameCtrl"));
		Assert.NotNull(Play.Find("Title/Panel/Continue"));
		Play.Click("Title/Panel/Continue");
		Play.Wait(2);
		Play.Click("Root/UserInterFace/Menu");
		Play.Click("Root/UserInterFace/MenuPanel/Exit");
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void NotebookOpensOnTheLastPageAndTurnsPages()
	{
		// Three entries fill two per page: page 1 holds entries 1 and 2, left and right, and page
		// 2 holds entry 3 on the left with an empty right. The notebook opens on the last page,
		// where Next is absent.
		Play.Seeking();
		Play.Click("Root/UserInterFace/Note");
		Assert.Equal("  2  /  2  ", Play.Text("Root/UserInterFace/Notebook/Page"));
		Assert.Contains("[ 3 ] 信件", Play.Shown("Root/UserInterFace/Notebook/Left"));
		Assert.Contains("309號房 )", Play.Shown("Root/UserInterFace/Notebook/Left"));
		Assert.Equal(string.Empty, Play.Text("Root/UserInterFace/Notebook/Right"));
		Assert.Null(Play.Find("Root/UserInterFace/Notebook/Next"));
		Play.Click("Root/UserInterFace/Notebook/First");
		Assert.Equal("  1  /  2  ", Play.Text("Root/UserInterFace/Notebook/Page"));
		Assert.Contains("[ 2 ] 舊鑰匙", Play.Shown("Root/UserInterFace/Notebook/Right"));
		Play.Click("Root/UserInterFace/Notebook/Next");
		Assert.Equal("  2  /  2  ", Play.Text("Root/UserInterFace/Notebook/Page"));
		Play.Click("Root/UserInterFace/Notebook/Prev");
		Assert.Contains("[ 1 ] 抵達旅店", Play.Shown("Root/UserInterFace/Notebook/Left"));
		Play.Click("Root/UserInterFace/Notebook/Last");
		Assert.Equal("  2  /  2  ", Play.Text("Root/UserInterFace/Notebook/Page"));
		Play.Click("Root/UserInterFace/Notebook/Close");
		Assert.Null(Play.Find("Root/UserInterFace/Notebook"));
		Play.NoErrors();
	}

	[Fact]
	public void TalkHistoryListsTheScenarioNewestFirst()
	{
		// After three lines the history lists them newest first: item 0 is line [3] and item 2 is
		// line [1]. Names carry a colour tag and faces an override sprite.
		Play.NewGame();
		Play.Talk("謝謝您");
		Play.Click("Root/UserInterFace/TalkHistory");
		Assert.Equal("[3]", Play.Shown("Root/TalkReview/View/Content/TalkReviewItem_0/Index"));
		Assert.Equal("<color=#F2743BFF>林若雪</color>", Play.Text("Root/TalkReview/View/Content/TalkReviewItem_0/Name"));
		Assert.Equal("謝謝您，陳伯。", Play.Text("Root/TalkReview/View/Content/TalkReviewItem_0/Talk"));
		Assert.Equal("3", Play.Get<Image>("Root/TalkReview/View/Content/TalkReviewItem_1/Face").overrideSprite.name);
		Assert.Equal("請好好休息，有事請按鈴。", Play.Text("Root/TalkReview/View/Content/TalkReviewItem_1/Talk"));
		Assert.Equal("[1]", Play.Shown("Root/TalkReview/View/Content/TalkReviewItem_2/Index"));
		Play.Click("Root/TalkReview/btn_close");
		Assert.Null(Play.Find("Root/TalkReview"));
		Play.NoErrors();
	}

	[Fact]
	public void EscapeOpensTheQuitPopup()
	{
		// Escape does nothing on the title. In a game it opens AppQuit and sets
		// isShowApplicationWaitPopUp until ReturnGame closes it.
		Play.Title();
		Player.Exec("key Escape");
		Assert.Null(Play.Find("AppQuit"));
		Play.Click("Title/Panel/NewGame");
		Play.Wait(2);
		Player.Exec("key Escape");
		Assert.True(GlobalSetting.core.isShowApplicationWaitPopUp);
		Play.Click("AppQuit/BtnFBClick");
		Assert.Contains("Application.OpenURL fb://page/100000000000000", Play.Output);
		Play.Click("AppQuit/ShowAD");
		Assert.Contains("Advertisement.Show video", Play.Output);
		Play.Click("AppQuit/ReturnGame");
		Assert.Null(Play.Find("AppQuit"));
		Assert.False(GlobalSetting.core.isShowApplicationWaitPopUp);

		Player.Exec("key Escape");
		// GotoMainTitle is expected to have written GlobalData.xml into Play.Data by the time the
		// title shows Continue.
		Play.Click("AppQuit/GotoMainTitle");
		Play.Wait(2);
		Assert.NotNull(Play.Find("Title/Panel/Continue"));
		Assert.True(File.Exists(Path.Combine(Play.Data, "GlobalData.xml")));
		Play.Click("Title/Panel/Continue");
		Play.Wait(2);
		Player.Exec("key Escape");
		Play.Click("AppQuit/ExitGame");
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void CodeLockRejectsAWrongCodeAndOpensOnTheRightOne()
	{
		Play.Seeking();
		Play.OpenSafeWithKey();
		Assert.Null(Play.Find("Root/TalkSys/Board/TalkBoard"));
		// 12061990 differs from the accepted 12061991 only in its last digit, so after the error
		// one Up on Slot7 is enough. The error message clears itself within two seconds.
		Play.Dial("12061990");
		Play.Click("Root/TalkSys/Game/Game001/Check");
		Assert.Equal("密碼錯誤，請再試一次。", Play.Text("Root/TalkSys/Game/Game001/SimpleMSG"));
		Play.Wait(2);
		Assert.Null(Play.Find("Root/TalkSys/Game/Game001/SimpleMSG"));
		Play.Click("Root/TalkSys/Game/Game001/Slot7/Up");
		Play.Click("Root/TalkSys/Game/Game001/Check");
		Play.Wait(0.5f);
		Assert.Null(Play.Find("Root/TalkSys/Game/Game001"));
		Play.Talk("打開了");
		Play.Talk();
		Assert.Equal(1, Play.GD.Flag[0].ST);

		Play.Seeking();
		Play.OpenSafeWithKey();
		// Cancel closes the lock and the whole talk, leaving Flag[0].ST at 0.
		Play.Click("Root/TalkSys/Game/Game001/Cancel");
		Play.Wait(0.5f);
		Assert.Null(Play.Find("Root/TalkSys"));
		Assert.Equal(0, Play.GD.Flag[0].ST);
		Play.NoErrors();
	}

	[Fact]
	public void KeypadTakesDigitsUpToItsLengthAndChecksThem()
	{
		Play.PickRoom(7);
		Play.Wait(1);
		Play.Talk("密碼");
		Play.Click("Root/TalkSys/ClickTalk");
		Play.Wait(0.5f);
		// Five keys go into a four-digit pad: 1, 8, 5 and 6 fill Num4 to Num7, seen at the ends as
		// e_num__1 and e_num__6, and the 9 is dropped.
		foreach (char key in "18569")
			Play.Click("Root/TalkSys/Game/Game002/Key" + key);
		Assert.Equal("e_num__1", Play.Get<RawImage>("Root/TalkSys/Game/Game002/Num4").texture.name);
		Assert.Equal("e_num__6", Play.Get<RawImage>("Root/TalkSys/Game/Game002/Num7").texture.name);
		Play.Click("Root/TalkSys/Game/Game002/Clear");
		Assert.Null(Play.Find("Root/TalkSys/Game/Game002/Num4"));
		// 1855 is rejected with SimpleMSG. After Clear, 1856 opens the talk, and the room ends at
		// RoomST 999.
		foreach (char key in "1855")
			Play.Click("Root/TalkSys/Game/Game002/Key" + key);
		Play.Click("Root/TalkSys/Game/Game002/Check");
		Assert.NotNull(Play.Find("Root/TalkSys/Game/Game002/SimpleMSG"));
		Play.Click("Root/TalkSys/Game/Game002/Clear");
		foreach (char key in "1856")
			Play.Click("Root/TalkSys/Game/Game002/Key" + key);
		Play.Click("Root/TalkSys/Game/Game002/Check");
		Play.Talk("舊相簿");
		Play.Talk();
		Assert.Equal(999, Play.GD.RoomST);
		Play.NoErrors();
	}

	[Fact]
	public void LightsDimAndClearTheRoom()
	{
		// A blackout line sets the light mask to alpha 0.7 and isRoomLightOn to false, and a later
		// line clears the mask to 0.
		Play.NewGame();
		Play.Talk("停電了");
		Assert.Equal(0.7f, Play.Get<CanvasGroup>("Root/Seek/PanelLightMask").alpha);
		Assert.False(Play.GD.isRoomLightOn);
		Play.Talk("燈又亮了");
		Assert.Equal(0f, Play.Get<CanvasGroup>("Root/Seek/PanelLightMask").alpha);

		// A new game started after leaving during a blackout must begin with the lights on again.
		Play.NewGame();
		Play.Talk("停電了");
		Play.Click("Root/UserInterFace/Menu");
		Play.Click("Root/UserInterFace/MenuPanel/GotoTitle");
		Play.Wait(2);
		Play.Click("Title/Panel/NewGame");
		Play.Click("Title/ReplayNewGame/OkReNewGame");
		Play.Wait(2);
		Assert.Equal(0f, Play.Get<CanvasGroup>("Root/Seek/PanelLightMask").alpha);
		Play.NoErrors();
	}

	[Fact]
	public void EditorStartsPlayAsSetInTheInspector()
	{
		// An Editer left as set plays straight into the room, with no title and at RoomST 0.
		Play.Editor();
		Play.Wait(2);
		Assert.Null(Play.Find("Title"));
		Assert.NotNull(Play.Find("Root/TalkSys"));
		Assert.Equal(0, Play.GD.RoomST);

		// bTestGame runs the test talk into the Game001 lock, and solving it ends in seeking with
		// the menu and Chara_1 placed.
		Play.Editor().bTestGame = true;
		Play.Wait(3);
		Play.Talk("測試開始");
		Play.Click("Root/TalkSys/ClickTalk");
		Play.Wait(0.5f);
		Assert.NotNull(Play.Find("Root/TalkSys/Game/Game001"));
		Play.Dial("12061991");
		Play.Click("Root/TalkSys/Game/Game001/Check");
		Play.Talk();
		Play.Wait(1);
		Assert.NotNull(Play.Find("Root/UserInterFace/Menu"));
		Assert.NotNull(Play.Find("Root/Seek/PanelObject/Chara_1"));

		Editer editer = Play.Editor();
		// With iTestGameOverMoreThenRoomID at 1, moving to room 2 is past the limit and shows the
		// trial ending.
		editer.iTestGameOverMoreThenRoomID = 1;
		editer.RoomID = 2;
		Play.Wait(1);
		Assert.NotNull(Play.Find("GameOverTrial"));

		Play.Seeking();
		// The Editer on GlobalSetting takes Item and AddItem like inspector fields. GameCtrl's
		// DebugRoom, DebugTime and Reset, set through commands, then reload into room 2 at time 4.
		Editer inspector = Play.Get<Editer>("GlobalSetting");
		inspector.Item = "102";
		inspector.AddItem = true;
		Play.Wait(0.1f);
		Assert.Equal("102", Play.GD.ItemFlag[Play.GD.ItemFlag.Count - 1].ID);
		Player.Exec("set GameCtrl GameCtrl.DebugRoom 2");
		Player.Exec("set GameCtrl GameCtrl.DebugTime 4");
		Player.Exec("set GameCtrl GameCtrl.Reset true");
		Play.Wait(0.1f);
		Assert.NotNull(Play.Find("Root/Loading"));
		Play.Wait(2);
		Assert.Equal(2, Play.GD.RoomID);
		Assert.Equal(4, Play.GD.TimePo);
		Assert.Equal("BG_02_00", Play.Get<RawImage>("Root/BackGround").texture.name);
		Play.NoErrors();
	}

	[Fact]
	public void ReleasingTheMousePlaysTheClickEffect()
	{
		Play.Title();
		Play.Click("Title/Panel/Setting");
		// A click spawns ClickEffect(Clone) at (0, 0, 10). It shows Frame_1 at 0.1 s and is gone
		// by 0.3 s.
		Assert.Equal(new Vector3(0, 0, 10), Play.Find("ClickEffect(Clone)").transform.position);
		Play.Wait(0.1f);
		Assert.Equal("Frame_1", Play.Get<RawImage>("ClickEffect(Clone)").texture.name);
		Play.Wait(0.2f);
		Assert.Null(Play.Find("ClickEffect(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void F12TakesNumberedScreenshots()
	{
		Play.Title();
		// Each F12 captures a numbered file, Test000 then Test001. With ScreenShot.AutoCount off
		// the name has no number.
		Player.Exec("key F12");
		Player.Exec("key F12");
		Assert.Contains("Application.CaptureScreenshot Test000.png x2", Play.Output);
		Assert.Contains("Application.CaptureScreenshot Test001.png x2", Play.Output);
		Play.Get<ScreenShot>("GlobalSetting").AutoCount = false;
		Player.Exec("key F12");
		Assert.Contains("Application.CaptureScreenshot Test.png x2", Play.Output);
		Play.NoErrors();
	}

	[Fact]
	public void FrameAnimationsPlayWhereTheyArePlaced()
	{
		Play.Boot();
		// The logo frame read at 5.1 s has changed by 5.6 s and is back by 6.1 s.
		Play.Wait(5.1f);
		string frame = Play.Get<RawImage>("LOGO/Logo").texture.name;
		Play.Wait(0.5f);
		Assert.NotEqual(frame, Play.Get<RawImage>("LOGO/Logo").texture.name);
		Play.Wait(0.5f);
		Assert.Equal(frame, Play.Get<RawImage>("LOGO/Logo").texture.name);

		while (Play.Find("Title") == null)
			Play.Wait(0.02f);
		Play.Wait(0.02f);
		// After the title appears, the opening shows Frame_0, Frame_1 and Frame_2 at 0.2 s steps
		// and is removed 0.4 s later.
		Assert.Equal("Frame_0", Play.Get<RawImage>("Title/Opening").texture.name);
		Play.Wait(0.2f);
		Assert.Equal("Frame_1", Play.Get<RawImage>("Title/Opening").texture.name);
		Play.Wait(0.2f);
		Assert.Equal("Frame_2", Play.Get<RawImage>("Title/Opening").texture.name);
		Play.Wait(0.4f);
		Assert.Null(Play.Find("Title/Opening"));
		Play.Wait(2);
		Play.Click("Title/Panel/NewGame");
		Play.Wait(0.06f);
		// The loading label types one letter at a time, "L" by 0.06 s and "Lo" by 0.14 s.
		Assert.Equal("L", Play.Text("Root/Loading/LoadingPanel/Loading"));
		Play.Wait(0.08f);
		Assert.Equal("Lo", Play.Text("Root/Loading/LoadingPanel/Loading"));
		System.Collections.Generic.List<string> spun = new System.Collections.Generic.List<string>();
		// The spinner is sampled 60 times at 0.02 s, 1.2 s in all, and must pass Frame_2, Frame_0
		// and Frame_1 in that order.
		for (int i = 0; i < 60; i++, Play.Wait(0.02f))
			spun.Add(Play.Get<RawImage>("Root/Loading/LoadingPanel/Spinner").texture.name);
		Assert.Matches("Frame_2.*Frame_0.*Frame_1", string.Join(",", spun));
		Play.NoErrors();
	}
}
