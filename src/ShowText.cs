/*
 * Types dialogue out one character at a time, with inline @ control codes. SetData resets the
 * style and countdown and enters SHOW. Each Update then counts iCDN down and, when it runs out,
 * applies any codes at the cursor and appends the next character wrapped in rich text tags for its
 * color and size. GetClick during SHOW turns on skip, which lets one Update reveal many
 * characters, and returns true once the line is done. processText gives a plain copy of such a
 * string with the codes removed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using LitJson;

public class ShowText : MonoBehaviour
{
    public Text tText;
    public RawImage iName;
    public Text tName;
    int iCount;
    int iState;
    string sData;
    string sColor = "w";
    public int Text_Size1 = 20;
    public int Text_Size2 = 30;
    string sSize = "x";
    int iCDN;
    bool bSkip;
    string sTime;

    static Dictionary<string, int> n;


    public enum STATE
    {
        START = 0,
        SHOW = 1,
    }

    // Use this for initialization
    void Start()
    {

    }

    public static string processText(string sText)
    {
        int iPreventDeadloop = 0;

        string sResult = sText;
        while (sResult.Contains("@"))
        {
            iPreventDeadloop++;
            if (iPreventDeadloop > 1000)
                break;

            if (sResult.Contains("@n"))
            {
                sResult = sResult.Replace("@n", "\n");
            }
            else
            {
                int iStartPos = sResult.IndexOf("@");
                string sInner = sResult.Substring(iStartPos, Math.Min(2, sResult.Length - iStartPos));
                sResult = sResult.Replace(sInner, string.Empty);
            }
        }

        return sResult;
    }

    // Update is called once per frame
    void Update()
    {
        switch (iState)
        {
            case (int)STATE.SHOW:
                int iPreventDeadloop = 0;
                // Without skip the loop runs once and reveals at most one character per countdown.
                // With skip, iCDN is not refilled, so it stays at or below zero and each pass
                // reveals a character, up to about 500 per frame.
                while (true)
                {
                    --iCDN;
                    if (iCDN <= 0)
                    {
                        if (!bSkip)
                            iCDN = GlobalSetting.core.GetTextSpeedCDN();
                        int loc = 0;
                        // Consecutive codes are used up before the next visible character, so with
                        // a speaker name set, @r@yA shows A in red at Text_Size1. After six codes
                        // in a row the loop stops, and any further codes are read on a later pass.
                        while (string.Compare(getData(iCount), "@") == 0)
                        {
                            // A string ending in "@" gives an empty type, logged as unknown.
                            string type = getData(iCount + 1);

                            switch (type)
                            {
                                case "0":
                                case "1":
                                case "2":
                                case "3":
                                case "4":
                                case "5":
                                    sTime = type;
                                    break;
                                //文字顏色
                                case "r":
                                case "g":
                                case "b":
                                case "w":
                                case "o":
                                    sColor = type;
                                    break;
                                //文字變大小
                                case "x":
                                case "y":
                                case "z":
                                    sSize = type;
                                    break;
                                //文字換行
                                case "n":
                                    tText.text += "\n";
                                    break;
                                default:
                                    Debug.LogError("*****ShowText key Set unknow command!!! :" + type);
                                    break;
                            }
                            iCount += 2;

                            ++loc;
                            if (loc > 5)
                            {
                                Debug.LogError("*****ShowText whileloop error!!! protect2:" + loc);
                                break;
                            }

                            if (iCount >= sData.Length)
                                break;
                        }
                        if (string.Compare(getData(iCount), "@") != 0)
                        {
                            if (iCount >= sData.Length)
                            {
                                // The text ended on a control code: the line is finished.
                                iState = (int)STATE.START;
                                break;
                            }
                            // Each character gets its own complete tags, so tText holds valid rich
                            // text after every step even though the line is built piece by piece.
                            string sRePlace = sData[iCount].ToString();
                            // Text with no speaker name, set through SetCharaName with an empty or
                            // space name, is wrapped in gold before any color code is applied.
                            if (tName.text.Length < 1)
                            {
                                sRePlace = "<color=#E5D48F>" + sRePlace + "</color>";
                            }
                            switch (sColor)
                            {
                                case "w":
                                    break;
                                case "r":
                                    sRePlace = "<color=red>" + sRePlace + "</color>";
                                    break;
                                case "g":
                                    sRePlace = "<color=#00aa00ff>" + sRePlace + "</color>";
                                    break;
                                case "b":
                                    sRePlace = "<color=blue>" + sRePlace + "</color>";
                                    break;
                                case "h":
                                    sRePlace = "<color=#E5D48F>" + sRePlace + "</color>";
                                    break;
                                case "o":
                                    sRePlace = "<color=#ffa500ff>" + sRePlace + "</color>";
                                    break;
                                default:
                                    break;
                            }
                            switch (sSize)
                            {
                                case "x":
                                    break;
                                case "y":
                                    sRePlace = "<size=" + Text_Size1 + ">" + sRePlace + "</size>";
                                    break;
                                case "z":
                                    sRePlace = "<size=" + Text_Size2 + ">" + sRePlace + "</size>";
                                    break;
                                default:
                                    break;
                            }
                            tText.text += sRePlace;
                            ++iCount;
                        }
                    }
                    // Reaching the end, whether after a character or after trailing codes, returns
                    // to START, so GetClick reports the line as done.
                    if (iCount >= sData.Length)
                    {
                        iState = (int)STATE.START;
                        break;
                    }
                    if (bSkip == false)
                        break;

                    ++iPreventDeadloop;
                    if (iPreventDeadloop > 500)
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns an empty string past the end, so lookahead such as iCount + 1 never indexes out of
    /// range.
    /// </summary>
    string getData(int idx)
    {
        string result = string.Empty;
        if (idx < sData.Length)
            result = sData[idx].ToString();
        return result;
    }

    /// <summary>
    /// START means the line is fully shown and the caller may move on. In SHOW the click only turns
    /// on skip so the rest appears quickly, and false is returned.
    /// </summary>
    public bool GetClick()
    {
        switch (iState)
        {
            case (int)STATE.START:
                return true;

            case (int)STATE.SHOW:
                bSkip = true;
                return false;

            default:
                return true;
        }
    }

    public void SetCharaName(string name)
    {
        // An empty or single-space name hides the nameplate; the empty tName then makes Update
        // draw the text in narration gold.
        if (name == string.Empty || name == " ")
        {
            iName.gameObject.SetActive(false);
            tName.text = string.Empty;
        }
        else
        {
            iName.gameObject.SetActive(true);
            tName.text = name;
        }
    }

    public void Skip()
    {
        bSkip = true;
    }

    public void SetVisible(bool vis)
    {
        tText.enabled = vis;
    }

    public void SetText(string str)
    {
        tText.text = str;
    }

    /// <summary>
    /// Reset runs before sData is assigned, so the style and countdown of the previous line never
    /// carry into the new one.
    /// </summary>
    public void SetData(string str)
    {
        Reset();
        sData = str;
        iState = (int)STATE.SHOW;
    }

    void Reset()
    {
        tText.text = string.Empty;
        sColor = "w";
        sTime = "0";
        sSize = "x";
        iCount = 0;
        // The first character waits GetTextSpeed Updates; later ones wait GetTextSpeedCDN,
        // refilled in Update.
        iCDN = GlobalSetting.core.GetTextSpeed();
        bSkip = false;
    }

    public void FadeIn()
    {
    }

    /// <summary>
    /// Sets the alpha of this object's RawImage and leaves its color channels unchanged.
    /// </summary>
    public void updateFadeIn(float val)
    {
        Color tempColor = this.GetComponent<RawImage>().color;
        tempColor.a = val;
        this.GetComponent<RawImage>().color = tempColor;
    }

    public void FadeOut()
    {
    }
}
