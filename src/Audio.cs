using UnityEngine;

public class Audio : MonoBehaviour {

	private AudioSource aMU;

	/// <summary>
	/// The current Music.
	/// </summary>
	public string sCurMU;

	public bool bMU = true;
	public bool bSE = true;
	public string[] BGMList = new string[]{"Title","Sinario","Seek","Memory","huan"};
	public string[] SEList = new string[]{"1","2","5","6","7","8","9","10","11","12","13","14","15","16","17","18"};


	void Start () {
	aMU = GetComponent<AudioSource> ();

	}

	
	void Updata () {
	
	}
	//--------確認音樂有沒有還在撥放中
	public bool isPlaying()
	{
		return aMU.isPlaying;
	}
	/// <summary>
	/// Plaies the M.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void PlayMU(string id)
	{
		// The name is stored even when music is muted, so sCurMU still shows what should be
		// playing.
		sCurMU = id;

		if(bMU == false) {
			GlobalSetting.core.Print("Audio => Select Music But Mute");
			return;
		}

		// Resources.Load returns null for an unknown id, and Play then plays nothing.
		aMU.clip  = Resources.Load("Audio/MU/"+id) as AudioClip;
		PlayMU();
	}

	/// <summary>
	/// Fades the in. 1.0 0.0  instime   ->  ->0.5  0.5  
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="time">Time.</param>
	public void FadeIn(string id, float time)
	{

		if(aMU.isPlaying == true)
		{	//  -> -> 0.5 0.5   <--> 0.5 0.0   || 0.0 0.5
			// Fades out from AudioMaxVolume to 0, swaps the clip, then fades back in over the same
			// time, so a crossfade takes twice the time.
			LeanTween.value(gameObject, updateFade, GlobalSetting.Config.AudioMaxVolume, 0.0f, time).setEase(LeanTweenType.linear).setOnComplete( ()=>{
						PlayMU(id);
						LeanTween.value(this.gameObject, updateFade, 0.0f, GlobalSetting.Config.AudioMaxVolume, time).setEase(LeanTweenType.linear);
					} );
		}
		else{

			PlayMU(id);
			LeanTween.value(gameObject, updateFade, 0.0f, GlobalSetting.Config.AudioMaxVolume, time).setEase(LeanTweenType.linear);

		}
	}
	
	/// <summary>
	/// Updates the fade.  updataVal = GameTime/FadeTime    -­>  val = 0.0 - 0.5 0.0 
					// updataVal  =0.0 valStard = 0.0 valEnd = 0.5   =>   ( valEnd-valStard)*updataVal+OldVal = val 
					// updataVal  =0.1 =>   0.05 
					// updataVal  =0.2 =>   0.1
					// .
					// .
					// .
					// updataVal  =1.0 =>   0.5
	/// </summary>
	/// <param name="val">Value.</param>
	public void updateFade(float val)
	{
		//在一個固定的時間 去抓到要Source的數值
		aMU.volume = val;
	}

	/// <summary>
	/// Plaies the M.
	/// </summary>
	public void PlayMU()
	{
		aMU.Play();
	}

	/// <summary>
	/// Stops the M.
	/// </summary>
	public void StopMU()
	{
		aMU.Stop ();
	}

	/// <summary>
	/// Pauses the M.
	/// </summary>
	public  void PauseMU()
	{
		aMU.Pause();
	}
	
	/// <summary>
	/// Plaies the S.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="time">Time.</param>
	public void PlaySE(string id, float time = 1.0f)
	{

		if(bSE == false) {
			GlobalSetting.core.Print("Audio => Select SE But Mute");
			return;
		}
		string str = 	"Audio/SE/"+id;

		// Each effect gets its own temporary object, destroyed after time seconds; a clip longer
		// than time is cut off.
		GameObject SEaud = new GameObject();
		SEaud.name = "AudioPlaySE";
			SEaud.AddComponent<AudioSource>();
				SEaud.GetComponent<AudioSource>().clip = Resources.Load(str) as AudioClip;
				SEaud.GetComponent<AudioSource>().Play();
					Destroy(SEaud,time);
		

		
	}
}
