/*
 * Exercises the game's rules one call at a time: most tests boot a fresh save through Play, wait
 * until GlobalSetting.core is set, then call a single data or component method directly and assert
 * exact values, while a few start a real new game and drive the talk by clicks. Core and Stage are
 * the shared setups, and each boot gets a new save folder plus the static resets that Play.Launch
 * performs, so no state carries over between tests. Tests that build scene objects end with
 * Play.NoErrors, which fails on any exception the engine counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// The Start scene loaded and its save read: GlobalSetting.core is ready.
	/// </summary>
	static GlobalSetting Core()
	{
		// Launch sets GlobalSetting.core to null, so the wait of just over five seconds is what
		// lets the Start scene set it again before it is returned.
		Play.Boot();
		Play.Wait(5.1f);
		return GlobalSetting.core;
	}

	/// <summary>
	/// The talk's character stage, empty, with GlobalSetting.core ready.
	/// </summary>
	static CharaTalkBalance Stage()
	{
		Core();
		// A fresh TalkSys prefab with no characters added; callers get only its CharaTalkBalance
		// child.
		return GT.Instantiate("Prefab/TalkSys", "TalkSys").transform.Find("Board/CharaTalkBalance").GetComponent<CharaTalkBalance>();
	}

	[Fact]
	public void SetStateStoresTheSubStepOnTheStateBeingLeft()
	{
		GameState g = new GameState();
		g.InitState(3);
		g.Content[0].ST = 5;
		// Leaving state 0 for state 1 writes the sub-step 2 into Content[0], the entry of the
		// state left, replacing its 5; the new state's entry stays 0.
		Assert.True(g.SetState(1, 2));
		Assert.Equal(1, g.m_State);
		Assert.Equal(2, g.Content[0].ST);
		Assert.Equal(0, g.Content[1].ST);
		// Asking for the state already current returns false and writes nothing, so Content[1]
		// keeps 0 rather than 7.
		Assert.False(g.SetState(1, 7));
		Assert.Equal(0, g.Content[1].ST);
		Assert.True(g.SetState(2));
		Assert.Equal(0, g.Content[1].ST);
	}

	[Fact]
	public void FlagConditionsCompareTheFlagState()
	{
		GlobalSetting core = Core();
		Seek seek = new GameObject().AddComponent<Seek>();
		// Flag ids are one-based: flag 1 reads Flag[0], here 3, so 1_>_2 and 1_<_4 hold while
		// 1_>_3 and 1_<_3 fail, as the comparisons are strict.
		core.GD.Flag[0].ST = 3;
		// Both checkers must also accept flag 9 against 1 and the unknown operator ?.
		string[] pass = { "1_=_3", "1_>_2", "1_<_4", "9_=_1", "1_?_0" };
		string[] fail = { "1_=_2", "1_>_3", "1_<_3" };
		foreach (string flag in pass)
		{
			Assert.True(core.CheckActFlag(flag), flag);
			Assert.True(seek.CheckShowFlag(flag), flag);
		}
		foreach (string flag in fail)
		{
			Assert.False(core.CheckActFlag(flag), flag);
			Assert.False(seek.CheckShowFlag(flag), flag);
		}
		// An empty condition makes CheckActFlag return false.
		Assert.False(core.CheckActFlag(string.Empty));
	}

	[Fact]
	public void ActCheckTakesTheFirstRowThatFires()
	{
		GlobalSetting core = Core();
		Seek seek = new GameObject().AddComponent<Seek>();
		List<string[]> acts = new List<string[]>
		{
			new[] { "101", "0", "151", "EVENT_KEY" },
			new[] { "-1", "0", "151", "0" },
			new[] { "-1", "0", "151", "EVENT_FLAG", "1_=_1", "2_=_0" },
			new[] { "-1", "0", "151", "EVENT_ANY" },
			new[] { "-1", "0", "152", "SUBROOM_1" }
		};
		// With no item in hand, row 1 needs item 101, row 2 is passed over because its result is
		// "0", and row 3's flags fail, so row 4 answers.
		Assert.Equal("EVENT_ANY", seek.ActCheck("151", acts));
		core.CD.iUsingItem = "101";
		// Holding 101 makes row 1 fire first, ahead of the rows that accept any item.
		Assert.Equal("EVENT_KEY", seek.ActCheck("151", acts));
		// Item 200 misses row 1; with flag 1 at 1 and flag 2 at 0, row 3 now fires before row 4.
		core.CD.iUsingItem = "200";
		core.GD.Flag[0].ST = 1;
		Assert.Equal("EVENT_FLAG", seek.ActCheck("151", acts));
		Assert.Equal("SUBROOM_1", seek.ActCheck("152", acts));
		// An object with no row yields "0".
		Assert.Equal("0", seek.ActCheck("153", acts));
	}

	[Fact]
	public void IsShowChecksTheFlagColumnsOfRowsUpToTenColumns()
	{
		Core();
		Seek seek = new GameObject().AddComponent<Seek>();
		// A fresh save has every flag at 0, so rows with no flag columns show and 1_=_1 in column
		// 7 hides the row.
		Assert.True(seek.IsShow(new[] { "0", "101", "0", "0" }));
		Assert.True(seek.IsShow(new[] { "0", "1", "0", "0", "1", "1" }));
		Assert.False(seek.IsShow(new[] { "0", "101", "0", "0", "", "", "0", "1_=_1" }));
		Assert.True(seek.IsShow(new[] { "0", "101", "0", "0", "", "", "0", "1_=_0", "2_<_1" }));
		Assert.True(seek.IsShow(new[] { "0", "101", "0", "0", "", "", "0", "1_=_0", "2_=_0", "3_=_0" }));
		Assert.False(seek.IsShow(new[] { "0", "101", "0", "0", "", "", "0", "1_=_0", "2_=_0", "3_=_1" }));
		// An eleventh column makes IsShow return false, even when that column is empty.
		Assert.False(seek.IsShow(new[] { "0", "101", "0", "0", "", "", "0", "1_=_0", "2_=_0", "3_=_0", "" }));
	}

	[Fact]
	public void TextReaderSkipsCommentsAndShortLinesAndTrims()
	{
		Core();
		// The reader takes paths relative to Resources without an extension, so the file is
		// written under the test binary's Resources folder.
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "TextFile", "Test");
		Directory.CreateDirectory(folder);
		// Split on newlines this gives nine pieces; the comment, the two empty pieces and the
		// one-field x are dropped, leaving the five rows counted below.
		File.WriteAllText(Path.Combine(folder, "Reader.txt"), "# 說明\nTITLE,表格\n\nID,Name,Info\n\"A1\",alpha,\"first\"\r\nx\nB2,beta\n C3 , gamma \n");
		MTextReader reader = new MTextReader();
		// Columns are found by number or by the name in the ID header row; any missing row, column
		// or name yields an empty string.
		Assert.True(reader.LoadTextFile("TextFile/Test/Reader"));
		Assert.Equal(5, reader.Array.Length);
		Assert.Equal("first", reader.GetString("A1", 2));
		Assert.Equal("beta", reader.GetString("B2", "Name"));
		Assert.Equal("first", reader.GetString("A1", "Info"));
		Assert.Equal(string.Empty, reader.GetString("B2", "Info"));
		Assert.Equal(string.Empty, reader.GetString("Z9", "Name"));
		Assert.Equal(string.Empty, reader.GetString("A1", "Nope"));
		// Under the default trim characters the spaces around C3 stay in the id, so it is not
		// found; the second load adds ' ' to the trim characters and C3 then reads gamma.
		Assert.Equal(-1, reader.GetNumFromID("C3"));
		Assert.True(reader.LoadTextFile("TextFile/Test/Reader", new[] { ' ', '"', '\r' }));
		Assert.Equal("gamma", reader.GetString("C3", 1));
		// A file that does not exist makes the load return false.
		Assert.False(new MTextReader().LoadTextFile("TextFile/Test/Missing"));
	}

	[Fact]
	public void TextSpeedAndTrialLimitFollowTheSave()
	{
		GlobalSetting core = Core();
		// Delays returned for speeds 0 to 3; speeds 2 and 3 both give 0.
		int[] delay = { 10, 6, 0, 0 };
		for (int speed = 0; speed < 4; speed++)
		{
			core.GD.TextDspSpeed = speed;
			Assert.Equal(delay[speed], core.GetTextSpeedCDN());
		}
		// Rooms 1, 4, 6 and 12 must count as playable in the trial and rooms 5, 13 and 25 must
		// not.
		foreach (int room in new[] { 1, 4, 6, 12 })
		{
			core.GD.RoomID = room;
			Assert.True(core.checkTrialCanPlay(), "room " + room);
		}
		foreach (int room in new[] { 5, 13, 25 })
		{
			core.GD.RoomID = room;
			Assert.False(core.checkTrialCanPlay(), "room " + room);
		}
	}

	[Fact]
	public void TypewriterAppliesTheAtCodesOneCharacterAFrameSpan()
	{
		GlobalSetting core = Core();
		GameObject board = GT.Instantiate("Prefab/TalkSys", "TalkSys");
		ShowText text = board.transform.Find("Board/TalkBoard/Text").GetComponent<ShowText>();
		Play.Wait(0.02f);
		// With a character name set, each character is typed without the colour tag that the
		// blank-name case below adds.
		text.SetCharaName("林若雪");
		text.SetData("a@rb@zc@nd@we");
		Play.Wait(0.02f);
		Assert.Equal("a", text.tText.text);
		// After a, the line holds for over a tenth of a second before @r brings b in red; GetClick
		// stays false until the line has fully typed.
		Play.Wait(0.1f);
		Assert.Equal("a", text.tText.text);
		Play.Wait(0.02f);
		Assert.Equal("a<color=red>b</color>", text.tText.text);
		Assert.False(text.GetClick());
		Play.Wait(0.02f);
		// From c on each character is wrapped in size 30, @n puts a line break before d, and red
		// stops before e; all three land within one 0.02 second wait.
		Assert.Equal("a<color=red>b</color><size=30><color=red>c</color></size>\n<size=30><color=red>d</color></size><size=30>e</size>", text.tText.text);
		Assert.True(text.GetClick());

		// With a blank name and speed 2, each character comes in its own #E5D48F colour tag, b
		// arriving one short wait after a.
		text.SetCharaName(" ");
		core.GD.TextDspSpeed = 2;
		text.SetData("ab");
		Play.Wait(0.04f);
		Assert.Equal("<color=#E5D48F>a</color>", text.tText.text);
		Play.Wait(0.02f);
		Assert.Equal("<color=#E5D48F>a</color><color=#E5D48F>b</color>", text.tText.text);
		// processText gives the plain string: @n becomes a line break while @1 and @r vanish.
		Assert.Equal("他還是\n、過著", ShowText.processText("他@1還是@n、@r過著"));

		// A line ending in @n or in a bare @ must still reach its end, so GetClick turns true.
		foreach (string line in new[] { "ab@n", "ab@" })
		{
			text.SetData(line);
			Play.Wait(0.1f);
			Assert.True(text.GetClick(), line);
		}
		Assert.Equal("ab", ShowText.processText("a@rb@"));
		Play.NoErrors();
	}

	[Fact]
	public void NotebookPagesHoldTwoNotes()
	{
		GlobalSetting core = Core();
		UserInterFace ui = GT.Instantiate("Prefab/UserInterFace", "UserInterFace").GetComponent<UserInterFace>();
		// No notes: blank page text and all four page buttons hidden.
		ui.initnotebookPages();
		Assert.Equal(string.Empty, ui.m_PageDspText.text);
		Assert.False(ui.m_BtnFirst.activeSelf || ui.m_BtnPrev.activeSelf || ui.m_BtnNext.activeSelf || ui.m_BtnLast.activeSelf);

		// Pages hold two notes, left then right; one note fills the left of page 1 of 1.
		core.GD.AddNote("一", "1");
		ui.initnotebookPages();
		Assert.Equal("  1  /  1  ", ui.m_PageDspText.text);
		Assert.Equal(string.Empty, ui.m_NoteDspRightText.text);
		core.GD.AddNote("二", "2");
		ui.initnotebookPages();
		Assert.Contains("二", ui.m_NoteDspRightText.text);
		Assert.False(ui.m_BtnFirst.activeSelf || ui.m_BtnPrev.activeSelf || ui.m_BtnNext.activeSelf || ui.m_BtnLast.activeSelf);

		foreach (string label in new[] { "三", "四", "五" })
			core.GD.AddNote(label, label);
		ui.initnotebookPages();
		// Five notes make three pages, and initnotebookPages opens the last one, where note five
		// sits alone on the left.
		Assert.Equal("  3  /  3  ", ui.m_PageDspText.text);
		Assert.Contains("五", ui.m_NoteDspLeftText.text);
		Assert.Equal(string.Empty, ui.m_NoteDspRightText.text);
		Assert.True(ui.m_BtnFirst.activeSelf && ui.m_BtnPrev.activeSelf && !ui.m_BtnNext.activeSelf && !ui.m_BtnLast.activeSelf);
		// NextPage on the last page stays on page 3.
		ui.NextPage();
		Assert.Equal("  3  /  3  ", ui.m_PageDspText.text);
		// Back one page, notes three and four share page 2 and all four buttons show.
		ui.PreviousPage();
		Assert.Contains("三", ui.m_NoteDspLeftText.text);
		Assert.Contains("四", ui.m_NoteDspRightText.text);
		Assert.True(ui.m_BtnFirst.activeSelf && ui.m_BtnPrev.activeSelf && ui.m_BtnNext.activeSelf && ui.m_BtnLast.activeSelf);
		// PreviousPage on page 1 stays there; only Next and Last remain.
		ui.FirstPage();
		ui.PreviousPage();
		Assert.Equal("  1  /  3  ", ui.m_PageDspText.text);
		Assert.True(!ui.m_BtnFirst.activeSelf && !ui.m_BtnPrev.activeSelf && ui.m_BtnNext.activeSelf && ui.m_BtnLast.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void DelItemRemovesEveryCopyButKeepsSlotZero()
	{
		GlobalData gd = Core().GD;
		foreach (string item in new[] { "101", "102", "101", "200" })
			gd.AddItem(item);
		// Deleting 101 from 101, 102, 101, 200 leaves 200, 102, 200: both copies are gone and slot
		// zero now holds 200.
		gd.DelItem("101");
		Assert.Equal(new[] { "200", "102", "200" }, gd.ItemFlag.ConvertAll(f => f.ID).ToArray());
		// Deleting 200 from 200, 102, 200 leaves 200, 102, because the copy in slot zero stays.
		gd.DelItem("200");
		Assert.Equal(new[] { "200", "102" }, gd.ItemFlag.ConvertAll(f => f.ID).ToArray());
	}

	[Fact]
	public void StageLaysOutOneTwoAndThreeCharacters()
	{
		CharaTalkBalance stage = Stage();
		// One character animates for under 0.2 seconds and settles centred at x 0, fully opaque.
		stage.AddChara(0, "LEF", "1");
		Assert.True(stage.IsAnimWorking());
		Play.Wait(0.2f);
		Assert.False(stage.IsAnimWorking());
		Assert.Equal(new Vector2(0, -130), stage.iImage[0].rectTransform.anchoredPosition);
		Assert.Equal(1f, stage.iImage[0].color.a);

		// With two on stage, the one not just added sits at x -200 with scale 0.9 and red 0.5, and
		// the newcomer 3 sits at x 170.
		stage.AddChara(0, "RIG", "3");
		Play.Wait(0.2f);
		Assert.Equal(new Vector2(-200, -130), stage.iImage[0].rectTransform.anchoredPosition);
		Assert.Equal(0.9f, stage.iImage[0].transform.localScale.x);
		Assert.Equal(0.5f, stage.iImage[0].color.r);
		Assert.Equal("3", stage.iImage[1].name);
		Assert.Equal(new Vector2(170, -130), stage.iImage[1].rectTransform.anchoredPosition);

		// A character entering from MID goes between the others, giving the order 1, 5, 3 at x
		// -400, 0 and 400.
		stage.AddChara(0, "MID", "5");
		Play.Wait(0.2f);
		Assert.Equal(new[] { "1", "5", "3" }, Array.ConvertAll(stage.iImage, i => i.name));
		Assert.Equal(new Vector2(-400, -130), stage.iImage[0].rectTransform.anchoredPosition);
		Assert.Equal(new Vector2(0, -130), stage.iImage[1].rectTransform.anchoredPosition);
		Assert.Equal(new Vector2(400, -130), stage.iImage[2].rectTransform.anchoredPosition);

		// Talk moves speaker 1 in to x -360 at scale 1, while 5 shifts to x 15 with red 0.5.
		stage.Talk("1");
		Play.Wait(0.2f);
		Assert.Equal(new Vector2(-360, -130), stage.iImage[0].rectTransform.anchoredPosition);
		Assert.Equal(1f, stage.iImage[0].transform.localScale.x);
		Assert.Equal(new Vector2(15, -130), stage.iImage[1].rectTransform.anchoredPosition);
		Assert.Equal(0.5f, stage.iImage[1].color.r);

		// After 5 leaves and SetCharaPosition runs, 3 moves into slot 1, the pair spreads to x
		// -200 and 200, and slot 2 is switched off.
		stage.DelChara("RIG", "5");
		Play.Wait(0.2f);
		stage.SetCharaPosition();
		Play.Wait(0.2f);
		Assert.Equal("3", stage.iImage[1].name);
		Assert.Equal(new Vector2(-200, -130), stage.iImage[0].rectTransform.anchoredPosition);
		Assert.Equal(new Vector2(200, -130), stage.iImage[1].rectTransform.anchoredPosition);
		Assert.False(stage.iImage[2].gameObject.activeSelf);
		Assert.False(stage.IsAnimWorking());
		Play.NoErrors();
	}

	[Fact]
	public void StageStepsThatMoveNoOneStillEnd()
	{
		CharaTalkBalance stage = Stage();
		// Calls that move no one return with IsAnimWorking already false.
		stage.DelChara();
		Assert.False(stage.IsAnimWorking());
		stage.AddChara(0, "LEF", "1");
		Play.Wait(0.2f);
		stage.AddChara(0, "MID", "3");
		Assert.False(stage.IsAnimWorking());
		stage.DelChara("RIG", "3");
		Assert.False(stage.IsAnimWorking());
		// After these steps, 3 entering from the right still gets the two-character layout of x
		// -200 and 170.
		stage.SetFace("3", "2");
		stage.AddChara(0, "RIG", "3");
		Play.Wait(0.2f);
		Assert.Equal(new Vector2(-200, -130), stage.iImage[0].rectTransform.anchoredPosition);
		Assert.Equal(new Vector2(170, -130), stage.iImage[1].rectTransform.anchoredPosition);
		Play.NoErrors();
	}

	[Fact]
	public void StageKeepsEachCharacterWithItsFace()
	{
		CharaTalkBalance stage = Stage();
		// Each entrance comes from the left and waits out its animation; each exit also lays the
		// stage out again.
		Action<string[]> enter = ids =>
		{
			foreach (string id in ids)
			{
				stage.AddChara(0, "LEF", id);
				Play.Wait(0.2f);
			}
		};
		Action<string, string> leave = (move, id) =>
		{
			stage.DelChara(move, id);
			Play.Wait(0.2f);
			stage.SetCharaPosition();
			Play.Wait(0.2f);
		};
		// Once 5 leaves, 1 is in slot 0 and its face 1_2 moved with it at full alpha, while face
		// slot 1 is off.
		enter(new[] { "3", "1", "5" });
		stage.SetFace("1", "2");
		leave("LEF", "5");
		Assert.Equal("1", stage.iImage[0].name);
		Assert.True(stage.iFace[0].gameObject.activeSelf);
		Assert.Equal("1_2", stage.iFace[0].texture.name);
		Assert.Equal(1f, stage.iFace[0].color.a);
		Assert.False(stage.iFace[1].gameObject.activeSelf);

		stage.Reset();
		enter(new[] { "5", "3", "1" });
		stage.SetFace("1", "2");
		// With three on stage and a face set on 1, a fourth entrance switches face slot 0 off.
		enter(new[] { "7" });
		Assert.False(stage.iFace[0].gameObject.activeSelf);

		// A character leaving to the right puts the one remaining back at the centre.
		stage.Reset();
		enter(new[] { "1" });
		stage.AddChara(0, "RIG", "3");
		Play.Wait(0.2f);
		leave("RIG", "3");
		Assert.Equal("1", stage.iImage[0].name);
		Assert.Equal(new Vector2(0, -130), stage.iImage[0].rectTransform.anchoredPosition);

		// 3 entering and leaving from the left must not take 1's face with it.
		enter(new[] { "3" });
		stage.SetFace("1", "2");
		leave("LEF", "3");
		Assert.Equal("1", stage.iImage[0].name);
		Assert.True(stage.iFace[0].gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void TalkGoesOnPastScriptsThatAreMissing()
	{
		Play.NewGame();
		TalkSys talk = Play.Get<TalkSys>("Root/TalkSys");
		// The NEXT and EVENT rows name a missing script; the talk must pass them and still show
		// the plain line after them.
		talk.SetTalk(new[] { new[] { "NEXT", "TextFile/Text/Event/EVENT_NONE" }, new[] { "EVENT", "TextFile/Text/Event/EVENT_NONE" }, new[] { "門外傳來腳步聲。" } });
		Play.Talk("腳步聲");
		// The skip click shows the whole line at once.
		Play.Click("Root/TalkSys/ClickTalkSkip");
		Play.Wait(0.1f);
		Assert.Equal("門外傳來腳步聲。", Play.Shown("Root/TalkSys/Board/TalkBoard/Text"));
		// A missing event closes the talk within four seconds and the Seek music plays.
		talk.SetEvent("EVENT_NONE");
		Play.Wait(4);
		Assert.Null(Play.Find("Root/TalkSys"));
		Assert.Equal("Seek", GlobalSetting.core.aAudio.sCurMU);
		Play.NoErrors();
	}

	[Fact]
	public void GameOverShowsEachEndStepForItsTime()
	{
		Core();
		// Each step carries a CanvasGroup.
		GameObject[] steps = { new GameObject("End0"), new GameObject("End1") };
		foreach (GameObject step in steps)
			step.AddComponent<CanvasGroup>();
		new GameObject("GameOver").AddComponent<GameOver>().EndSteps = steps;
		// After one second only step 0 is active; by 2.5 seconds step 0 is off and step 1 on.
		Play.Wait(1);
		Assert.True(steps[0].activeSelf);
		Assert.False(steps[1].activeSelf);
		Play.Wait(1.5f);
		Assert.False(steps[0].activeSelf);
		Assert.True(steps[1].activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void LoadingCountsOnlyLoadsThatOfferAnAd()
	{
		Play.Seeking();
		GlobalSetting core = GlobalSetting.core;
		// Creates a loading screen under Root, lets one short wait pass, reports whether the named
		// panel is active, then destroys it so the next load starts afresh.
		Func<string, bool> load = panel =>
		{
			GameObject go = GT.Instantiate("Prefab/LoadingAD", "Loading", core.Root);
			Play.Wait(0.02f);
			bool shown = go.transform.Find(panel).gameObject.activeSelf;
			UnityEngine.Object.Destroy(go);
			return shown;
		};
		// With the counter at 2 and the first-load flag set, the first load shows the plain panel
		// without counting; the next shows the ad panel and counts to 3.
		core.isFirstLoadinfAD = true;
		LoadingAD.iLoadingADAndShowAD = 2;
		Assert.True(load("LoadingPanel"));
		Assert.Equal(2, LoadingAD.iLoadingADAndShowAD);
		Assert.True(load("AdWillShowPanel"));
		Assert.Equal(3, LoadingAD.iLoadingADAndShowAD);

		// Setting the flag again with the counter at 3 still shows the ad panel, and the count
		// stays 3.
		core.isFirstLoadinfAD = true;
		Assert.True(load("AdWillShowPanel"));
		Assert.Equal(3, LoadingAD.iLoadingADAndShowAD);

		// From 0, the test-ad flag alone brings the ad panel and sets isShowAd.
		LoadingAD.iLoadingADAndShowAD = 0;
		core.isFirstLoadinfAD = true;
		core.isTestLoadingAD = true;
		Assert.True(load("AdWillShowPanel"));
		Assert.True(core.isShowAd);
		Play.NoErrors();
	}

	[Fact]
	public void ImageProcessEndsEveryStepAndMovesWithinItsBoard()
	{
		Core();
		TalkSys talk = GT.Instantiate("Prefab/TalkSys", "TalkSys").GetComponent<TalkSys>();
		// Disabling the component stops its Update, so the state read back is what SetImageProcess
		// and the work it starts leave there.
		talk.enabled = false;
		talk.transform.position = new Vector3(640, 360, 0);
		// The test takes the private state field's values as 4 and 5, and run puts it at EFFECT
		// before every line.
		FieldInfo state = typeof(TalkSys).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance);
		const int CHECKEND = 4, EFFECT = 5;
		Func<string, int> run = line =>
		{
			state.SetValue(talk, EFFECT);
			talk.SetImageProcess(("IMG_PROCESS," + line).Split(','));
			return (int)state.GetValue(talk);
		};
		// ON creates Photo at 100 by 50 under cBG2 and stays in EFFECT for the 0.5 second fade,
		// then returns to CHECKEND at full alpha.
		Assert.Equal(EFFECT, run("ON,Photo,10,20,100,50,0,1,0.5"));
		Play.Wait(0.5f);
		Assert.Equal(CHECKEND, (int)state.GetValue(talk));
		Image photo = talk.cBG2.transform.Find("Photo").GetComponent<Image>();
		Assert.Equal(1f, photo.color.a);
		Assert.Equal(new Vector2(100, 50), ((RectTransform)photo.transform).sizeDelta);

		// MOVE keeps EFFECT for its 0.1 seconds and ends at local position 30, 40.
		Assert.Equal(EFFECT, run("MOVE,Photo,30,40,1,1,0.1"));
		Play.Wait(0.1f);
		Assert.Equal(CHECKEND, (int)state.GetValue(talk));
		Assert.Equal(new Vector3(30, 40, 0), photo.transform.localPosition);

		// Each of these ends at once, whether from too few fields or an unknown command.
		foreach (string line in new[] { "ON", "X,Photo", "ON,", "XX,Photo", "ON,Photo,0,0", "SCALE,Photo,1,1", "ZOOM_FADE,Photo" })
			Assert.True(CHECKEND == run(line), line);
		// So do a time that does not parse, OFF with one argument, and MOVE or SCALE on the names
		// given.
		Assert.Equal(CHECKEND, run("ON,Photo,0,0,100,100,0,1,x"));
		Assert.Equal(CHECKEND, run("OFF,Photo,1"));
		Assert.Equal(CHECKEND, run("MOVE,Other,0,0,1,1,0.5"));
		Assert.Equal(CHECKEND, run("SCALE,Again,2,2,0.5"));
		// DELETE ends at once, and Photo is gone under cBG2 by the next short wait.
		Assert.Equal(CHECKEND, run("DELETE,Photo"));
		Play.Wait(0.02f);
		Assert.Null(talk.cBG2.transform.Find("Photo"));
		Play.NoErrors();
	}
}
