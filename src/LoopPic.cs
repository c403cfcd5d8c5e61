/*
 * Shows the first texture of tPicCase at start, then each time GT.CompTime(1, fCD) passes it calls
 * GT.SetTime(1) and steps tPicNow to the next texture, wrapping back to index 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class LoopPic : MonoBehaviour {
	public RawImage tPicNow;
	public Texture[] tPicCase;
	public float fCD;
	private int count;
	// Use this for initialization
	void Start () {
		if (tPicCase.Length > 0) {
			tPicNow.texture = tPicCase [0];
		}
	}
	// Update is called once per frame
	void Update () {
		if (GT.CompTime (1, fCD)) {
		    if (tPicCase.Length > 0) {
				GT.SetTime (1);
				count++;
				if (count >= tPicCase.Length) {
					count = 0;
				}
				tPicNow.texture = tPicCase [count];
			}
		}
	}
}
