using UnityEngine;

public class AppQuit : MonoBehaviour {
	private string sCurMU;

	// Use this for initialization
	void Start () {
		// Saves the music name that was playing when the popup opened.
		sCurMU = GlobalSetting.core.aAudio.sCurMU;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Exits the game.
	/// </summary>
	public void ExitGame(){
		Application.Quit ();
	}
	public void BtnFBClick(){

		Application.OpenURL(GlobalSetting.ReleaseURL);
	}
	/// <summary>
	/// Gotos the main title.
	/// </summary>
	public void GotoMainTitle(){
		GlobalSetting.core.isShowApplicationWaitPopUp = false;
		//每按一次取消Quit 紀錄一次CHeck In
		if (GlobalSetting.core.iRePlay == 0) {
			GlobalSetting.core.iRePlay ++;
		}
		// Progress is saved before returning to the title, so nothing is lost.
		GlobalSetting.core.SaveUserData();
		GlobalSetting.core.ReGotoGoTitle();
		GlobalSetting.core.aAudio.PlaySE("1",1.0f);
		GameObject.Destroy(this.gameObject);
	}



	public void ReturnGame(){
		GlobalSetting.core.isShowApplicationWaitPopUp = false;
		GameObject.Destroy(this.gameObject);
	}


public void ShowAD() { 
		// Sets the ad mode through a static field before the show call.
		LoadingAD.iLoadingADAndShowAD = 0;		// main show ad
		GlobalSetting.core.Print(" LoadingAD   showAD ..................... ");
		unityADS.showAD();
	}


}
