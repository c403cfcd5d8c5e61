using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the host does: a fresh engine and save folder, scene 0, frames and clicks.
/// </summary>
static class Play
{
	public static string Data;
	static StringWriter output;
	static StringWriter log;

	/// <summary>
	/// A first launch in a new save folder, with a fixed random seed.
	/// </summary>
	public static void Boot()
	{
		Data = Path.Combine(Path.GetTempPath(), "hotel-tests", Guid.NewGuid().ToString("N"));
		Launch();
	}

	/// <summary>
	/// The game started again on the same save folder.
	/// </summary>
	public static void Launch()
	{
		GlobalSetting.core = null;
		BTN_Base.Controller = null;
		LoadingAD.iLoadingADAndShowAD = 0;
		typeof(GT).GetField("SaveTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new float[5]);
		UnityEngine.Random.InitState(1);
		output = new StringWriter();
		log = new StringWriter();
		Console.SetOut(output);
		Console.SetError(log);
		Player.Boot(Data);
	}

	/// <summary>
	/// What the game printed on standard output since the launch.
	/// </summary>
	public static string Output { get { return output.ToString(); } }

	public static void Title()
	{
		Boot();
		Wait(10);
	}

	/// <summary>
	/// A new game from the title: room 1's scenario has begun.
	/// </summary>
	public static void NewGame()
	{
		Title();
		Click("Title/Panel/NewGame");
		Wait(2);
	}

	/// <summary>
	/// A new game whose scenario was played to its end: seeking in room 1.
	/// </summary>
	public static void Seeking()
	{
		NewGame();
		Talk();
		Wait(1);
	}

	/// <summary>
	/// The editor's start in the Start scene, as set in the inspector.
	/// </summary>
	public static Editer Editor()
	{
		Boot();
		Wait(5);
		Editer editer = Get<Editer>("GlobalSetting");
		editer.bEditer = true;
		return editer;
	}

	public static void Wait(float seconds) { Player.Wait(seconds); }

	public static GameObject Find(string path) { return Player.Find(path); }

	public static T Get<T>(string path)
	{
		GameObject go = Player.Find(path);
		Assert.True(go != null, "no active object at " + path);
		return go.GetComponent<T>();
	}

	public static string Text(string path) { return Get<Text>(path).text; }

	public static string Shown(string path) { return Player.Visible(Text(path)); }

	public static void Click(string path)
	{
		GameObject go = Player.Find(path);
		Assert.True(go != null, "no active object at " + path);
		Player.Click(go);
	}

	/// <summary>
	/// Clicks the talk on, half a second apart, until the talk closes or has typed a line that
	/// holds the given text.
	/// </summary>
	public static void Talk(string until = null)
	{
		for (int i = 0; i < 400 && Find("Root/TalkSys") != null; i++)
		{
			GameObject board = Find("Root/TalkSys/Board/TalkBoard/Text");
			if (until != null && board != null && Shown("Root/TalkSys/Board/TalkBoard/Text").Contains(until))
			{
				if ((int)typeof(ShowText).GetField("iState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board.GetComponent<ShowText>()) == 0)
					return;
				Wait(0.1f);
				continue;
			}
			if (Find("Root/TalkSys/ClickTalk") != null)
				Click("Root/TalkSys/ClickTalk");
			Wait(0.5f);
		}
		Assert.True(until == null, "the talk never showed " + until);
	}

	/// <summary>
	/// The title's hidden buttons, as many times as the room picker asks but for the last press of
	/// button 3.
	/// </summary>
	public static void UnlockRoomPicker()
	{
		for (int i = 0; i < 20; i++)
		{
			Click("Title/RoomChocie1");
			Click("Title/RoomChocie2");
		}
		Click("Title/RoomChocie3");
	}

	/// <summary>
	/// From a new title, the hidden picker starts the room at that index of its list.
	/// </summary>
	public static void PickRoom(int index)
	{
		Title();
		UnlockRoomPicker();
		Click("Title/RoomChocie3");
		Player.Exec("select Title/RoomChoice/Room " + index);
		Click("Title/RoomChoice/OnRoomChocie");
	}

	/// <summary>
	/// Seeking in room 1 with the key: the key is taken from the bag and used on the safe, whose
	/// code lock opens.
	/// </summary>
	public static void OpenSafeWithKey()
	{
		if (GlobalSetting.core.CD.iUsingItem != "101")
		{
			Click("Root/UserInterFace/Bag/Hand");
			Wait(0.6f);
			Click("Root/UserInterFace/Bag/Panel/Item1");
		}
		Click("Root/Seek/PanelObject/Item_151");
		Talk("密碼");
		Click("Root/TalkSys/ClickTalk");
		Wait(0.5f);
	}

	/// <summary>
	/// Turns the code lock's eight slots to the digits given.
	/// </summary>
	public static void Dial(string code)
	{
		for (int i = 0; i < 8; i++)
			while (Get<Slot>("Root/TalkSys/Game/Game001/Slot" + i).GetNum() != code[i] - '0')
				Click("Root/TalkSys/Game/Game001/Slot" + i + "/Up");
	}

	public static GlobalData GD { get { return GlobalSetting.core.GD; } }

	public static GlobalData Saved { get { return GT.Deserialize<GlobalData>(Path.Combine(Data, "GlobalData.xml")); } }

	public static void NoErrors() { Assert.True(Engine.ExceptionCount == 0, log.ToString()); }
}
