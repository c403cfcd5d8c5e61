/*
 * Plays the textures in tPicCase once on the RawImage, moving to the next one each time fCD
 * seconds of Time.fixedTime pass, then deactivates its own GameObject. Deactivating clears
 * isRunShow, so when the object is active again Update restarts the run from the first texture.
 * SetTime and CompTime share SaveTime as the time of the last change.
 */
using UnityEngine;
using UnityEngine.UI;

//有開始繞圖
public class LoopPic2 : MonoBehaviour
{
    public RawImage tPicNow;
    public Texture[] tPicCase;

    public int count;

    float SaveTime;
    public float fCD = 0.2f;
    bool isRunShow;
    // Start is called before the first frame update
    void Start()
    {
        if(tPicCase.Length > 0)
        {
            tPicNow.texture = tPicCase[0];
        }
        count = 0;
        SetTime();

        isRunShow = true;

    }
    // Update is called once per frame
    void Update()
    {
        //畫面開啟則重置
        if (gameObject.activeSelf && !isRunShow)
        {
            // Reached only after the run ended and hid the object and something turned it back on,
            // so it restarts at texture 0 with a fresh timer.
            count = 0;
            tPicNow.texture = tPicCase[0];
            SetTime();
            isRunShow = true;
            GlobalSetting.core.Print("-----------------------OnBecameVisible : " + count);
        }

        



        if (tPicCase.Length > 0)
        {
            //關閉
            if (count >= tPicCase.Length)
            {
                gameObject.SetActive(false);
                isRunShow = false;
                return;
            }

            //如果時間足夠則累加圖片
            if (CompTime(fCD))
            {
                SetTime();
                count++;

                // The last texture stays up for one more fCD, and the next Update hides the
                // object. With 3 textures and fCD 0.2, the object hides about 0.6 s after
                // starting.
                if (count >= tPicCase.Length)
                {
                    return;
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
