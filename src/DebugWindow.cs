/*
 * Keeps a rolling log of the last iMax lines: SetData drops the oldest entry once full, appends
 * the new one, then rebuilds the Text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class DebugWindow : MonoBehaviour {

	public Text tText;

	public int iMax=10;

	List<string> sData = new List<string>();

	// Use this for initialization
	void Start () {
	
	}
	
	void ShowData()
	{
		tText.text = string.Empty;
		if (sData.Count <= 0)
			return;

		for (int i = 0; i < sData.Count; i++)
		{
			tText.text += sData[i]+"\n";
		}
	}

	public void SetData(string str)
	{
		if (sData.Count >= iMax)
			sData.RemoveAt(0);

		sData.Add(str);

		ShowData();
	}
}
