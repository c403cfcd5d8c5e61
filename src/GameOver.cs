/*
 * Plays the ending as a slideshow: each entry of EndSteps fades in over fCD-0.3 seconds, and every
 * fCD seconds the next one replaces it. Time is measured with Time.fixedTime from SetTime, so with
 * the default 2 s and three steps they appear at 0, 2 and 4 s; at 6 s iidx reaches 3 and Update
 * stops. The buttons return to the title, quit, open a link or show an ad.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {
	AudioSource aMU;
    public GameObject[] EndSteps;
    public GameObject LastEndStep;
    public GameObject CurdStep;
	CanvasGroup curCanvasGroup;

	private int iidx;
    private float SaveTime;

	private float fCD = 2f ;
	// Use this for initialization

	void Start () {
		GlobalSetting.core.aAudio.StopMU();
		GlobalSetting.core.aAudio.PlayMU("Memory");	
        iidx = 0;
        for (int i = 0; i < EndSteps.Length; i++) {
            EndSteps[i].SetActive(false);
		}
		GlobalSetting.core.Print("GameOver : EndSteps.Length = " + EndSteps.Length);
        CurdStep = EndSteps[iidx];
        LastEndStep = EndSteps[iidx];
		this.fadeIn();
		SetTime();
	}

	public void fadeIn() {
		// The step's alpha is set to 0 before it is activated, so it does not show at full opacity
		// before the tween starts.
		curCanvasGroup = CurdStep.GetComponent<CanvasGroup>();
		GlobalSetting.core.Print("GameOver : curCanvasGroup = " + curCanvasGroup);
		curCanvasGroup.alpha = 0;
		CurdStep.SetActive( true );
		
		// Fades from 0 to 1 over fCD-0.3 = 1.7 s by default, so the fade ends before the next step
		// starts.
		LeanTween.value( gameObject, UpdateFadeIn, 0, 1, fCD-0.3f );
	}

	public void UpdateFadeIn( float val) {
		curCanvasGroup.alpha = val ;
	}		
	// Update is called once per frame
	void Update () {
        if (EndSteps.Length <= 0) {
            return;
        }
		if (iidx >= EndSteps.Length)
		{
			return ;
		}
        if (CompTime(fCD))
        {
           iidx++;
			GlobalSetting.core.Print("GameOver (Update): iidx = " + iidx + " , ");
            if (iidx  < EndSteps.Length)
            {
                
                	// The step before is hidden first, so only the current step is visible.
                	if (LastEndStep) {
                    	LastEndStep.SetActive(false);
                	}
                CurdStep = EndSteps[iidx];
				this.fadeIn();
                LastEndStep = EndSteps[iidx];
                SetTime();
            }
			}
	}

    public void SetTime()
    {
        SaveTime = Time.fixedTime;
    }

    public bool CompTime(float sec)
    {
        float DelTime = Time.fixedTime - SaveTime;
        if (DelTime >= sec)
        {
            return true;
        }
        return false;
    }
	public void BtnFBClick()
	{ 
		Application.OpenURL("fb://page/100000000000001");
	}

	public void BtnTitleClick(){
		SceneManager.LoadScene (0);
		GlobalSetting.core.Print("########BtnTitleClick --------------------------------------------------------------------");
	}
	public void BtnCloseAppClick(){
		Application.Quit();
	}
	public void BtnClickAD(){
		unityADS.showAD();
	}
}
