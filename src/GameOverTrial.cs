/*
 * Shows the trial game-over screen: on start it loads an optional download image, sets the title
 * screen to show all buttons, and switches the music to "Memory". Its buttons open a link, load
 * scene 0, quit the app or show an ad, and two sets of handlers do the same things under different
 * names.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverTrial : MonoBehaviour {
	AudioSource aMU;

	public RawImage DownAppImg;

	// Use this for initialization
	void Start () {
		if (DownAppImg) {
			// Only loaded when an image is assigned.
			DownAppImg.texture = ResourceTool.ImgPrefab.loadTexture("Pic/Ending/googleplay");
		}

		GlobalSetting.core.isShowTitleAllBtn = true;
		GlobalSetting.core.aAudio.StopMU();
		GlobalSetting.core.aAudio.PlayMU("Memory");	
	}
	
	// Update is called once per frame
	void Update () {
	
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

	public void GotoDownloadReleaseButtonClick()
	{
		Application.OpenURL("fb://page/100000000000001");
	}

	public void GotoTitleMenuButtonClick()
	{
		SceneManager.LoadScene (0);
	}

	public void GameOverBtnClick()
	{
		Application.Quit();
	}

	public void ShowAD(){
		unityADS.showAD();
	}
}
