/*
 * Static helpers that other classes share: five fixed-time stopwatches, per-frame tweens that map
 * a step now out of max onto position, scale or alpha, text lookups built on MTextReader, XML save
 * and load, prefab spawning, and named messages to the controller. The tweens keep no state, so
 * callers pass a rising now each frame. LinkCheck polls network reachability.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

//公用類別
public class GT : UnityEngine.Object
{
	//設置時間專用
	public enum SETTIME
	{
		/// <summary>
		/// Names index the SaveTime slots, so SetTime((int)SETTIME.Bag) and
		/// CompTime((int)SETTIME.Bag, s) share slot 2.
		/// </summary>
		Loading,
		TalkBoard,
		Bag,
		Reserved1,
		Reserved2
	}

	/// <summary>
	/// One start time per SETTIME value; an id outside 0 to 4 throws. Slots start at zero, so
	/// CompTime is true once fixed time exceeds sec after launch.
	/// </summary>
	private static float[] SaveTime = new float[5];


	/// <summary>
	/// Per-instance reachability watcher; its Update must be called every frame to advance.
	/// </summary>
	public LinkCheck m_Link = new LinkCheck();

	#region 設置時間
	public static void SetTime()
	{
		SaveTime[0] = Time.fixedTime;
	}

	public static void SetTime(int id)
	{
		SaveTime[id] = Time.fixedTime;
	}
	#endregion

	#region 時間比較
	public static bool CompTime(float sec)
	{
		return CompTime(0, sec);
	}

	/// <summary>
	/// Time.fixedTime advances in physics steps, so resolution is the fixed timestep. Set at 3.0,
	/// CompTime(id, 0.5) turns true at 3.5.
	/// </summary>
	public static bool CompTime(int id, float sec)
	{
		float temp = Time.fixedTime - SaveTime[id];
		if (temp >= sec)
			return true;
		return false;
	}

	#endregion
	#region 物件狀態控制 (MOVE,ANGLE,SCALE,DISPLAY,INIT)

	/// <summary>
	/// Linear step on anchored Y: y1 + (y2 - y1) * now / max, so y1 0, y2 100, now 30, max 60 gives
	/// 50. A max of zero gives infinity or NaN.
	/// </summary>
	public static void MoveRect_Y(GameObject obj,float y1,float y2,float now,float max)
	{
		float dis = (y2 - y1) * now / max + y1;
		obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj.GetComponent<RectTransform>().anchoredPosition.x, dis);
	}
	public static void MoveBoard_X(GameObject obj,float x1,float x2,float now,float max)
	{
		float distance = (x2 - x1) * now / max + x1;
		obj.transform.position = new Vector3(distance, obj.transform.position.y, obj.transform.position.z);
	}

	public static void MoveBoard_Y(GameObject obj, float y1, float y2, float now, float max)
	{
		float distance = (y2 - y1) * now / max + y1;
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, distance, obj.transform.localPosition.z);
	}

	/// <summary>
	/// Moves world X and Y along a straight line with one shared now / max fraction, keeping z.
	/// </summary>
	public static void MoveBoard(GameObject obj, float x1,float x2,float y1, float y2, float now, float max)
	{
		float distance =(x2-x1) * now / max + x1;
		float distance2 =(y2-y1)* now / max + y1;
		obj.transform.position = new Vector3(distance, distance2, obj.transform.position.z);
	}

	public static void MoveBoard_Local(GameObject obj, float x1, float x2, float y1, float y2, float now, float max)
	{
		float distance = (x2 - x1) * now / max + x1;
		float distance2 = (y2 - y1) * now / max + y1;
		obj.transform.localPosition = new Vector3(distance, distance2, obj.transform.localPosition.z);
	}

	/// <summary>
	/// Ease-out: the offset is scaled by sin(pi/2 * now / max), fast at first and slowing near x2,
	/// y2; at now = max / 2 it is about 71% of the way.
	/// </summary>
	public static void MoveBoard_Sin1(GameObject obj,float x1,float x2,float y1,float y2,float now,float max)
	{
		float distance =(x2-x1) *Mathf.Sin(3.14159f/2 * now / max)+ x1;
			float distance2 =(y2-y1)*Mathf.Sin(3.14159f/2 * now / max) + y1;
		obj.transform.position = new Vector3(distance, distance2, obj.transform.position.z);
	}

	/// <summary>
	/// Cosine reverses the endpoints: the object sits at x2, y2 when now is 0 and reaches x1, y1 at
	/// max.
	/// </summary>
	public static void MoveBoard_Sin2(GameObject obj, float x1, float x2, float y1, float y2, float now, float max)
	{
		float distance = (x2 - x1) * Mathf.Cos(3.14159f / 2 * now / max) + x1;
		float distance2 = (y2 - y1) * Mathf.Cos(3.14159f / 2 * now / max) + y1;
		obj.transform.position = new Vector3(distance, distance2, obj.transform.position.z);
	}

	public static void MoveBoard_Y_Sin_0_90(GameObject obj,  float y1, float y2, float now, float max)
	{
		float tempSIN = Mathf.Sin((now / max) * (3.14159f * 0.5f));
		float distance = (y2 - y1) * tempSIN + y1;
		obj.transform.position = new Vector3(obj.transform.position.x, distance, obj.transform.position.z);
	}

	public static void MoveBoard_Y_Cos_0_90(GameObject obj,  float y1, float y2, float now, float max)
	{
		// 1 - cos gives an ease-in: 0 at the start, about 0.29 halfway, 1 at max, ending at y2.
		float tempSIN = 1- Mathf.Cos((now / max) * (3.14159f * 0.5f));
		float distance =(y2-y1) * tempSIN + y1;
		obj.transform.position = new Vector3(obj.transform.position.x,distance, obj.transform.position.z);
	}

	
	public static void ChangeOBJScale(GameObject obj, float s1, float s2, float now, float max)
	{
		float tempScale = (s2 - s1) * now / max + s1;
		obj.transform.localScale = new Vector3(tempScale, tempScale, obj.transform.localScale.z);
	}

	public static void ChangeOBJScale_Sin1(GameObject obj,  float s1, float s2, float now, float max)
	{
		float tempScale = (s2 - s1) * Mathf.Sin(3.14159f / 2 * now / max) + s1;
		obj.transform.localScale = new Vector3(tempScale, tempScale, obj.transform.localScale.z);
	}

	public static void ChangeOBJScale_Sin2(GameObject obj, float s1, float s2, float now, float max)
	{
		// Cosine runs from s2 at now 0 down to s1 at max, so this shrinks when s2 is the larger
		// value.
		float tempScale = (s2 - s1) * Mathf.Cos(3.14159f / 2 * now / max) + s1;
		obj.transform.localScale = new Vector3(tempScale, tempScale, obj.transform.localScale.z);
	}

	/// <summary>
	/// The object must carry a CanvasGroup for the alpha write to work.
	/// </summary>
	public static void ChangeCanvasGroupAlpha(GameObject obj, float a1, float a2,float now,float max)
	{
		float dis = (a2 - a1) * now / max + a1;
		obj.GetComponent<CanvasGroup>().alpha = dis;
	}

	/// <summary>
	/// Straight line from x1, y1 to x2, y2 plus an arc power * sin(pi * now / count), zero at both
	/// ends; power 2 lifts the object by 2 when now is count / 2.
	/// </summary>
	public static void JumpObj(GameObject obj, float x1, float x2, float y1, float y2, float power, float now, float count)
	{
		float tempSin = Mathf.Sin(now / count * 3.14159f);
		float distance = (x2 - x1) * now / count+x1;
		float distance2 = (y2 - y1) * now / count+power*tempSin+y1;
		SetPositionXY(obj, distance, distance2);
	}

	public static void SetScaleXY(GameObject obj, float x, float y)
	{
		SetScale(obj, x, y, obj.transform.localScale.z);
	}

	public static void SetScale(GameObject obj, float x, float y, float z)
	{
		obj.transform.localScale = new Vector3(x, y, z);
	}

	public static void ChangeOBJScale(GameObject obj, float x1, float x2, float y1, float y2, float now, float max)
	{
		float scaleX = (x2-x1) * now / max + x1;
		float scaleY = (y2 - y1) * now / max + y1;
		obj.transform.localScale = new Vector3(scaleX, scaleY, obj.transform.localScale.z);
	}

	public static void SetOBJOutOfScreen(GameObject obj)
	{
		// Hides an object by pushing world z to Config.Disable, skipping the write when z already
		// matches.
		if (obj.transform.position.z != GT.Config.Disable)
			SetPositionZ(obj, GT.Config.Disable);
	}

	public static void SetPositionZ(GameObject obj, float z)
	{
		SetPosition(obj, obj.transform.position.x, obj.transform.position.y, z);
	}

	public static void SetPositionXY(GameObject obj, float x, float y)
	{
		SetPosition(obj, x, y, obj.transform.position.z);
	}

	public static void SetPosition(GameObject obj, float x, float y, float z)
	{
		obj.transform.position = new Vector3(x, y, z);
	}

	public static void SetLocalPositionZ(GameObject obj, float z)
	{
		SetLocalPosition(obj, obj.transform.localPosition.x, obj.transform.localPosition.y, z);
	}

	public static void SetLocalPositionXY(GameObject obj, float x, float y)
	{
		SetLocalPosition(obj, x, y, obj.transform.localPosition.z);
	}

	public static void SetLocalPosition(GameObject obj, float x, float y, float z)
	{
		obj.transform.localPosition = new Vector3(x, y, z);
	}

	public static void SetRotation(GameObject obj, float x, float y, float z, float w)
	{
		obj.transform.rotation = new Quaternion(x, y, z, w);
	}

	public static void RotateOBJ(GameObject obj, float x, float y, float z)
	{
		obj.transform.Rotate(new Vector3(x, y, z));
	}

	#endregion
	#region 讀字串相關
	
	/// <summary>
	/// The bool from LoadTextFile is dropped, so on a failed load the returned reader's Array stays
	/// null.
	/// </summary>
	public static MTextReader ReadFile(string filename, char[] trims)
	{
		MTextReader temp = new MTextReader();
		temp.LoadTextFile(filename, trims);
		return temp;
	}

	public static MTextReader ReadFile(string filename)
	{
		MTextReader temp = new MTextReader();
		temp.LoadTextFile(filename);
		return temp;
	}

	/// <summary>
	/// Returns the row whose first cell equals id, or null when loading fails or no row matches.
	/// </summary>
	public static string[] GetTextRow(string filename, string id)
	{
		MTextReader tempM = new MTextReader();
		bool tempb = tempM.LoadTextFile(filename);
		if (tempb)
		{
			int temp = tempM.GetNumFromID(id);
			if (temp >= 0)
				return tempM.Array[temp];
		}
		return null;
	}

	public static string GetText(string filename, string id)
	{
		return GetText(filename, id, 1);
	}

	/// <summary>
	/// Reloads and reparses the file on every call. Returns column leng of the row whose column 0
	/// is id, turning literal backslash-n pairs into newlines; a missing id gives an empty string.
	/// </summary>
	public static string GetText(string filename, string id, int leng)
	{
		MTextReader tempM = new MTextReader();
		bool tempb = tempM.LoadTextFile(filename);
		if (tempb)
		{
			return tempM.GetString(id, leng).Replace("\\n", "\n");
		}
		Debug.Log("*****GetText error!!! : " + tempb);
		return string.Empty;
	}

	/// <summary>
	/// num counts only the rows kept after blank and # lines are dropped.
	/// </summary>
	public static string GetTextID(string filename, int num)
	{
		MTextReader tempM = new MTextReader();
		bool tempb = tempM.LoadTextFile(filename);
		if (tempb)
		{
			return tempM.Array[num][0];
		}
		Debug.Log("*****GetText error!!! : " + tempb);
		return string.Empty;
	}

	public static string GetText(string filename, string id, string language)
	{
		MTextReader tempM = new MTextReader();
		bool tempb = tempM.LoadTextFile(filename);
		if (tempb)
		{
			return tempM.GetString(id, language).Replace("\\n", "\n");
		}
		Debug.Log("*****GetText error!!! : " + tempb);
		return string.Empty;
	}

	public static void SetText(GameObject obj, string str)
	{
		obj.GetComponent<TextMesh>().text = str;
	}

	public static void SetText(GameObject obj, string str, int length)
	{
		SetText(obj, str, length, "\n");
	}

	/// <summary>
	/// Width counting treats characters U+4E00 to U+9FBF as 2 and others as 1, and a newline resets
	/// the count. When the count passes length, insert goes in before the current character and the
	/// count restarts, so length 4 turns abcde into abcd, newline, e.
	/// </summary>
	public static void SetText(GameObject obj, string str, int length, string insert)
	{
		int l = 0;

		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] >= 0x4e00 && str[i] <= 0x9fbf)
			{
				l = l + 2;
			}
			else
			{
				if (str[i] == '\n')
					l = 0;
				else
					l++;
			}

			if (l > length)
			{
				l = 0;
				str = str.Insert(i, insert);
			}
		}
		obj.GetComponent<TextMesh>().text = str;
	}

	/// <summary>
	/// Same wrap as the static version, always inserting a newline and returning the text.
	/// </summary>
	public string SetText(string str, int length)
	{
		int l = 0;

		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] >= 0x4e00 && str[i] <= 0x9fbf)
			{
				l = l + 2;
			}
			else
			{
				if (str[i] == '\n')
					l = 0;
				else
					l++;
			}

			if (l > length)
			{
				l = 0;
				str = str.Insert(i, "\n");
			}
		}
		return str;
	}

	/// <summary>
	/// Commas are placed by offset from the end, largest group first, since each comma lengthens
	/// the string: 1234567 becomes 1,234567, then 1,234,567.
	/// </summary>
	public string IntToMoney(int num)
	{
		string strMoney = num.ToString();
		if (num >= 1000000000)
			strMoney = strMoney.Insert(strMoney.Length - 9, ",");
		if (num >= 1000000)
			strMoney = strMoney.Insert(strMoney.Length - 6, ",");
		if (num >= 1000)
			strMoney = strMoney.Insert(strMoney.Length - 3, ",");
		return strMoney;
	}

	#endregion
	#region 取得相關位置的訊息

	//取得主相機相對位置
	public static float GetPoFromCamera_X(int num)
	{
		return num * 10000;
	}
	#endregion
	#region 序列化與解除序列化
	public static T Serialize<T>(string filename, T data)
	{
		using (FileStream stream = new FileStream(filename, FileMode.Create))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			serializer.Serialize(stream, data);
		}
		return data;
	}

	/// <summary>
	/// A missing file throws. A null XmlResolver stops the reader from resolving external resources
	/// while parsing.
	/// </summary>
	public static T Deserialize<T>(string filename)
	{
		T data;
		using (FileStream stream = new FileStream(filename, FileMode.Open))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(stream, settings))
			{
				data = (T)serializer.Deserialize(reader);
			}
		}
		return data;
	}
	#endregion
	#region 實體化
	/// <summary>
	/// 實體化物件使用函式
	/// </summary>
	/// <param name="path">生成檔案的位置,需從Resources以下開始索引</param>
	/// <param name="name">生成的檔案要取怎樣的名子,如果不設定則使用預設名子</param>
	/// <returns></returns>
	public static GameObject Instantiate(string path, string name)
	{
		// A wrong path makes Load return null and Instantiate throw. An empty name keeps Unity's
		// default clone name.
		GameObject temp = Resources.Load(path) as GameObject;
		temp = Instantiate(temp);
		if (name.Length > 0)
			temp.name = name;

		temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		temp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		return temp;
	}

	/// <summary>
	/// 實體化物件使用函式
	/// </summary>
	/// <param name="prefabObj">要拿來實體化的 Prefab Obj</param>
	/// <param name="name">生成的檔案要取怎樣的名子,如果不設定則使用預設名子</param>
	/// <param name="Parent">父物件的Transform</param>
	/// <returns></returns>
	public static GameObject Instantiate(GameObject prefabObj,string name, Transform Parent)
	{
		GameObject temp = GameObject.Instantiate(prefabObj);
		if (name.Length > 0)
			temp.name = name;
		// Parenting first makes the scale and position resets below relative to Parent.
		temp.transform.SetParent(Parent);

		temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		temp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		return temp;
	}

	public static GameObject Instantiate(string path, string name, Transform Parent)
	{
		GameObject temp = Resources.Load(path) as GameObject;
		temp = Instantiate(temp);
		if (name.Length > 0)
			temp.name = name;
		temp.transform.SetParent(Parent);

		temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		temp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		return temp;
	}
	#endregion

	/// <summary>
	/// 传入List<GameObject> 把该List所有的GameObject都Destory()掉
	/// </summary>
	/// <param name="ObjCase"></param>
	public static void ClearGameObjectCase(List<GameObject> ObjCase)
	{
		// Destroy takes effect at the end of the frame, but the list is emptied at once.
		for (int i = 0; i < ObjCase.Count; i++)
		{
			UnityEngine.Object.Destroy(ObjCase[i]);
		}
		ObjCase.Clear();
	}

	public static void SendMSG2Ctrl(string msg)
	{
		// Wraps the message in a throwaway GameObject whose name carries the text, since BTNProc
		// takes a GameObject, and destroys it after the call.
		GameObject obj = new GameObject();
		obj.name = msg;
		GlobalSetting.core.GetController().BTNProc(obj);
		UnityEngine.Object.Destroy(obj);
	}

	public static void SimpleMSG(string msg, float px, float py, Transform parent)
	{
		GameObject obj = GT.Instantiate("Prefab/SimpleMSG", "SimpleMSG", parent);
		obj.transform.localPosition = new Vector3(px, py, 0f);
		obj.GetComponent<SimpleMSG>().SetText(msg, 24);
	}

	public static Texture SetGrayScale(Texture source)
	{
		// source must be a readable Texture2D; the result is a new texture of the same size that
		// keeps each pixel's alpha.
		Texture2D sourceT = source as Texture2D;
		//讀黑白化的 default
		Texture2D temp = new Texture2D(sourceT.width, sourceT.height);
		for (int i = 0; i < sourceT.width; i++)
		{
			for (int j = 0; j < sourceT.height; j++)
			{
				Color tempC = sourceT.GetPixel(i, j);
				float tempA = tempC.grayscale;
				temp.SetPixel(i, j, new Color(tempA, tempA, tempA, tempC.a));
			}
		}
		// Apply uploads the SetPixel changes; without it the new texture would not show them.
		temp.Apply();
		return temp;
	}

	/// <summary>
	/// Polls reachability on a timer and reports a lost link after enough failed checks in a row.
	/// </summary>
	public class LinkCheck
	{
		private int Count;
		private float WaitTime = 5f;
		private float UpdateTime = 1f;
		private float Timer = 1f;

		public LinkCheck() { }

		public bool Update()
		{
			// Counts down by frame time and checks only when Timer runs out, then rearms with
			// UpdateTime.
			Timer -= Time.deltaTime;
			if (Timer > 0)
				return false;

			Timer = UpdateTime;
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				// With the defaults, the sixth failed check in a row, about six seconds after
				// loss, returns true, and later failed checks keep returning true. WaitTime counts
				// checks, so it equals seconds only while UpdateTime is 1.
				if (Count >= WaitTime)
				{
					return true;
				}
				Count++;
			}
			else
			{
				// Any reachable check clears the streak.
				Count = 0;
			}
			return false;
		}

		/// <summary>
		/// 设置等待时间，预设是5秒
		/// </summary>
		/// <param name="sec"></param>
		public void SetWaitTime(float sec)
		{
			WaitTime = sec;
		}

		/// <summary>
		/// 设置LinkChecker多久更新一次，预设是1秒
		/// </summary>
		/// <param name="sec"></param>
		public void SetUpdateTime(float sec)
		{
			UpdateTime = sec;
		}

	}

	private static class Config
	{
		public const int Disable = 9999;
	}
}
