/*
 * Fills an item detail view from the current room's item text file, using entry 3 as the image
 * path, 1 as the name and 2 as the description of the given ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using LitJson;

public class Item_Info : MonoBehaviour
{
    public RawImage iItem;
    public Text tName;
    public Text tInfo;

    public void SetItem(string ItemID)
    {
        iItem.texture = ResourceTool.ImgPrefab.loadTexture(GT.GetText("TextFile/Text/Item/ItemName" + GlobalSetting.core.GD.RoomID, ItemID, 3));
        tName.text = GT.GetText("TextFile/Text/Item/ItemName" + GlobalSetting.core.GD.RoomID, ItemID, 1);
        tInfo.text = GT.GetText("TextFile/Text/Item/ItemName" + GlobalSetting.core.GD.RoomID, ItemID, 2);
    }
}
