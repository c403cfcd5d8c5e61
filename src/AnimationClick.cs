/*
 * Plays a one-shot flipbook on a RawImage. It shows the first texture at start, steps one frame
 * every fCD seconds of fixed time, and destroys its GameObject after the last frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class AnimationClick : MonoBehaviour {

	public RawImage tPicNow;
	public Texture[] tPicCase;

	private int count = 0;

	//Time Count
	private float SaveTime = 0;		//计时器
	public float fCD=0.08f;

	public void SetTime()
	{
		SaveTime = Time.fixedTime;
	}

	public bool CompTime(float sec)
	{
		float temp = Time.fixedTime - SaveTime;
		if (temp >= sec)
			return true;
		return false;
	}

	void Start()
	{
		if (tPicCase.Length > 0)
		{
			tPicNow.texture = tPicCase[0];
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (CompTime(fCD))
		{
			if (tPicCase.Length > 0)
			{
				SetTime();
				count++;
				// Stepping past the end finishes the clip. With 4 textures, the fourth step
				// reaches 4 and destroys the object.
				if (count >= tPicCase.Length)
				{
					count = 0;
					AnimationEnd();
				}
				else
				{
					tPicNow.texture = tPicCase[count];
				}
			}
		}
	}

	void AnimationEnd()
	{
		//delete self
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
