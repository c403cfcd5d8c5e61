using UnityEngine;

/// <summary>
/// 1.遊戲靜態路徑
/// </summary>
public static class TextIndex
{
    /// <summary>
    /// 道具名稱配置
    /// </summary>
    public const string ItemName = "TextFile/Text/Item/ItemName";

    /// <summary>
    /// 劇本用的文本配置
    /// </summary>
    public const string Sinario = "TextFile/Text/Sinario/";

    /// <summary>
    /// 劇本用的文本配置
    /// </summary>
    public const string Event = "TextFile/Text/Event/";

    /// <summary>
    /// 一般文本配置
    /// </summary>
    public const string TextCommon = "TextFile/Text/Common";

    /// <summary>
    /// 房間名稱配置
    /// </summary>
    public const string RoomName = "TextFile/Text/RoomName";

    /// <summary>
    /// 角色姓名和暱稱
    /// </summary>
    public const string CharaName = "TextFile/Text/Chara";

    /// <summary>
    /// 遊戲的變數旗標分布
    /// </summary>
    public const string Flag = "TextFile/Data/Flag";

    /// <summary>
    /// 角色基本狀態
    /// </summary>
    public const string CharaBaseStates = "TextFile/Data/Chara/CharaBaseStates";

    /// <summary>
    /// 房間燈光亮起時的道具資訊
    /// </summary>
    public const string ItemShow = "TextFile/Data/Room/Show/ItemShow";

    /// <summary>
    /// 物品操作影響表
    /// </summary>
    public const string ItemAct = "TextFile/Data/Room/Act/ItemAct";

    /// <summary>
    /// 道具合成表
    /// </summary>
    public const string ItemMerge = "TextFile/Data/Item/ItemMerge";

    /// <summary>
    /// 角色圖片路徑
    /// </summary>
    public const string CharaPic = "Pic/Chara/";

    /// <summary>
    /// 道具圖片路徑
    /// </summary>
    public const string ItemPic = "Pic/Item/";

    /// <summary>
    /// Also a folder prefix; a file name is appended to it.
    /// </summary>
    public const string Icon = "Pic/Icon/";

    /// <summary>
    /// BG背景圖路徑
    /// </summary>
    public const string BG = "Pic/BG/";

    /// <summary>
    /// 共用圖片路徑
    /// </summary>
    public const string PicCommon = "Pic/Common/";

    /// <summary>
    /// 圖片，遊戲畫面圖片
    /// </summary>
    public const string GamePic = "Pic/Game/";

    /// <summary>
    /// 音樂，正規版
    /// </summary>
    public const string Audio = "Audio/MU/";

    /// <summary>
    /// 音樂，音效
    /// </summary>
    public const string SE = "Audio/SE/";
}
