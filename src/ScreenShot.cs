/*
 * On F12, saves a PNG screenshot enlarged by an integer factor so that its longer side is near
 * 2048 pixels. With AutoCount each press writes a new numbered file; without it each press writes
 * the same file.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    public string FileName = "Test";
    public int iCount;
    public bool AutoCount = true;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F12))
        {
            //TIPS    2048 = 1080P的1.89倍
            float zoomNum = Mathf.Max(Screen.width, Screen.height);
            // A 1920-pixel-wide screen gives 2048/1920 ≈ 1.07, which rounds to 1. A 1024-pixel
            // screen gives 2.
            int zoomInt = Mathf.RoundToInt(2048.0f / (zoomNum));

            if (AutoCount == true)
            {
                GlobalSetting.core.Print("Take ScreenShot : " + FileName + iCount.ToString("000") + ".png");
                // Numbers are padded to three digits, so FileName "Test" with iCount 7 writes
                // Test007.png.
                Application.CaptureScreenshot(FileName + iCount.ToString("000") + ".png", zoomInt);
                iCount++;
            }
            else
            {
                GlobalSetting.core.Print("Take ScreenShot : " + FileName + ".png");
                Application.CaptureScreenshot(FileName + ".png", zoomInt);
            }
        }
    }
}
