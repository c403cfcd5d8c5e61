/*
 * In-game HUD that shows the menu, bag, notebook and talk-history buttons per play mode, slides
 * the item panel through a four-state cycle, and pages notebook entries two per spread. Slot "0"
 * shows the item in use (CD.iUsingItem) and slots "1" to "4" show GD.ItemFlag at the same index.
 * MouseDown records the pressed slot and calls GT.SetTime for the Bag slot; Update opens item info
 * once the hold passes, otherwise MouseUp on the same slot counts as a click. Settings markers sit
 * at x 125, 210 or 300. initnotebookPages copies GD.Notebook and works out the page count, and the
 * page methods move m_PageIndex and call BindPage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GD = GlobalData;
using GS = GlobalSetting;

public class UserInterFace : MonoBehaviour
{
    public GameObject BTN_Menu;
    public GameObject gBag;
    public GameObject BTN_NOTE;
    public GameObject BTN_TalkHistory;
    public GameObject gMunu ;
    public GameObject gNotebook ;
	public GameObject gPanel;
	private int iItemNum;

	/// <summary>
	/// Index 0 shows the item in use; index i from 1 up shows GD.ItemFlag[i].
	/// </summary>
	public RawImage[] iItem = new RawImage[5];
	
	/// <summary>
	/// START is closed, OPEN is sliding in, WAIT is open and idle, CLOSE is sliding out; stored as
	/// an int in state.
	/// </summary>
	private enum STATE
	{
		START ,
		OPEN,
		WAIT,
		CLOSE,
	}
	private int state;

	public GameObject gSetBTN1 ;
	public GameObject gSetBTN2;
	public GameObject gSetBTN3 ;
	private GameObject gInfo;



	/// <summary>
	/// Slot id pressed and not yet released or turned into a hold; empty means no press is pending.
	/// </summary>
	private string target  = string.Empty;


    /// <summary>
    /// Rebuilt as a new copy of GD.Notebook each time the notebook opens.
    /// </summary>
    public List<GlobalData.Note> m_NotebookItemsList;
    /// <summary>
    /// One-based page number; page p shows entries 2p-2 on the left and 2p-1 on the right.
    /// </summary>
    int m_PageIndex = 1;
    int m_PageCount = 0;
    int m_ItemsCount = 0;
    /// <summary>
    /// True when the entry count is even, so the last page fills both sides.
    /// </summary>
    bool isPageBothDsp = true;
    public Text m_PageDspText;
    public Text m_NoteDspLeftText;
    public Text m_NoteDspRightText;
    public GameObject m_BtnNext;
    public GameObject m_BtnPrev;
    public GameObject m_BtnFirst;
    public GameObject m_BtnLast;

    /// <summary>
    /// Each call instantiates a new TalkReview under core.Root and hands it the current talk
    /// history list.
    /// </summary>
    public void clickOpenTalkHistory()
    {
        GameObject obj = GT.Instantiate("Prefab/TalkReview", "TalkReview", GlobalSetting.core.Root);
        obj.GetComponent<TalkReview>().runTalkReview(GlobalSetting.core.TalkHistory.TalkItemList);
    }

    public void setTalkHistory_Button(bool isVisiable)
    {
    }
    void Start()
    {
        iItem[0].texture = ResourceTool.ImgPrefab.loadTexture("Pic/Item/Item_" + GlobalSetting.core.CD.iUsingItem);
        ResetItemPicItem();
    }


	/// <summary>
	/// Only slot ids "0" to "4" are acted on; an empty or other target does nothing.
	/// </summary>
	void Update()
	{
        switch (target)
		{
		case "0":
		case "1":
		case "2":
		case "3":
		case "4":
			// A hold of 1 second on the bag timer opens the item info. Clearing target makes the
			// following MouseUp a no-op, so a long press never also counts as a click.
			if (GT.CompTime ((int)GT.SETTIME.Bag, 1f)) {
				OpenItemInfo(target);
				target = string.Empty;
			}
			break;
		default :
			break;
		}
	}
	#region state
	/// <summary>
	/// Three presets: Off hides all four controls, Seek shows all of them, Sinario shows the menu
	/// and talk history but hides the bag and notebook.
	/// </summary>
	public void SetInterface_Off ()
	{
		BTN_Menu.SetActive (false);
		gBag.gameObject.SetActive (false);
		BTN_NOTE.SetActive (false);
		BTN_TalkHistory.gameObject.SetActive (false);
	}
	public void SetInterface_Seek ()
	{
		BTN_Menu.SetActive (true);
		gBag.gameObject.SetActive (true);
		BTN_NOTE.SetActive (true);
		BTN_TalkHistory.gameObject.SetActive (true);
	}
	public void SetInterface_Sinario ()
	{
		BTN_Menu.SetActive (true);
		gBag.gameObject.SetActive (false);
		BTN_NOTE.SetActive (false);
		BTN_TalkHistory.gameObject.SetActive (true);
	}
	#endregion
	#region panel
	/// <summary>
	/// Only START and WAIT react, so clicks while a slide is running are ignored. Opening eases
	/// gPanel's y from 446 to 0 over 0.5 s and closing goes back over 0.2 s; each completion
	/// callback moves state on.
	/// </summary>
	public void ClickBug ( )
	{
	
		switch (state) 
		{
		case (int)STATE.START:
			state = (int)STATE.OPEN;
			LeanTween.value(this.gameObject,MoveItemPanel,446,0,.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(()=>{
				state = (int)STATE.WAIT;
			});

			break;
		case (int)STATE.WAIT:
			state = (int)STATE.CLOSE;
			LeanTween.value(this.gameObject,MoveItemPanel,0,446,.2f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>{
				state = (int)STATE.START;
			});
			break;
		}
	}

		
	/// <summary>
	/// Tween callback that writes only the panel's y.
	/// </summary>
	void MoveItemPanel( float val)
	{
		Vector3 vec = gPanel.transform.localPosition;
		vec.y = val;
		gPanel.transform.localPosition = vec;
	}

	/// <summary>
	/// Acts only while the panel is fully open; ClickBug sets CLOSE at once, so further item clicks
	/// are ignored until the panel reopens.
	/// </summary>
	public void ClickItem( string id )
	{
		switch (state) {
		case (int)STATE.WAIT:
			ClickBug ();
			SetItem (id);
			break;
		}
	}

    /// <summary>
    /// Each image path is read with GT.GetText from the current room's item name file, given the
    /// item id and 3. Slot i shows only while i is below ItemFlag.Count, e.g. with 3 flags slots 1
    /// and 2 show and 3 and 4 hide. ItemFlag[0] never gets a slot.
    /// </summary>
    public void ResetItemPicItem()
    {
        iItem[0].texture = ResourceTool.ImgPrefab.loadTexture(GT.GetText("TextFile/Text/Item/ItemName" + GlobalSetting.core.GD.RoomID, GlobalSetting.core.CD.iUsingItem, 3));

        for (int i = 1; i < iItem.Length; i++){
            if (i < GlobalSetting.core.GD.ItemFlag.Count) {
                iItem[i].gameObject.SetActive(true);

                iItem[i].texture = ResourceTool.ImgPrefab.loadTexture(GT.GetText("TextFile/Text/Item/ItemName" + GlobalSetting.core.GD.RoomID, GlobalSetting.core.GD.ItemFlag[i].ID, 3));

            }
            else
            {
                iItem[i].gameObject.SetActive(false);

            }
        }


    }

    /// <summary>
    /// Choosing the item already in use sets iUsingItem to "200"; any other choice equips
    /// ItemFlag[idx]. A non-numeric id throws, as does an idx at or beyond ItemFlag.Count.
    /// </summary>
    public void SetItem(string id)
    {
        int idx = int.Parse(id);

        if (GlobalSetting.core.CD.iUsingItem == GlobalSetting.core.GD.ItemFlag[idx].ID)
        {
            GlobalSetting.core.CD.iUsingItem = "200";
        }
        else
        {
            GlobalSetting.core.CD.iUsingItem = GlobalSetting.core.GD.ItemFlag[idx].ID;
        }
        ResetItemPicItem();


    }

    public int GetItem() { return iItemNum; }
	#endregion
	#region set
	public void ExitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// iRePlay goes from 0 to 1 only; higher values are left as they are. User data is saved before
	/// the core returns to the title.
	/// </summary>
	public void GotoMainTitle()
	{
		gMunu.SetActive (false);
		SetInterface_Off ();
        if (GlobalSetting.core.iRePlay == 0)
        {
            GlobalSetting.core.iRePlay += 1;
        }
		
		GlobalSetting.core.SaveUserData ();
		GlobalSetting.core.ReGotoGoTitle ();
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// Same markers and positions as the title screen: 125, 210 and 300 for slow, normal and fast.
	/// </summary>
	public void DspTextSlow()
	{
		if (GlobalSetting.core.GetTextSpeed () != (int)GlobalSetting.TEXT_SPEED.SLOW)
		{
            GlobalSetting.core.SetTextSpeed((int)GlobalSetting.TEXT_SPEED.SLOW);
			Vector2 vec = gSetBTN3.transform.localPosition;
			vec.x = 125;
			gSetBTN3.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void DspTextNormal()
	{
		if (GlobalSetting.core.GetTextSpeed () != (int)GlobalSetting.TEXT_SPEED.NORMAL) {
			GlobalSetting.core.SetTextSpeed ((int)GlobalSetting.TEXT_SPEED.NORMAL);
			Vector2 vec = gSetBTN3.transform.localPosition;
			vec.x = 210;
			gSetBTN3.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void DspTextFast()
	{
		if (GlobalSetting.core.GetTextSpeed () != (int)GlobalSetting.TEXT_SPEED.FAST)
		{
            GlobalSetting.core.SetTextSpeed ((int)GlobalSetting.TEXT_SPEED.FAST);
			Vector2 vec = gSetBTN3.transform.localPosition;
			vec.x = 300;
			gSetBTN3.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// Toggles the menu, and on each open moves the three markers to the current bMU, bSE and text
	/// speed; a speed outside the three cases leaves gSetBTN3 where it was.
	/// </summary>
	public void ClickMenu()
	{
		bool isOpen = true;

		if (!gMunu.activeSelf) {
			gMunu.SetActive (true);


			bool musicIsOpen = GlobalSetting.core.aAudio.bMU;
            
			if (!musicIsOpen) {
				Vector2 vec = gSetBTN1.transform.localPosition;
				vec.x = 210;
				gSetBTN1.transform.localPosition = vec;
			}else if (musicIsOpen == isOpen)
			{
				Vector2 vec = gSetBTN1.transform.localPosition;
				vec.x = 125;
				gSetBTN1.transform.localPosition = vec;
			}


			bool se = GlobalSetting.core.aAudio.bSE;
			if (!se){
				Vector2 vec = gSetBTN2.transform.localPosition;
				vec.x = 210;
				gSetBTN2.transform.localPosition = vec;
			}else if (se == isOpen)
			{
				Vector2 vec = gSetBTN2.transform.localPosition;
				vec.x = 125;
				gSetBTN2.transform.localPosition = vec;
			}



			Vector2 vector2 = gSetBTN3.transform.localPosition;
			switch (GlobalSetting.core.GetTextSpeed()) {
			case (int)GlobalSetting.TEXT_SPEED.SLOW:
				vector2.x = 125;
				gSetBTN3.transform.localPosition = vector2;
				break;
			case (int)GlobalSetting.TEXT_SPEED.NORMAL:
				vector2.x = 210;
				gSetBTN3.transform.localPosition = vector2;
				break;
			case (int)GlobalSetting.TEXT_SPEED.FAST:
				vector2.x = 300;
				gSetBTN3.transform.localPosition = vector2;
				break;
			}
			GlobalSetting.core.aAudio.PlaySE ("1");

        } else {
			gMunu.SetActive (false);
			GlobalSetting.core.aAudio.PlaySE ("1");

		}
	}



    public void CloseMenu()
    {
        gMunu.SetActive(false);
        GlobalSetting.core.aAudio.PlaySE("1");
    }



	/// <summary>
	/// bMU is set before PlayMU; the gSetBTN1 marker uses 125 for on and 210 for off.
	/// </summary>
	public void MusicOn()
	{
		if (!GlobalSetting.core.aAudio.bMU) {
			GlobalSetting.core.aAudio.bMU = true;
			GlobalSetting.core.aAudio.PlayMU ();
			Vector2 vec = gSetBTN1.transform.localPosition;
			vec.x = 125;
			gSetBTN1.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void MusicOff()
	{
		if (GlobalSetting.core.aAudio.bMU) {
			GlobalSetting.core.aAudio.bMU = false;
			GlobalSetting.core.aAudio.StopMU ();
			Vector2 vec = gSetBTN1.transform.localPosition;
			vec.x = 210;
			gSetBTN1.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// Only the bSE flag and the gSetBTN2 marker change here.
	/// </summary>
	public void SEOn()
	{
		if (!GlobalSetting.core.aAudio.bSE) {
			GlobalSetting.core.aAudio.bSE = true;
			Vector2 vec = gSetBTN2.transform.localPosition;
			vec.x = 125;
			gSetBTN2.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	public void SEOff()
	{
		if (GlobalSetting.core.aAudio.bSE) {
			GlobalSetting.core.aAudio.bSE = false;
			Vector2 vec = gSetBTN2.transform.localPosition;
			vec.x = 210;
			gSetBTN2.transform.localPosition = vec;
		}
		GlobalSetting.core.aAudio.PlaySE ("1");
	}

	/// <summary>
	/// Only slot ids "0" to "4" start a press; any other id leaves target unchanged.
	/// </summary>
	public void MouseDown( string id)
	{
		switch (id) {
		case "0":
		case "1":
		case "2":
		case "3":
		case "4":
			target = id;
			GT.SetTime ((int)GT.SETTIME.Bag);
			break;
		}
	}

	/// <summary>
	/// Every release clears target, and a click fires only when the released slot is still pending.
	/// After a hold, Update has already emptied target, so nothing fires. Slot "0" toggles the
	/// panel and slots "1" to "4" become item clicks.
	/// </summary>
	public void MouseUp( string id )
	{
		if (target != id) {
			target = string.Empty;
		} else {
			target = string.Empty;
			switch (id) {
			case "0":
				ClickBug ();
				break;
			case "1":
			case "2":
			case "3":
			case "4":
				ClickItem ( id );
				break;
			}
		}
	}



	/// <summary>
	/// Shows info for a given item id; the new instance replaces the one gInfo held.
	/// </summary>
	public void GetItem_ShowInfo ( string sID )
	{
		gInfo = GT.Instantiate ("Prefab/Item_Info", "Item_Info",transform);
		gInfo.GetComponent<Item_Info> ().SetItem (sID);
	}

	/// <summary>
	/// Each call instantiates a new Item_Info under this transform and keeps only the latest in
	/// gInfo, the one CloseItemInfo destroys. Slot "0" shows the item in use.
	/// </summary>
	private void OpenItemInfo( string str )
	{
		gInfo = GT.Instantiate ("Prefab/Item_Info", "Item_Info",transform);
		switch (str) {
		case "0":		
			gInfo.GetComponent<Item_Info> ().SetItem (GlobalSetting.core.CD.iUsingItem);
			break;
		case "1":
		case "2":
		case "3":
		case "4":
			gInfo.GetComponent<Item_Info> ().SetItem (GlobalSetting.core.GD.ItemFlag[int.Parse(str)].ID);
			break;
		}

	}

	public void CloseItemInfo()
	{

		Destroy (gInfo);
	}
	#endregion


    #region NotePad
    /// <summary>
    /// Opening rebuilds the pages from current data every time.
    /// </summary>
    public void ClickNotebook()
    {
        if (!gNotebook.activeSelf)
        {
            gNotebook.SetActive(true);

            this.initnotebookPages();
        }
        else
        {
            gNotebook.SetActive(false);
            GlobalSetting.core.aAudio.PlaySE("1");
        }
        GlobalSetting.core.aAudio.PlaySE("1");
    }

    	public void CloseNotebook()
	{
        gNotebook.SetActive(false);
        GlobalSetting.core.aAudio.PlaySE("1");
    }

    #region -------- DATA
    /// <summary>
    /// The loop bound calls Random.Range on every pass, so the number of notes added changes from
    /// run to run; each note gets its 1-based index as label and a random number as data.
    /// </summary>
    private void InitTestNotebookItems()
    {
        for (int i = 0; i < Random.Range(1, 1000); i++)
        {
            m_NotebookItemsList.Add(GlobalData.newNote((i + 1).ToString(), Random.Range(0, 1000).ToString()));
        }
    }
    #endregion


    #region ------- UI

    /// <summary>
    /// Pages hold two entries, so the count is n/2 rounded up and the view opens on the last page.
    /// For example 5 notes give 3 pages with isPageBothDsp false, and page 3 shows entry 4 on the
    /// left and nothing on the right. With 0 notes BindPage returns early, leaving all text and
    /// buttons blank.
    /// </summary>
    public void initnotebookPages()
    {
        m_BtnNext.SetActive(false);
        m_BtnPrev.SetActive(false);
        m_BtnFirst.SetActive(false);
        m_BtnLast.SetActive(false);

        m_PageDspText.text = string.Empty;
        m_NoteDspLeftText.text = string.Empty;
        m_NoteDspRightText.text = string.Empty;
        m_NotebookItemsList = null;
        m_NotebookItemsList = new List<GlobalData.Note>(GlobalSetting.core.GD.Notebook);

        m_ItemsCount = m_NotebookItemsList.Count;
        if ((m_ItemsCount % 2) == 0)
        {
            this.isPageBothDsp = true;
            this.m_PageCount = m_ItemsCount / 2;
        }
        else
        {
            this.isPageBothDsp = false;
            this.m_PageCount = (m_ItemsCount / 2) + 1;
        }
        this.m_PageIndex = this.m_PageCount;
        BindPage(this.m_PageIndex);

    }

    /// <summary>
    /// Returns quietly when there are no pages or page 1 is already shown.
    /// </summary>
    public void FirstPage()
    {
        if (m_PageCount <= 0)
            return;
        if (m_PageIndex <= 1)
            return;

        this.m_PageIndex = 1;
        BindPage(this.m_PageIndex);
        this.m_PageDspText.text = "  " + this.m_PageIndex.ToString() + "  /  " + this.m_PageCount.ToString() + "  ";
        GlobalSetting.core.aAudio.PlaySE("page");
    }

    /// <summary>
    /// Returns quietly when there are no pages or the last page is already shown.
    /// </summary>
    public void LastPage()
    {
        if (m_PageCount <= 0)
            return;
        if (m_PageIndex >= m_PageCount)
            return;

        this.m_PageIndex = m_PageCount;
        BindPage(this.m_PageIndex);
        this.m_PageDspText.text = "  " + this.m_PageIndex.ToString() + "  /  " + this.m_PageCount.ToString() + "  ";
        GlobalSetting.core.aAudio.PlaySE("page");
    }

    /// <summary>
    /// The guard above already keeps the index below the page count, so the clamp holds it at
    /// m_PageCount at most.
    /// </summary>
    public void NextPage()
    {
        if (m_PageCount <= 0)
            return;
        if (m_PageIndex >= m_PageCount)
            return;

        this.m_PageIndex++;
        if (this.m_PageIndex >= m_PageCount)
        {
            this.m_PageIndex = m_PageCount;
        }
        this.BindPage(m_PageIndex);
        this.m_PageDspText.text = "  " + this.m_PageIndex.ToString() + "  /  " + this.m_PageCount.ToString() + "  ";


        GlobalSetting.core.aAudio.PlaySE("page");
    }

    /// <summary>
    /// Stops at page 1, with the clamp as a second floor.
    /// </summary>
    public void PreviousPage()
    {
        if (m_PageCount <= 0)
            return;
        if (m_PageIndex <= 1)
            return;

        this.m_PageIndex--;
        if (this.m_PageIndex < 1)
        {
            this.m_PageIndex = 1;
        }
        this.BindPage(m_PageIndex);
        this.m_PageDspText.text = "  " + this.m_PageIndex.ToString() + "  /  " + this.m_PageCount.ToString() + "  ";


        GlobalSetting.core.aAudio.PlaySE("page");
    }

    /// <summary>
    /// Builds rich text with the entry number idx+1 and label as a header, the note data, then the
    /// timestamp, a fixed footer line and noteAt. Any "&lt;br&gt;" becomes a newline.
    /// </summary>
    private string BindPageText(int idx)
    {
        string txt = "<b><size=" + GlobalSetting.Config.NOTEBOOK_HEAD_FONT_SIZE + "> <color=black>[ <color=red>" + (idx + 1) + "</color> ] " + m_NotebookItemsList[idx].noteLabel + "</color> </size> </b>" +
        "\n\n<size=" + GlobalSetting.Config.NOTEBOOK_CONTENT_FONT_SIZE + "><color=black>" + m_NotebookItemsList[idx].noteData + "</color> </size>" +
        "\n\n\n<size=" + GlobalSetting.Config.NOTEBOOK_FOOTER_FONT_SIZE + "> <color=#800000>" + m_NotebookItemsList[idx].noteTimestamp + "\n@古董旅店( " + m_NotebookItemsList[idx].noteAt + " )</color> </size>";
        txt = txt.Replace("<br>", "\n");

        GlobalSetting.core.Print("########> BindPageText  :  " + txt);
        return txt;

    }

    /// <summary>
    /// A negative index blanks that side.
    /// </summary>
    private void BindPageData(int indexLeft, int indexRight)
    {
        if (indexLeft >= 0)
        {
            m_NoteDspLeftText.text = BindPageText(indexLeft);
        }
        else
        {
            m_NoteDspLeftText.text = string.Empty;
        }

        if (indexRight >= 0)
        {
            m_NoteDspRightText.text = BindPageText(indexRight);
        }
        else
        {
            m_NoteDspRightText.text = string.Empty;
        }


    }

    /// <summary>
    /// The label is cleared first, so an early return leaves it empty. The range check compares the
    /// page number with the entry count, not the page count.
    /// </summary>
    private void BindPage(int index)
    {
        GlobalSetting.core.Print("########> BindPage [" + index + "]  , m_PageCount [  " + m_PageCount + " ]");
        m_PageDspText.text = string.Empty;

        if (m_NotebookItemsList == null || m_ItemsCount <= 0)
        {
            return;
        }
        if (index < 0 || index > m_ItemsCount)
        {
            return;
        }

        // With one page every nav button hides, and the right side shows only when there are two
        // entries.
        if (m_PageCount == 1)
        {
            //just 1 page
            m_BtnNext.SetActive(false);
            m_BtnPrev.SetActive(false);
            m_BtnFirst.SetActive(false);
            m_BtnLast.SetActive(false);

            if (this.isPageBothDsp)
            {
                //0 1
                BindPageData(0, 1);
            }
            else
            {
                //0
                BindPageData(0, -1);
            }
        }
        else if (m_PageCount > 1)
        {
            //more than 1 pages
            int idxLeft = (index - 1) * 2;
            int idxRight = idxLeft + 1;
            if (index == m_PageCount)
            {
                // end page
                m_BtnNext.SetActive(false);
                m_BtnPrev.SetActive(true);
                m_BtnFirst.SetActive(true);
                m_BtnLast.SetActive(false);

                if (!this.isPageBothDsp)
                {
                    idxRight = -1;
                }
            }
            else if (index == 1)
            {
                // start page
                m_BtnNext.SetActive(true);
                m_BtnPrev.SetActive(false);
                m_BtnFirst.SetActive(false);
                m_BtnLast.SetActive(true);
            }
            else
            {
                m_BtnNext.SetActive(true);
                m_BtnPrev.SetActive(true);
                m_BtnFirst.SetActive(true);
                m_BtnLast.SetActive(true);
            }

            BindPageData(idxLeft, idxRight);
        }
        // Shown as, e.g., "  3  /  3  ".
        this.m_PageDspText.text = "  " + this.m_PageIndex.ToString() + "  /  " + this.m_PageCount.ToString() + "  ";
    }
    #endregion


    #endregion



}
