/*
 * Loops the RawImage through tPicCase without end, stepping once every fCD seconds of fixed time
 * and wrapping from the last texture back to the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoopPic3 : MonoBehaviour
{
    public RawImage tPicNow;
    public Texture[] tPicCase;

    private int count;

    float SaveTime;
    public float fCD = 0.2f;

    // Start is called before the first frame update
    void Start()
    {
        if(tPicCase.Length > 0)
        {
            tPicNow.texture = tPicCase[0];
        }
        // SaveTime keeps its default 0 here, so the first step comes once Time.fixedTime reaches
        // fCD.
        count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (tPicCase.Length > 0)
        {
            if (CompTime(fCD))
            {
                SetTime();
                count++;
                if (count >= tPicCase.Length)
                {
                    // With 4 textures the index runs 1, 2, 3, 0, 1, and so on.
                    count = 0;
                }

                tPicNow.texture = tPicCase[count];
            }      
        }
    }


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

}
