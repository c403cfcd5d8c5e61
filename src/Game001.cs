/*
 * Checks an eight-slot number lock: Check plays sound effect 1, joins the current value of each
 * Slot in array order into one string, and compares it with Ans. A match sends Game_OK to the
 * controller; anything else shows the common failure message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using LitJson;

public class Game001 : Game_Base
{
    public string Ans = "12061991";
    public Slot[] num = new Slot[8];

    // Use this for initialization
    void Start()
    {
        // Start overwrites any Ans value serialized in the Inspector, so this literal is what
        // Check compares against.
        Ans = "12061991";
        FadeIn();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Check()
    {
        GlobalSetting.core.aAudio.PlaySE("1");
        string sNow = num[0].GetNum().ToString() + num[1].GetNum().ToString() + num[2].GetNum().ToString() + num[3].GetNum().ToString() + num[4].GetNum().ToString() + num[5].GetNum().ToString() + num[6].GetNum().ToString() + num[7].GetNum().ToString();
        if (sNow == Ans)
        {
            GT.SendMSG2Ctrl("Game_OK");
        }
        else
        {
            GT.SimpleMSG(GT.GetText("TextFile/Text/Common", "SYS0000"), 0f, 0f, transform);
        }
    }
}
