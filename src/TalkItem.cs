/*
 * One logged dialogue line: its index, the speaker, the text and when it was added.
 */
using System;
using UnityEngine;


public struct TalkItem
{
    public long idx;
    //角色ID
    public string charID;
    //角色姓名
    public string charName;
    //對話句子
    public string charTalk;

    public DateTime addTime;
}
