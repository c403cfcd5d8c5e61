/*
 * Swaps the background texture, either from a Resources path or from two-digit ids, so SetPic(3,
 * 1) loads Pic/BG/BG_03_01.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGround : MonoBehaviour {
	public RawImage iBg;

	public void SetPic(string filename)
	{
		iBg.texture = Resources.Load(filename) as Texture;
	}

    public void SetPic(int id,int num)
    {//Pic/BG/BG_00_00~01
        string tempPath = "Pic/BG/BG_" + id.ToString("00") + "_" + num.ToString("00");
        iBg.texture = ResourceTool.ImgPrefab.loadTexture(tempPath);
    }
}
