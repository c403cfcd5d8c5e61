/*
 * Builds a scrolling log of past dialogue. runTalkReview orders the entries, replaces the
 * content's children with one TalkReviewItem per entry, and makes the content tall enough to hold
 * them all; btn_close destroys the whole log.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using LitJson;

public class TalkReview : MonoBehaviour {

    public GameObject ItemContent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void runTalkReview(List<TalkItem> oTalkList)
    {
        // Negating CompareTo sorts by descending idx, so the latest line comes first; List.Sort
        // works in place, so the caller's list is reordered too.
        System.Comparison<TalkItem> comparison = (x, y) => (-1) * x.idx.CompareTo(y.idx);
        oTalkList.Sort(comparison);
        //清除Item
        foreach (Transform child in ItemContent.transform)
        {
            Destroy(child.gameObject);
        }

        int iIndex = 0;
        foreach(TalkItem one in oTalkList)
        {
            GameObject itemPic = GT.Instantiate("Prefab/TalkReviewItem", "TalkReviewItem_" + iIndex, ItemContent.transform);
            TalkReviewItem oTalkreviewOne = itemPic.GetComponent<TalkReviewItem>();
            oTalkreviewOne.setItem(one);
            iIndex = iIndex + 1;

            //更改Content區塊大小
            Vector2 oldsize = ItemContent.GetComponent<RectTransform>().sizeDelta;
            float fItemHeight = itemPic.GetComponent<RectTransform>().rect.height;
            // The content only grows: 12 entries of 80 units set the height to 960, unless it is
            // already larger.
            if (oldsize.y <= (oTalkList.Count*fItemHeight))
            {
                ItemContent.GetComponent<RectTransform>().sizeDelta = new Vector2(oldsize.x, (oTalkList.Count * fItemHeight));
            }
            
        }
    }

    public void btn_close()
    {
        Destroy(this.gameObject);
    }
}
