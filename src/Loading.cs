/*
 * Builds a loading screen. Start flags the global loading state, then Init picks a random
 * background and character, fills the character's name and history from the character text file,
 * and fades the canvas group from 0 to 1 over one second through UpdateFadeIn.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;
using LitJson;

public class Loading : MonoBehaviour
{
    public RawImage iBG;
    public RawImage iChara;
    public Text tName;
    public Text tHistory;
    public CanvasGroup cGroup;
    string[] sChar = new string[] { "1", "2", "3", "5", "7" };
    string[] sBG = new string[] { "BG", "BG_01_00", "BG_02_00", "BG", "BG_03_00", "BG_04_00", "BG", "BG_05_00", "BG_06_00", "BG_07_00", "BG", "BG_08_00" };
    int iRandom = 1;

    // Use this for initialization
    void Start()
    {
        GlobalSetting.core.isLoading = true;
        Init();
    }

    void Init()
    {
        iRandom = sBG.Length;
        // Random.value can return exactly 1, which gives an index equal to the array length, hence
        // the clamp below. "BG" appears four times in sBG, so it is drawn with chance 4 in 12.
        Int32 iSel = (Int32)(UnityEngine.Random.value * iRandom);
        if (iSel >= sBG.Length)
            iSel = sBG.Length - 1;
        iBG.texture = Resources.Load("Pic/BG/" + sBG[iSel]) as Texture;

        iRandom = UnityEngine.Random.Range(0, sChar.Length);
        iSel = Int32.Parse(sChar[iRandom]);
        Debug.Log(" Loadin ( 48 ) ,    iRandom = " + iRandom + "    , id = " + iSel);
        iChara.texture = Resources.Load("Pic/Chara/" + iSel) as Texture;
        tName.text = GT.GetText("TextFile/Text/Chara", iSel.ToString(), 1);
        tHistory.text = GT.GetText("TextFile/Text/Chara", iSel.ToString(), 2);

        LeanTween.value(gameObject, UpdateFadeIn, 0.0f, 1.0f, 1.0f).setEase(LeanTweenType.easeOutCubic);
    }

    public void UpdateFadeIn(float val)
    {
        cGroup.alpha = val;
    }
}
