/*
 * Test component. Start logs whether a sample line contains '@' and what ShowText.processText
 * returns for it. testTalkReview opens a TalkReview prefab and gives it this component's history
 * list.
 */
using UnityEngine;
using System;

public class TestTalk : MonoBehaviour
{
    public GameObject oParentAt;
    public GameObject oPrefab;

    //測試用
    TalkListHistory oTalkListHistory = new TalkListHistory();

    // Start is called before the first frame update
    void Start()
    {
        string sText = "他繼承了那些瘋狂的實驗嗎？@1還是他不想背負過去的刑責@n、決心隱居在某個地方重新@r過著另外一種人生？";

        Debug.Log(" sText  :" + sText.Contains("@") + "   ,  " + sText);



  

        Debug.Log(" sReturn  :" + ShowText.processText(sText));






    }

    // Update is called once per frame
    void Update()
    {

    }



    public void testTalkReview()
    {
        // oParentAt's transform is read here, so oParentAt must be assigned before this is called.
        GameObject oTalkReview = GT.Instantiate("Prefab/TalkReview", "TalkReview", oParentAt.transform);

        var tScrp = oTalkReview.GetComponent<TalkReview>();
        tScrp.runTalkReview(oTalkListHistory.TalkItemList);

    }

}
