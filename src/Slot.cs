/*
 * A single digit wheel for the lock puzzle. It shows texture Picture + iNum and steps iNum up or
 * down, wrapping within 0 to iMax - 1, so iMax must be positive.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;
using LitJson;

public class Slot : MonoBehaviour
{
    public RawImage iNumber;
    public int iMax;
    public string Picture;
    public int iNum;

    // Use this for initialization
    void Start()
    {
        iNum = (UnityEngine.Random.Range(0, iMax) + 1) % iMax;
        iNumber.texture = ResourceTool.ImgPrefab.loadTexture(Picture + iNum);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickUp()
    {
        iNum = (iNum + 1) % iMax;
        iNumber.texture = ResourceTool.ImgPrefab.loadTexture(Picture + iNum);
    }

    public void ClickDown()
    {
        // Adding iMax keeps the operand non-negative, since C# % keeps the sign. With iMax 10, 0
        // steps down to (0 + 9) % 10 = 9.
        iNum = (iNum + iMax - 1) % iMax;
        iNumber.texture = ResourceTool.ImgPrefab.loadTexture(Picture + iNum);
    }

    public int GetNum()
    {
        return iNum;
    }
}
