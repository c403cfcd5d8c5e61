using UnityEngine;
/// <summary>
/// 小游戏Class,控制游戏的state,游戏储存 fadein fadeout
/// </summary>
public class Game_Base : MonoBehaviour {

	protected int state;

	/// <summary>
	/// The group starts fully transparent, so it stays hidden until FadeIn runs; the object must
	/// carry a CanvasGroup.
	/// </summary>
	private void Awake()
	{
		//起始值
		this.GetComponent<CanvasGroup>().alpha = 0;
	}

	public virtual void Cancel()
	{
		GT.SendMSG2Ctrl("Game_Cancel");
		SaveGameData();
	}

	/// <summary>
	/// 保存游戏资料
	/// </summary>
	public virtual void SaveGameData()
	{
	}

	/// <summary>
	/// 设定FadeIn的数值
	/// </summary>
	public void FadeIn()
	{
		// Tweens alpha from 0 to 1 over 3 seconds; state becomes 1 only once the fade has
		// finished.
		LeanTween.value(this.gameObject, UpdateFadeIn ,0, 1 , GlobalSetting.Config.GameFadeIn).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{state=1;});
	}

	/// <summary>
	/// FadeIn效果的Function，必须公开
	/// </summary>
	/// <param name="val">Lean会自动丟值</param>
	public void UpdateFadeIn(float val)
	{
		this.GetComponent<CanvasGroup>().alpha = val;
	}
}
