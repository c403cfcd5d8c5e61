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
		Play.Wait(5);
		Assert.Null(Play.Find("GameLogo"));
		Play.Wait(1);
		Assert.NotNull(Play.Find("LOGO"));
		Play.Wait(4);
		Assert.Null(Play.Find("LOGO"));
		Assert.Equal("Title", GlobalSetting.core.aAudio.sCurMU);
		Assert.NotNull(Play.Find("Title/Panel/NewGame"));
		Assert.Null(Play.Find("Title/Panel/Continue"));
		Assert.Equal(new[] { "1", "2", "3" }, Play.Saved.Flag.ConvertAll(f => f.ID).ToArray());

		Play.Launch();
		Play.Wait(10);
		Assert.NotNull(Play.Find("Title/Panel/Continue"));
		Play.NoErrors();
	}

	[Fact]
	public void TitleStartsANewGameContinuesAndExits()
	{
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
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void SettingsMoveTheKnobsAndSaveTheTextSpeed()
	{
		Play.Title();
		Play.Click("Title/Panel/Setting");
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
		for (int i = 0; i < 20; i++)
		{
			Play.Click("Title/RoomChocie1");
			Play.Click("Title/RoomChocie2");
		}
		Play.Click("Title/RoomChocie3");
		Assert.Null(Play.Find("Title/RoomChoice"));
		Play.Click("Title/RoomChocie3");
		Dropdown rooms = Play.Get<Dropdown>("Title/RoomChoice/Room");
		Assert.Equal(22, rooms.options.Count);
		Assert.Equal("2", rooms.options[7].text);
		Player.Exec("select Title/RoomChoice/Room 7");
		Play.Click("Title/RoomChoice/OnRoomChocie");
		Play.Wait(2);
		Assert.Equal(2, Play.GD.RoomID);
		Assert.Equal("BG_02_00", Play.Get<RawImage>("Root/BackGround").texture.name);
		Play.NoErrors();
	}

	[Fact]
	public void LoadingScreensOfferAndForceAds()
	{
		Play.Title();
		Play.Click("Title/Panel/NewGame");
		Play.Wait(1);
		Assert.Equal("林若雪", Play.Text("Root/Loading/Name"));
		Assert.NotNull(Play.Find("Root/Loading/LoadingPanel"));
		Assert.Null(Play.Find("Root/Loading/AdPanel"));
		Play.Wait(1);
		Assert.Null(Play.Find("Root/Loading"));
		Play.Talk();

		Play.GD.Flag[0].ST = 1;
		Play.Click("Root/Seek/PanelObject/Chara_3");
		Play.Talk();
		Play.Wait(3);
		Play.Click("Root/Loading/AdPanel/showAD");
		Assert.Contains("Advertisement.Show video", Play.Output);
		Play.Wait(1);
		Assert.Null(Play.Find("Root/Loading"));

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
}
