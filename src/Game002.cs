/*
 * Runs a keypad code entry. Input appends keys up to PassLong characters, Clear empties the entry,
 * and both call ResetBoard to redraw the digit images; Check compares the entry with Ans and sends
 * Game_OK or shows the failure message. Input stops at PassLong characters, so Check can only
 * succeed when PassLong is at least the length of Ans.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using LitJson;

public class Game002 : Game_Base
{
    public int PassLong;
    public string Ans = "1856";
    private string InputAns = string.Empty;
    public RawImage[] num = new RawImage[8];

    // Use this for initialization
    void Start()
    {
        Ans = "1856";
        FadeIn();
        // The cap runs before ResetBoard, so the board never reaches past the eight images.
        if (PassLong > 8)
            PassLong = 8;
        ResetBoard();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ResetBoard()
    {
        // Right-aligns the entry in the last PassLong images. With 8 images, PassLong 4 and entry
        // "18", iStart is 2: images 4 and 5 are hidden and images 6 and 7 show 1 and 8. Images
        // before index 8 - PassLong are left as they are.
        int iStart = PassLong - InputAns.Length;
        int iStr = 0;
        for (int i = (num.Length - PassLong) ; i < num.Length ; i++) {
            if (i < num.Length - PassLong + iStart) {
                num[i].gameObject.SetActive(false);
            } else {
                num[i].gameObject.SetActive(true);
                num[i].texture = ResourceTool.ImgPrefab.loadTexture("Pic/Common/e_num__" + InputAns[iStr].ToString());
                iStr++;
            }
        }
    }

    public void Input(string input)
    {
        if (InputAns.Length < PassLong)
            InputAns += input;
        ResetBoard();
    }

    public void Clear()
    {
        InputAns = string.Empty;
        ResetBoard();
    }

    public void Check()
    {
        GlobalSetting.core.aAudio.PlaySE("1");
        if (InputAns == Ans)
        {
            GT.SendMSG2Ctrl("Game_OK");
        }
        else
        {
            GT.SimpleMSG(GT.GetText("TextFile/Text/Common", "SYS0000"), 0f, 0f, transform);
        }
    }
}
