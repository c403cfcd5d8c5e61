/*
 * Loads a comma-separated text asset from Resources into a jagged string table. Cells are looked
 * up either by the value in a given column or by header names in the second kept row. LoadTextFile
 * must succeed before any lookup, since every lookup walks Array.
 */
using UnityEngine;
using System.Collections;

//檔名一定要完整，路徑可有可無
public class MTextReader
{
	//讀進來最下層的結構
	//Array[num][num]
	public string[][] Array;

	private string KeyName = "ID";//ExcelToTXT:第一欄文字一定要是 ID

	#region start and update
	void Start()
	{

	}

	void Update()
	{

	}
	#endregion
	#region LoadTextFile
	//FilterChar{'\r','"'}
	public bool LoadTextFile(string sFileName)
	{
		char[] trims = { '\r', '"' };
		return LoadTextFile(sFileName, trims);
	}

	public bool LoadTextFile(string sFileName, char[] trims)
	{
		TextAsset binAsset = Resources.Load(sFileName, typeof(TextAsset)) as TextAsset;
		if (binAsset == null)
		{
			Debug.LogError("*****LoadFile Failed :" + sFileName);
			return false;
		}

		string sFileCont = binAsset.text;

		// Splitting on newline alone leaves a trailing carriage return on each line, which the
		// default trims strip.
		string[] sRow = sFileCont.Split(new char[] { '\n' });
		ArrayList tempArray = new ArrayList();
		for (int i = 0; i < sRow.Length; i++)
		{
			//當資料的長度超過1且沒有#字號時,才會加進去
			if ((sRow[i].Length > 1) && (sRow[i].Split(new char[] { '#' }).Length <= 1))
				tempArray.Add(sRow[i]);
		}
		Array = new string[tempArray.Count][];

		for (int a = 0; a < tempArray.Count; a++)
		{
			// Cells split on every comma, so a quoted field containing a comma becomes two cells;
			// quotes are only trimmed from cell ends.
			Array[a] = ((string)tempArray[a]).Split(new char[] { ',' });
			for (int t = 0; t < Array[a].Length; t++)
			{
				Array[a][t] = Array[a][t].Trim(trims);
			}
		}

		return true;
	}
	#endregion
	/// <summary>
	/// 依片頭搜尋index
	/// </summary>
	/// <param name="Name"></param>
	/// <returns></returns>
	private int GetIndex(string Name)
	{
		// Header names are read from Array[1], the second kept row, not the first.
		for (int i = 0; i < Array[1].Length; i++)
		{
			if (Array[1][i] == Name)
				return i;
		}
		//if いないよ
		return -1;
	}

	/// <summary>
	/// 依片頭上的key搜尋index
	/// </summary>
	/// <param name="inkey">片頭的名子</param>
	/// <param name="sData">找這個片頭名子下面的divider名</param>
	/// <returns></returns>
	private int GetIndexForKey(int inkey, string sData)
	{
		for (int i = 0; i < Array.Length; i++)
		{
			// Passes over a row too short to hold the column and searches the rows after it.
			if (Array[i].Length <= inkey)
				continue;
			if (Array[i][inkey] == sData)
				return i;
		}
		//if いないよ
		return -1;
	}

	public int GetNumFromID(string id)
	{
		for (int i = 0; i < Array.Length; i++)
		{
			// The first match wins, so duplicate ids resolve to the earliest row.
			if (Array[i][0] == id)
				return i;
		}
		//if いないよ
		return -1;
	}

	public string[] GetStringFromKeyName(string id)
	{
		for (int i = 0; i < Array.Length; i++)
		{
			if (Array[i][0] == id)
				return Array[i];
		}
		//if いないよ
		return null;
	}

	#region get string
	public string GetString(string ID_Value, int num)
	{
		int tempNum = GetIndexForKey(0, ID_Value);
		if (tempNum < 0)
		{
			Debug.Log("ID_Value is not Found : " + ID_Value);
			return string.Empty;
		}

		// num must be below the row's cell count, or the indexer throws.
		return Array[tempNum][num];
	}
	/// <summary>
	/// With a header row ID,EN,JP and a row A1,Hi,Yo, GetString("A1", "JP") finds the ID column 0,
	/// then row A1, then column 2, and returns Yo.
	/// </summary>
	public string GetString(string ID_Value, string Target_Name)
	{
		//1搜尋到轉換名Phrase
		int LineCol = GetIndex(KeyName);
		if (LineCol < 0)
		{
			Debug.Log("KeyName is Error");
			return string.Empty;
		}
		//2搜尋ID_Value
		int LineRow = GetIndexForKey(LineCol, ID_Value);
		if (LineRow < 0)
		{
			Debug.Log("ID_Value is not Found");
			return string.Empty;
		}
		//3輸出第ID_Value那行的,Taget_Name那一列的值
		int LineCol2 = GetIndex(Target_Name);
		if (LineCol2 < 0)
		{
			Debug.Log("Target_Name is not Found");
			return string.Empty;
		}
		if (Array[LineRow].Length <= LineCol2)
		{
			Debug.Log("Target_Value is not Found");
			return string.Empty;
		}
		//answer
		string Answer = Array[LineRow][LineCol2];
		return Answer;
	}
	#endregion
}
