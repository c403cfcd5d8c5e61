using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using LitJson;

public class TalkBoard : MonoBehaviour
{
    public ShowText cText;
    public RawImage iImg;

    public void Start()
    {

    }

    public void Skip()
    {
        cText.Skip();
    }

    public void Reset()
    {
        SetData(string.Empty);
        // A single space hides the name plate, the same as an empty name.
        SetCharaName(" ");
    }

    /**
     * set speaker name
     *  @param ( string )    person name
     */
    public void SetCharaName(string str)
    {
        cText.SetCharaName(str);
    }

    /**
     * set talkboard content.
     *  @param ( string )    talk content
     */
    public void SetData(string str)
    {
        cText.SetData(str);
    }

    public void SetVisible(bool vis)
    {
        iImg.enabled = vis;
        cText.SetVisible(vis);
        if (!vis)
        {
            cText.SetCharaName(" ");
            iImg.gameObject.GetComponent<CanvasGroup>().alpha = 0.0f;
        }
        else
        {
            iImg.gameObject.GetComponent<CanvasGroup>().alpha = 1.0f;
        }
    }

    /**
     * if talk board showing now.
     *  @return bool value.
     */
    public bool GetClick()
    {
        return cText.GetClick();
    }
}
