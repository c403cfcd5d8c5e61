// The host, in place of the engine's player: loads build scene 0 and plays the game from commands
// read one a line on standard input (wait, click, press, release, key, select, set, show, quit; see README).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		string data = "save";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data")
				data = args[i + 1];
			else if (args[i] == "--seed")
				UnityEngine.Random.InitState(int.Parse(args[i + 1]));
		}
		Boot(data);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Exec(line))
				break;
		}
	}

	/// <summary>
	/// A fresh engine with its save folder, and build scene 0 loaded.
	/// </summary>
	public static void Boot(string data)
	{
		Engine.Reset();
		Directory.CreateDirectory(data);
		Application.persistentDataPath = Path.GetFullPath(data);
		SceneManager.LoadScene(0);
		Engine.EndOfFrame();
	}

	/// <summary>
	/// Runs one command line; false once the game should end.
	/// </summary>
	public static bool Exec(string line)
	{
		string[] word = line.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return true;
		GameObject go = word.Length > 1 ? Find(word[1]) : null;
		if (go == null && word.Length > 1 && word[0] != "wait" && word[0] != "key")
		{
			Console.WriteLine("no active object at " + word[1]);
			return true;
		}
		try
		{
			switch (word[0])
			{
				case "wait":
					Wait(float.Parse(word[1], CultureInfo.InvariantCulture));
					break;
				case "click":
					Click(go);
					break;
				case "press":
					Press(go);
					Engine.Frame();
					break;
				case "release":
					Release(go);
					break;
				case "key":
					Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
					Engine.Frame();
					break;
				case "select":
					go.GetComponent<Dropdown>().value = int.Parse(word[2]);
					break;
				case "set":
					Set(go, word[2], word[3]);
					break;
				case "show":
					Console.Write(Show(go));
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command " + word[0]);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
		{
			Console.WriteLine("cannot " + line.Trim() + ": " + e.Message);
		}
		return !Engine.QuitRequested;
	}

	public static void Wait(float seconds)
	{
		for (long n = (long)Math.Round(seconds / Engine.FrameTime); n > 0 && !Engine.QuitRequested; n--)
			Engine.Frame();
	}

	/// <summary>
	/// The active object at a path from a root object, such as "Title/Panel/NewGame".
	/// </summary>
	public static GameObject Find(string path)
	{
		string[] part = path.Split(new char[] { '/' }, 2);
		foreach (GameObject root in Engine.Roots())
		{
			Transform t = root.name != part[0] ? null : part.Length == 1 ? root.transform : root.transform.Find(part[1]);
			if (t != null && t.gameObject.activeInHierarchy)
				return t.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Pointer down, up and click on the object, then one frame in which the mouse button is up.
	/// </summary>
	public static void Click(GameObject go)
	{
		Press(go);
		Release(go);
	}

	/// <summary>
	/// Pointer down on the object.
	/// </summary>
	public static void Press(GameObject go)
	{
		EventTrigger trigger = go.GetComponent<EventTrigger>();
		if (trigger != null)
			EventTrigger.Call(go, trigger.PointerDown);
	}

	/// <summary>
	/// Pointer up and click on the object, then one frame in which the mouse button is up.
	/// </summary>
	public static void Release(GameObject go)
	{
		EventTrigger trigger = go.GetComponent<EventTrigger>();
		if (trigger != null)
		{
			EventTrigger.Call(go, trigger.PointerUp);
			EventTrigger.Call(go, trigger.PointerClick);
		}
		Button button = go.GetComponent<Button>();
		if (button != null)
			EventTrigger.Call(go, button.onClick);
		// As in the engine's event system, a click selects a button and clears the selection on
		// anything else.
		PointerEventData e = new PointerEventData();
		e.selectedObject = button != null ? go : null;
		foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
			Engine.Invoke(() => h.OnPointerClick(e));
		Input.mouseUp = true;
		Engine.Frame();
	}

	/// <summary>
	/// Sets a serialized field from text, as the inspector does.
	/// </summary>
	static void Set(GameObject go, string member, string value)
	{
		string[] part = member.Split('.');
		Component c = Array.Find(go.GetComponents<Component>(), x => x.GetType().Name == part[0]);
		FieldInfo f = c == null ? null : c.GetType().GetField(part[1]);
		if (f == null)
		{
			Console.WriteLine("no field " + member + " on " + go.name);
			return;
		}
		f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// The active objects under go (all roots when null): texts, pictures, alphas and dropdowns,
	/// with "*" on what can be clicked, and where the transform isn't the default; then the music.
	/// </summary>
	public static string Show(GameObject go)
	{
		StringBuilder sb = new StringBuilder();
		if (go != null)
			Show(sb, go, 0);
		else
			foreach (GameObject root in Engine.Roots())
				Show(sb, root, 0);
		if (GlobalSetting.core != null && GlobalSetting.core.aAudio != null)
		{
			Audio audio = GlobalSetting.core.aAudio;
			AudioSource source = audio.GetComponent<AudioSource>();
			sb.AppendLine("music: " + audio.sCurMU + ", clip " + (source.clip != null ? source.clip.name : "none") + (source.isPlaying ? ", playing" : ", stopped"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// A text as it reads on screen, without its colour and size markup.
	/// </summary>
	public static string Visible(string text)
	{
		return Regex.Replace(text, "</?(color|size|b)(=[^>]*)?>", string.Empty);
	}

	/// <summary>
	/// At most two decimals, without trailing zeros or a minus on zero.
	/// </summary>
	static string Number(float v)
	{
		return (Math.Round(v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
	}

	static void Show(StringBuilder sb, GameObject go, int depth)
	{
		if (!go.activeSelf)
			return;
		sb.Append(' ', depth * 2).Append(go.name);
		if (go.GetComponent<Button>() != null || go.GetComponent<EventTrigger>() != null || go.GetComponent<IPointerClickHandler>() != null)
			sb.Append(" *");
		foreach (Behaviour c in go.GetComponents<Behaviour>())
		{
			if (!c.enabled)
				continue;
			if (c is Text)
				sb.Append(" \"" + Visible(((Text)c).text).Replace("\n", "\\n") + "\"");
			else if (c is RawImage)
				sb.Append(" raw:" + (((RawImage)c).texture != null ? ((RawImage)c).texture.name : "none"));
			else if (c is Image)
			{
				Sprite s = ((Image)c).overrideSprite ?? ((Image)c).sprite;
				sb.Append(" img:" + (s != null ? s.name : "none"));
			}
			else if (c is CanvasGroup)
				sb.Append(" alpha:" + ((CanvasGroup)c).alpha.ToString("0.##", CultureInfo.InvariantCulture));
			else if (c is Dropdown)
			{
				Dropdown d = (Dropdown)c;
				sb.Append(" [" + string.Join(",", d.options.ConvertAll(o => o.text)) + "] value:" + d.value);
			}
			if (c is Graphic && ((Graphic)c).color.a < 1f)
				sb.Append(" (a=" + ((Graphic)c).color.a.ToString("0.##", CultureInfo.InvariantCulture) + ")");
		}
		Transform t = go.transform;
		string at = Number(t.localPosition.x) + "," + Number(t.localPosition.y);
		if (at != "0,0")
			sb.Append(" at:" + at);
		string scale = Number(t.localScale.x) + "," + Number(t.localScale.y);
		if (scale != "1,1")
			sb.Append(" scale:" + scale);
		Quaternion q = t.rotation;
		string z = Number((float)(Math.Atan2(2 * (q.x * q.y + q.w * q.z), q.w * q.w - q.x * q.x + q.y * q.y - q.z * q.z) * 180 / Math.PI));
		if (z != "0")
			sb.Append(" rot:" + z);
		sb.AppendLine();
		foreach (Transform child in go.transform)
			Show(sb, child.gameObject, depth + 1);
	}
}
