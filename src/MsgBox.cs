/*
 * Sets one or two choice objects' names to the given ids, fills in the text, and scales the BG
 * child to full size with an overshoot ease over 0.3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class MsgBox : MonoBehaviour {

	public Text Comment;
	public Text Name1;
	public Text Name2;
	public GameObject Id1;
	public GameObject Id2;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// 一般式的缩放设定
	/// </summary>
	/// <param name="comment"></param>
	public void SetMsgBox(string id, string name,string comment)
	{
		//Hide Right
		Id1.name = id;
		if (Name1 != null)
			Name1.text = name;
		// The single-choice layout hides the second choice and centres the first horizontally.
		Id2.gameObject.SetActive(false);
		Id1.gameObject.transform.localPosition = new Vector3(0, Id1.gameObject.transform.localPosition.y, Id1.gameObject.transform.localPosition.z);
		SetComment(comment);
		LeanTween.scale(this.transform.FindChild("BG").gameObject, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeOutBack);
	}

	/// <summary>
	/// 两个选项版本的作用
	/// </summary>
	public void SetMsgBox(string id1,string id2 ,string name1,string name2, string comment)
	{
		// Leaves Id2's active state and Id1's position as they are, so a box reused after the
		// single version keeps that layout.
		Id1.name = id1;
		Id2.name = id2;
		if (Name1 != null)
			Name1.text = name1;
        if (Name2 != null)
            Name2.text = name2;
		SetComment(comment);
		LeanTween.scale(this.transform.FindChild("BG").gameObject, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeOutBack);
	}

	public void SetComment(string str)
	{
		Comment.text = str;
	}
}
