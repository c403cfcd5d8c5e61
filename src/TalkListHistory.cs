/*
 * Keeps an in-memory, append-only log of spoken lines. addTalkItem strips control codes from the
 * text through ShowText.processText, stamps the entry with a 1-based index and the local time, and
 * appends it. TalkItemList hands out the live list itself, and clear empties it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TalkListHistory {
	 List< TalkItem > m_TalkList;
	 
	 public TalkListHistory() {
		 m_TalkList = new List<TalkItem>();
     }
	 public TalkItem addTalkItem(string charid, string charName, string charTalk) {
		 
		 string NoCtrlCharTalk = ShowText.processText(charTalk );
		 
		 Debug.Log("TalkListHistory.addTalkItem : "+ m_TalkList + "   , count :" + m_TalkList.Count);
		 Debug.Log("TalkListHistory.addTalkItem : "+ charid+ "   , " + charName+ "   , " + charTalk);
		 
		 Debug.Log("TalkListHistory.addTalkItem : "+ NoCtrlCharTalk);
		
		TalkItem item;
		
		item = new TalkItem();
		// The index is the count before adding plus one, so the first item gets 1, and numbering
		// starts again at 1 after clear.
		item.idx= m_TalkList.Count +1;
		item.charID = charid;
		item.charName =charName;
		item.charTalk =NoCtrlCharTalk;
		item.addTime = DateTime.Now;
		
		m_TalkList.Add(item); //末尾
		return item;
    }
    
     public List< TalkItem > TalkItemList
    {
        get{
			
			Debug.Log("TalkListHistory.TalkItemList : "+ m_TalkList + "   , count :" + m_TalkList.Count);
			return m_TalkList;
		}
		
		
    }

    
    public void clear() {
		
		Debug.Log("TalkListHistory.clear : "+ m_TalkList + "   , count :" + m_TalkList.Count);
		m_TalkList.Clear();
		}

}
