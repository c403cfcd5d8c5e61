/*
 * Shows dspText one more character every fCD seconds of fixed time, then clears it and starts
 * again.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 繞路文字
/// </summary>
public class TextTool : MonoBehaviour
{
    public string dspText = "Loading......";
    public Text otext;
    int iidx;
    float SaveTime;
    public float fCD = 0.08f;



    public void SetTime()
    {
        SaveTime = Time.fixedTime;
    }
    public bool CompTime(float sec)
    {
        float ofs = Time.fixedTime - SaveTime;
        if (ofs >= sec)
            return true;
        return false;
    }



    // Start is called before the first frame update
    void Start()
    {
        iidx = 0;
        if (otext)
        {
            otext.text = string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the text can appear once otext is assigned later.
        if (!otext)
        {
            return;
        }

        if (CompTime(fCD))
        {
            // With an empty dspText the timer is not reset, and the check repeats each frame
            // without changing anything.
            if (dspText.Length > 0)
            {
                SetTime();
                iidx++;
                if (iidx >= dspText.Length)
                {
                    // For "Loading......" (13 characters) the shown prefix grows from 1 to 12
                    // characters, then iidx wraps to 0 and the text clears.
                    iidx = 0;
                }

                otext.text = dspText.Substring(0, iidx);
            }
        }

    }
}
