/*
 * Drives a loading screen that may show a video ad. Start marks loading, asks the core to prepare
 * an ad and calls Init, which draws a random background and character and then shows one of three
 * panels: the will-show panel with a timed rewarded ad, the ad-offer panel, or the plain loading
 * panel. Every ad path ends in returnToGame, which sets DelLoading on the GameCtrl and sets
 * isCloseADLoading.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using LitJson;
using UnityEngine.Advertisements;

public class LoadingAD : MonoBehaviour
{
    public RawImage iBG;
    public RawImage iChara;
    public CanvasGroup cGroup;
    public Text tName;
    public Text tHistory;
    public Text  tTextShowADReward;
    string[] sChar = new string[] { "1", "3", "5", "7" };
    string[] sBG = new string[] { "BG_Hall","BG_01_00", "BG_02_01", "BG_03_00", "BG_04_00", "BG_05_00", "BG_06_00",  "BG_Corridor01", "BG_LIBRARY2F_01", "BG_Memory01"};
    int iRandom = 1;

    public GameObject AdPanel;
    public GameObject LoadingPanel;
    public GameObject AdWillShowPanel;
    /// <summary>
    /// Static, so the count survives between LoadingAD instances; only showAD and showRewardedAD
    /// set it back to 0.
    /// </summary>
    public static int iLoadingADAndShowAD = 0;

    // Use this for initialization
    void Start()
    {
        GlobalSetting.core.isLoading = true;
        GlobalSetting.core.isCloseADLoading = false;
        GlobalSetting.core.PrepareAD();
        Init();

        GlobalSetting.core.Print(" LoadingAD   ...................... , RoomID( "+ GlobalSetting.core.GD.RoomID +" ) , SubRoomID( "+ GlobalSetting.core.GD.SubRoomID + " ) , RoomST( " + GlobalSetting.core.GD.RoomST + " ) ,   isLoading : " + GlobalSetting.core.isLoading + " ,  isCloseADLoading : " + GlobalSetting.core.isCloseADLoading + " ,  isShowAd : " + GlobalSetting.core.isShowAd + " ,  iLoadingADAndShowAD : " + iLoadingADAndShowAD);
    }

    /// <summary>
    /// Counts loads that happen while isShowAd is set, and returns true once the count reaches
    /// AD_NEED_RUN_AFTER_SKIP_TIMES. Loads with isShowAd clear add nothing, but still return true
    /// if the count is already at the threshold. With a threshold of 3, the first two flagged loads
    /// give false and the third gives true.
    /// </summary>
    bool RunADToShowCheck() {
        bool bResult = true;

        if (GlobalSetting.core.isShowAd) { 
            iLoadingADAndShowAD++;
        }
        
        if (iLoadingADAndShowAD < GlobalSetting.Config.AD_NEED_RUN_AFTER_SKIP_TIMES) 
        {
            bResult = false;
        }
        
        return bResult;
    }

    void Init()
    {
        iRandom = sBG.Length;
        // Random.value may be exactly 1, so the index is clamped to the last background.
        Int32 iSel = (Int32)(UnityEngine.Random.value * iRandom);
        if (iSel >= sBG.Length)
            iSel = sBG.Length - 1;
        iBG.texture = ResourceTool.ImgPrefab.loadTexture("Pic/BG/" + sBG[iSel]);

        iRandom = UnityEngine.Random.Range(0, sChar.Length);
        iSel = Int32.Parse(sChar[iRandom]);
        iChara.texture = ResourceTool.ImgPrefab.loadTexture("Pic/Chara/" + iSel);

        tName.text = GT.GetText("TextFile/Text/Chara", iSel.ToString(), 1);
        tHistory.text = GT.GetText("TextFile/Text/Chara", iSel.ToString(), 2);


        // On this path every other panel is hidden, and the rewarded ad starts by itself after
        // AD_NEED_SHOW_WAIT_SECONDS, with no player input.
        if (RunADToShowCheck()) {
            tTextShowADReward.text = "休息一下\n廣告後請繼續";

            AdPanel.SetActive(false);
            LoadingPanel.SetActive(false);
            AdWillShowPanel.SetActive(true);
            
            LeanTween.value(gameObject, UpdateFadeIn, 0.0f, 1.0f, 1.0f).setEase(LeanTweenType.easeOutCubic);
            StartCoroutine(ShowADWaitForSeconds(GlobalSetting.Config.AD_NEED_SHOW_WAIT_SECONDS));
        }
        else 
        {
            AdWillShowPanel.SetActive(false);
            
            // Otherwise the ad-offer panel is shown only when isShowAd is set; if not, the plain
            // loading panel is shown.
            if (GlobalSetting.core.isShowAd)
            {
                AdPanel.SetActive(true);
                LoadingPanel.SetActive(false);
            }
            else
            {
                AdPanel.SetActive(false);
                LoadingPanel.SetActive(true);
            }

            LeanTween.value(gameObject, UpdateFadeIn, 0.0f, 1.0f, 1.0f).setEase(LeanTweenType.easeOutCubic);
        }
    }

    IEnumerator ShowADWaitForSeconds(int iWaitSecs) {
        GlobalSetting.core.Print("now time : " + Time.time);

        yield return new WaitForSeconds(iWaitSecs);
        {
            GlobalSetting.core.Print("now time : " + Time.time);
            showRewardedAD();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void returnToGame()
    {
        GlobalSetting.core.Print(" LoadingAD   returnToGame ..................... ");
        GameCtrl oGameCtrl = (GameCtrl)GlobalSetting.core.GetController();
        oGameCtrl.DelLoading = true;
        GlobalSetting.core.isCloseADLoading = true;
    }

    /// <summary>
    /// The counter is cleared and returnToGame runs whether or not a video was ready, so an
    /// unavailable ad does not keep the loading screen open. isShowAd is cleared only when the ad
    /// actually starts.
    /// </summary>
    public void showAD()
    {
        iLoadingADAndShowAD = 0;
        GlobalSetting.core.Print(" LoadingAD   showAD ..................... ");
        if (unityADS.isReadyVideo())
        {
            unityADS.showAD();
            LoadingPanel.SetActive(true);
            AdPanel.SetActive(false);
            AdWillShowPanel.SetActive(false);
            //返回遊戲
            GlobalSetting.core.isShowAd = false;
        }

        returnToGame();
    }

    /// <summary>
    /// The same flow for the rewarded video: the counter resets first, the thank-you notice
    /// replaces the waiting notice only when the ad starts, and returnToGame runs in every case.
    /// </summary>
    public void showRewardedAD()
    {
        iLoadingADAndShowAD = 0;
        GlobalSetting.core.Print(" LoadingAD   showRewardedAD .....................    ,  isShowAd ........." + GlobalSetting.core.isShowAd);
        if (unityADS.isReadyRewardVideo())
        {
            
            unityADS.showRewardedAD();
            tTextShowADReward.text = "謝謝觀看\n<color=red><<古董旅店>></color>感謝你";

            GlobalSetting.core.Print("showRewardedAD  Advertisement Show.........");
            //返回遊戲
            GlobalSetting.core.isShowAd = false;
        }

        returnToGame();
    }

    /// <summary>
    /// Finished, Skipped and Failed all lead to the same returnToGame call; the cases do no extra
    /// work.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        GlobalSetting.core.Print("LoadingAD  HandleShowResult  .........result : " + result.ToString());


        switch (result)
        {
            case ShowResult.Finished:
                break;

            case ShowResult.Skipped:
                break;

            case ShowResult.Failed:
                break;
        }

        returnToGame();
    }

    public void UpdateFadeIn(float val)
    {
        cGroup.alpha = val;
    }
}
