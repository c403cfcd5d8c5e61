/*
 * Shows and hides up to three character portraits on a dialogue canvas. SetChara loads
 * Pic/Chara/<chara> into the slot for its position code, LEF, MID or RIG for indices 0 to 2, and
 * activates it; DelChara deactivates that slot. Any other position code changes nothing.
 */
using LitJson;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class TalkChara : MonoBehaviour
{
    public GameObject[] Chara = new GameObject[3];

    public void SetCamera(Camera camera)
    {
        // Sets the camera the canvas renders through, which matters for Screen Space - Camera and
        // World Space canvases.
        gameObject.GetComponent<Canvas>().worldCamera = camera;
    }

    public void SetChara(string po, string chara)
    {
        switch (po)
        {
            case "LEF":
                Chara[0].GetComponent<RawImage>().texture = Resources.Load("Pic/Chara/" + chara) as Texture;
                Chara[0].SetActive(true);
                break;
            case "MID":
                Chara[1].GetComponent<RawImage>().texture = Resources.Load("Pic/Chara/" + chara) as Texture;
                Chara[1].SetActive(true);
                break;
            case "RIG":
                Chara[2].GetComponent<RawImage>().texture = Resources.Load("Pic/Chara/" + chara) as Texture;
                Chara[2].SetActive(true);
                break;
        }
    }

    public void DelChara(string po)
    {
        switch (po)
        {
            case "LEF":
                Chara[0].SetActive(false);
                break;
            case "MID":
                Chara[1].SetActive(false);
                break;
            case "RIG":
                Chara[2].SetActive(false);
                break;
        }
    }
}
