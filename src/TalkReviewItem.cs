/*
 * Fills one row of the dialogue log from a TalkItem: the index in blue brackets, the speaker name
 * colored by charID, the line text, and a portrait sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;
using LitJson;

public class TalkReviewItem : MonoBehaviour {
    public Text m_idx;
    public Text m_charName;
    public Text m_charTalk;
    public Image m_charImage;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setItem(TalkItem oTalkItem)
    {
        bool bNoName = false;
        // A name that is blank after Trim marks narration: the text turns gold, the NoteOS picture
        // is used, and the name becomes an ellipsis, replacing the colored name set below.
        if (oTalkItem.charName.Trim() == string.Empty)
        {
            bNoName = true;
        }


        // charID 1 gets an orange name; every other ID gets green.
        if (oTalkItem.charID == "1")
        {
            m_charName.text = "<color=#F2743BFF>"+ oTalkItem.charName + "</color>";
        }
        else
        {
            m_charName.text = "<color=#4BE866FF>" + oTalkItem.charName + "</color>";
        }

        Sprite useSprite;
        if (bNoName) {
            m_charTalk.text = "<color=#E7D383FF>" + oTalkItem.charTalk + "</color>";
            useSprite = ResourceTool.ImgPrefab.loadSprite("Pic/CharaTalk/NoteOS");
            m_charImage.overrideSprite = useSprite;
            m_charName.text = "<color=#E7D383FF>……</color>";
        }
        else {
            m_charTalk.text = oTalkItem.charTalk;
            //:load圖檔
            if (oTalkItem.charID != "-1")
            {
                useSprite = ResourceTool.ImgPrefab.loadSprite("Pic/CharaTalk/" + oTalkItem.charID);
            }
            else
            {
                useSprite = ResourceTool.ImgPrefab.loadSprite("Pic/CharaTalk/NoteWho");
            }
            m_charImage.overrideSprite = useSprite;
        }

        m_idx.text = "<color=#0095FFFF>[" + oTalkItem.idx + "]</color>";
    }
}
