/*
 * Builds the objects of a room view from text data. GetItemRule caches the rows of the room's
 * ItemShow file for one sub-room. SetRoomItem, called after it, clears both panels, creates one
 * character picture, hotspot or item picture per cached row whose flag conditions pass, and then
 * applies the light mask. SetRoomCharaActive later shows or hides the characters, and ActCheck
 * with IsAct works out which result an item gives for the held item and act flags.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Seek : MonoBehaviour
{
    public GameObject PanelLightMask;
    public GameObject PanelObject;
    public GameObject PanelUI;

    /// <summary>
    /// Rows of the ItemShow file for the sub-room last passed to GetItemRule, with columns indexed
    /// by ItemShow. SetRoomItem reads only this cache, so GetItemRule must run first.
    /// </summary>
    private List<string[]> ItemShowRule = new List<string[]>();
    public List<ItemPo> ItemCase = new List<ItemPo>();

    public void GetItemRule(int RoomID, int SubRoomID)
    {
        ItemShowRule.Clear();
        //檔案(file)讀取分割法
        char[] SplitChar = { ' ', '\t', '\r', '"' };
        MTextReader Text = GT.ReadFile("TextFile/Data/Room/Show/ItemShow_" + RoomID, SplitChar);
        //空格(Space)分割法
        for (int i = 0; i < Text.Array.Length; i++)
        {
            // Column SRID is compared as text with SubRoomID.ToString(), so the file must write
            // the sub-room as, for example, 3 rather than 03.
            if (Text.Array[i][(int)ItemShow.SRID] == SubRoomID.ToString())
            {
                ItemShowRule.Add(Text.Array[i]);
            }
        }
    }

    /// <summary>
    /// IDs below 100 mark characters, matching the split in SetRoomItem; every ID must be integer
    /// text, or int.Parse throws.
    /// </summary>
    public void SetRoomCharaActive(bool set)
    {
        for (int i = 0; i < ItemCase.Count; i++)
        {
            if (int.Parse(ItemCase[i].ID) < 100)
            {
                if (set)
                    ItemCase[i].obj.SetActive(true);
                else
                    ItemCase[i].obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each actlist row reads as: column 0 the item that must be in use (-1 skips that check),
    /// column 2 the target item ID, column 3 the result, and columns 4 on act flags. The first row
    /// for itemID that passes and has a non-zero result wins. For example, rows for item 5 with
    /// results 0 then 7 return 7; no passing row returns 0.
    /// </summary>
    public string ActCheck(string itemID, List<string[]> actlist)
    {
        for (int i = 0; i < actlist.Count; i++)
        {
            if (actlist[i][2] == itemID)
            {
                string iResult = "0";
                if (actlist[i][0] != "-1")
                {
                    if (GlobalSetting.core.CD.iUsingItem == actlist[i][0])
                        iResult = IsAct(actlist[i]);
                }
                else
                    iResult = IsAct(actlist[i]);

                if (iResult != "0")
                    return iResult;
            }
        }
        return "0";
    }

    /// <summary>
    /// Returns column 3 only when every act flag from column 4 onward passes CheckActFlag; any
    /// failing flag gives 0. A four-column row has no flags and always returns its result.
    /// </summary>
    public string IsAct(string[] str)
    {
        if (str.Length > 4)
        {
            for (int j = 4; j < str.Length; j++)
            {
                if (!GlobalSetting.core.CheckActFlag(str[j]))
                    return "0";
            }
        }
        return str[3];
    }

    private enum ItemShow
    {
        SRID = 0,
        ItemID = 1,
        Pox = 2,
        Poy = 3,
        W = 4,
        H = 5,
        Rotate = 6,
        F1 = 7,
        F2 = 8,
        F3 = 9,
        MAX = 10,
    }

    public class ItemPo
    {
        public string ID = string.Empty;
        public float Pox;
        public float Poy;
        public GameObject obj;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the old children still exist while the new
    /// ones are built; ItemCase is cleared first so it holds only new entries.
    /// </summary>
    public void SetRoomItem(bool CharaView, int RoomID, int SubRoomID)
    {
        ItemCase.Clear();
        foreach (Transform child in PanelObject.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in PanelUI.transform)
        {
            Destroy(child.gameObject);
        }

        char[] SplitChar = { ' ', '\t', '\r', '"' };
        MTextReader ItemFile = GT.ReadFile("TextFile/Text/Item/ItemName" + RoomID, SplitChar);
        for (int i = 0; i < ItemShowRule.Count; i++)
        {
            // The SRID test repeats the GetItemRule filter, so only rows for the requested
            // sub-room are built even if the cache was filled for another one.
            if (ItemShowRule[i][(int)ItemShow.SRID] == SubRoomID.ToString() && IsShow(ItemShowRule[i]))
            {
                ItemPo Item = new ItemPo();
                Item.ID = ItemShowRule[i][(int)ItemShow.ItemID];
                Item.Pox = float.Parse(ItemShowRule[i][(int)ItemShow.Pox]);
                Item.Poy = float.Parse(ItemShowRule[i][(int)ItemShow.Poy]);
                // Three kinds of object are built. IDs below 100 get a character picture. Other
                // rows with non-empty W and H become a transparent hotspot of that pixel size. All
                // remaining rows take their picture from the item name file.
                if (int.Parse(Item.ID) < 100)
                {
                    Item.obj = GT.Instantiate("Prefab/CharaPic", "CharaPic", PanelObject.transform);
                    Item.obj.name = "Chara_" + Item.ID;
                    RawImage iChar = Item.obj.transform.FindChild("Chara").gameObject.GetComponent<RawImage>();
                    iChar.texture = ResourceTool.ImgPrefab.loadTexture("Pic/Chara/" + Item.ID);
                    iChar.SetNativeSize();

                    // For characters, columns W and H are scale factors rather than pixel sizes.
                    Item.obj.transform.localScale = new Vector2(float.Parse(ItemShowRule[i][(int)ItemShow.W]), float.Parse(ItemShowRule[i][(int)ItemShow.H]));
                    // Characters are created hidden; SetRoomCharaActive turns them on.
                    Item.obj.SetActive(false);
                }
                else if (ItemShowRule[i].Length > 5 && ItemShowRule[i][(int)ItemShow.W] != string.Empty && ItemShowRule[i][(int)ItemShow.H] != string.Empty)
                {
                    Item.obj = GT.Instantiate("Prefab/ItemPic", "ItemPic", PanelObject.transform);
                    Item.obj.name = "Item_" + Item.ID;
                    // Alpha 0 hides the hotspot while its RawImage, size and position stay in
                    // place.
                    Item.obj.GetComponent<RawImage>().color = new Color(Item.obj.GetComponent<RawImage>().color.r, Item.obj.GetComponent<RawImage>().color.g, Item.obj.GetComponent<RawImage>().color.b, 0);
                    Item.obj.GetComponent<RawImage>().rectTransform.sizeDelta = new Vector2(int.Parse(ItemShowRule[i][(int)ItemShow.W]), int.Parse(ItemShowRule[i][(int)ItemShow.H]));
                    // Rotation is optional: only rows with a seventh column are turned, by that
                    // many degrees about Z.
                    if (ItemShowRule[i].Length > (int)ItemShow.Rotate)
                    {
                        Item.obj.transform.Rotate(0, 0, float.Parse(ItemShowRule[i][(int)ItemShow.Rotate]));
                    }
                }
                else
                {
                    for (int j = 0; j < ItemFile.Array.Length; j++)
                    {
                        
                        // Finds the item's row by its first column; column 3 of that row is the
                        // image path. IDs 100 to 102 go on PanelUI instead of PanelObject.
                        if (ItemFile.Array[j][0] == Item.ID)
                        {
                            if (Item.ID == "100")
                            {
                                //執行旅店菜單按鈕
                                Item.obj = GT.Instantiate("Prefab/ItemPic", "ItemPic", PanelUI.transform);
                            }
                            else if (Item.ID == "101")
                            {
                                //執行旅店菜單按鈕
                                Item.obj = GT.Instantiate("Prefab/ItemPic", "ItemPic", PanelUI.transform);
                            }
                            else if (Item.ID == "102")
                            {
                                //執行旅店菜單按鈕
                                Item.obj = GT.Instantiate("Prefab/ItemPic", "ItemPic", PanelUI.transform);
                            }
                            else
                            {
                                Item.obj = GT.Instantiate("Prefab/ItemPic", "ItemPic", PanelObject.transform);
                            }
                            Item.obj.name = "Item_" + Item.ID;
                            Item.obj.GetComponent<RawImage>().texture = ResourceTool.ImgPrefab.loadTexture(ItemFile.Array[j][3]);

                            Item.obj.GetComponent<RawImage>().SetNativeSize();
                            break;
                        }
                    }
                }
                // Positions are local to the parent panel and come from the Pox and Poy columns.
                Item.obj.transform.localPosition = new Vector2(Item.Pox, Item.Poy);
                ItemCase.Add(Item);
            }
        }
        setLight();
    }

    public bool IsShow(string[] str)
    {
        // Rows with columns up to H are checked; rows longer than MAX are rejected outright, so
        // at most F1 to F3 are checked.
        if (str.Length > (int)ItemShow.H)
        {
            if (str.Length > (int)ItemShow.MAX)
            {
                return false;
            }
            // For example, a nine-column row checks columns 7 and 8, while a six- or seven-column
            // row has no flag columns and is shown.
            for (int i = (int)ItemShow.F1; i < str.Length; i++)
            {
                if (!CheckShowFlag(str[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// A flag string has the form ID_op_value. For example, 12_&gt;_3 passes only if flag 12 has ST
    /// greater than 3. Only the first flag with that ID is tested, and an unknown operator or an ID
    /// missing from GD.Flag passes.
    /// </summary>
    public bool CheckShowFlag(string flag)
    {
        string[] sData = flag.Split("_"[0]);
        for (int i = 0; i < GlobalSetting.core.GD.Flag.Count; i++)
        {
            if (GlobalSetting.core.GD.Flag[i].ID == sData[0])
            {
                switch (sData[1])
                {
                    case "=":
                        if (GlobalSetting.core.GD.Flag[i].ST != int.Parse(sData[2]))
                            return false;
                        break;
                    case ">":
                        if (GlobalSetting.core.GD.Flag[i].ST <= int.Parse(sData[2]))
                            return false;
                        break;
                    case "<":
                        if (GlobalSetting.core.GD.Flag[i].ST >= int.Parse(sData[2]))
                            return false;
                        break;
                    default:
                        break;
                }
                break;
            }
        }
        return true;
    }

    public void  setLight()
    {
        // With the light on the mask is fully clear; with it off the room is dimmed by
        // LIGHT_MASK_ALPHA.
        if (GlobalSetting.core.GD.isRoomLightOn)
        {
            PanelLightMask.GetComponent<CanvasGroup>().alpha = 0.0f;
        }
        else
        {
            PanelLightMask.GetComponent<CanvasGroup>().alpha = GlobalSetting.Config.LIGHT_MASK_ALPHA;
        }
    }

    public void Start()
    {

    }

    void dumpPrint(string sTag, string slog) {

            GlobalSetting.core.Print("======> Seek [" + sTag + "]  : " + slog);
    }
}
