/*
 * Holds one Text label whose whole content SetText replaces.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using LitJson;

public class Select_Item : MonoBehaviour
{
    public Text tText;

    public void SetText(string str)
    {
        tText.text = str;
    }
}
