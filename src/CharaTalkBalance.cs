/*
 * Stages up to three character portraits in a dialogue panel. Each slot pairs a body image in
 * iImage with an expression overlay in iFace at the same index. AddChara, DelChara and Talk start
 * LeanTween value tweens, and the callbacks Move_Tn, Size_Tn and Alpha_Tn write position, scale
 * and alpha into one slot each. In their normal cases AddChara and DelChara raise bAnim and give
 * their last tween SetAnimOK as its completion, so IsAnimWorking stays true until that step ends.
 * Callers name characters by id, which is stored as the slot's GameObject name and is what
 * SetFace, DelChara and Talk search for. After DelChara fades a character to alpha 0,
 * SetCharaPosition finds that transparent slot and closes the gap, while iCount picks the layout
 * for every step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

/// <summary>
/// Slot index follows screen order. With one character, slot 0 is centred. With two, slots 0 and 1
/// are left and right. With three, slots 0, 1 and 2 are left, middle and right. AddChara copies
/// characters between slots to keep this order when a newcomer enters on the left or in the middle.
/// </summary>
[System.Serializable]
public class CharaTalkBalance : MonoBehaviour {

    // define
    //
    public class Set
    {
        /// <summary>
        /// Ca is plain white for the speaker and Cb is mid grey for everyone else. Both have alpha
        /// 1, so applying either through SetCharaColor also makes a slot fully opaque.
        /// </summary>
        public static Color Ca = new Color(1.0f, 1.0f, 1.0f);
        public static Color Cb = new Color(0.5f, 0.5f, 0.5f);

        public const float MainW = 620.0f;
        public const float MainH = 877.0f;

        public const float SubW = 558.0f;
        public const float SubH = 789.0f;

        /// <summary>
        /// SizeM is the speaker's scale and SizeS is the scale of the other characters. Talk
        /// compares a slot's current x scale with these exact values to decide whether that slot
        /// needs a new tween.
        /// </summary>
        public const float SizeM = 1.0f;
        public const float SizeS = 0.9f;

        /// <summary>
        /// Distance a character slides over when it enters or leaves. A lone LEF entry, for
        /// example, starts at x = 0 - 100 = -100 and ends at MAx = 0. A LEF exit from x = -170 ends
        /// at -270.
        /// </summary>
        public const float Dis = 100.0f;

        /// <summary>
        /// Length of every tween in this class, in seconds as LeanTween counts time. Every tween in
        /// a batch shares this length, so the one tween that carries SetAnimOK ends together with
        /// the rest.
        /// </summary>
        public const float tt = 0.2f;

        /// <summary>
        /// Anchored positions for each layout: A for a lone character, B and C for the left and
        /// right of two, and D, E and F for the left, middle and right of three. The M variant goes
        /// with SizeM and Ca for the speaker, the S variant with SizeS and Cb. The S x values sit
        /// further out, for example -200 instead of -170. Every y is -130.
        /// </summary>
        public const float MAx = 0.0f;
        public const float MAy = -130.0f;

        public const float SAx = 0.0f;
        public const float SAy = -130.0f;

        public const float MBx = -170.0f;
        public const float MBy = -130.0f;

        public const float SBx = -200.0f;
        public const float SBy = -130.0f;

        public const float MCx = 170.0f;
        public const float MCy = -130.0f;

        public const float SCx = 200.0f;
        public const float SCy = -130.0f;

        public const float MDx = -360.0f;
        public const float MDy = -130.0f;

        public const float SDx = -400.0f;
        public const float SDy = -130.0f;

        public const float MEx = 0.0f;
        public const float MEy = -130.0f;

        public const float SEx = 15.0f;
        public const float SEy = -130.0f;

        public const float MFx = 360.0f;
        public const float MFy = -130.0f;

        public const float SFx = 400.0f;
        public const float SFy = -130.0f;
    }

    // parameter
    public RectTransform rPanel;
    /// <summary>
    /// Body images of the slots. The code indexes 0 to 2 directly, so at least three entries are
    /// needed.
    /// </summary>
    public RawImage[] iImage;
    /// <summary>
    /// Expression overlays, paired by index with iImage. Reset walks iImage's length and indexes
    /// this array with the same n, so this array must be at least as long.
    /// </summary>
    public RawImage[] iFace;

    // n var
    // 
    private int iCount;
    /// <summary>
    /// Set by AddChara, DelChara and the moving cases of SetCharaPosition, and cleared by
    /// SetAnimOK. Talk never touches it.
    /// </summary>
    private bool bAnim;
    /// <summary>
    /// Three entries that Reset and the no-argument DelChara set to -1.
    /// </summary>
    private int[] iID = new int[3];

    // 全てリセット
    public void Reset()
    {
        // Hides every slot at once, with no fade, and drops the textures. Names go back to fixed
        // per-slot names, so an id used earlier no longer matches in SetFace, DelChara or Talk.
        for (int n = 0; n < iImage.Length; n++)
        {
            iImage[n].gameObject.SetActive(false);
            iImage[n].texture = null;
            iImage[n].name = "char_img_" + n;

            iFace[n].texture = null;
            iFace[n].name = "char_face_" + n;
            iFace[n].gameObject.SetActive(false);
        }

        for (int n = 0; n < iID.Length; n++)
        {
            iID[n] = -1;
        }

        // The stage counts as empty again. bAnim is left as it is, so a tween still running keeps
        // control of it until its completion.
        iCount = 0;
    }

    /// <summary>
    /// Toggles the y component of the slot's rotation quaternion: exactly 0 becomes 180, and any
    /// other value becomes 0. The component itself is written, in the same way LoadCharaPic and
    /// ActiveImage store their rotate argument. target must be a valid index into iImage.
    /// </summary>
    public void RotateChara(int target)
    {
        Quaternion q = iImage[target].rectTransform.rotation;
        if (q.y == 0.0)
        {
            q.y = 180;
        }
        else
        {
            q.y = 0;
        }
        iImage[target].rectTransform.rotation = q;
    }

    /// <summary>
    /// Returns bAnim. It is true from the start of an AddChara, DelChara or moving SetCharaPosition
    /// step until the completion tween calls SetAnimOK.
    /// </summary>
    public bool IsAnimWorking()
    {
        return bAnim;
    }

    // character add to stage
    public void AddChara(int rotate ,string move, string id)
    {
        // The count goes up before the switch, so it selects the layout the stage will have after
        // this entry. The value 4 means the stage was already full and is clamped back to 3 at the
        // end.
        iCount++;
        bAnim = true;
        // Example: with one character on stage, a RIG entry makes the count 2. The newcomer lands
        // in slot 1 at x = 170, and the existing character in slot 0 moves to x = -200.
        switch (iCount)
        {
            case 1:
                {
                    iImage[0].gameObject.SetActive(true);
                    iImage[0].gameObject.name = id;
                    LoadCharaPic(0, id, Set.SizeM, rotate);
                    // LoadCharaPic has already set the scale to SizeM and hidden the overlay.
                    // Alpha 0 here makes the fade below start from invisible.
                    iImage[0].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                    // A move other than LEF, MID or RIG starts no slide, so the slot keeps
                    // whatever anchored position it had, but it still fades in.
                    switch (move)
                    {
                        case "LEF":
                            LeanTween.value(this.gameObject, Move_T0, new Vector2(0 - Set.Dis, Set.MAy), new Vector2(Set.MAx, Set.MAy), Set.tt).setEase(LeanTweenType.linear);
                            break;
                        case "MID":
                            {
                                iImage[0].rectTransform.anchoredPosition = new Vector2(Set.MAx, Set.MAy);
                            }
                            break;
                        case "RIG":
                            LeanTween.value(this.gameObject, Move_T0, new Vector2(0 + Set.Dis, Set.MAy), new Vector2(Set.MAx, Set.MAy), Set.tt).setEase(LeanTweenType.linear);
                            break;
                    }
                    // Only the fade carries SetAnimOK. It runs alongside the slide, and both last
                    // Set.tt.
                    LeanTween.value(this.gameObject, Alpha_T0, 0.0f, 1.0f, Set.tt).setOnComplete(SetAnimOK);
                }
                break;
            case 2:
                {
                    // The existing character is in slot 0. An unrecognised move matches no case
                    // below, so nothing is loaded, the count stays raised and no completion clears
                    // bAnim.
                    switch (move)
                    {
                        case "LEF":
                            // Entering on the left: the current character is copied to slot 1
                            // first, because LoadCharaPic then overwrites slot 0 with the
                            // newcomer.
                            iImage[1].gameObject.SetActive(true);
                            CopyChara(0, 1);
                            // CopyChara does not copy colour, so the moved character gets Cb with
                            // alpha 1 here.
                            SetCharaColor(1, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(0, id, Set.SizeM, rotate);
                            SetCharaColor(0, new Color(1.0f, 1.0f, 1.0f, 0.0f));

                            // The newcomer slides from x = -170 - 100 = -270 to -170 while fading
                            // in.
                            LeanTween.value(this.gameObject, Move_T0, new Vector2(Set.MBx - Set.Dis, Set.MBy), new Vector2(Set.MBx, Set.MBy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T0, 0.0f, 1f, Set.tt);

                            // Slot 1 starts from the copied position of the old slot 0 at x = 0
                            // and moves to x = 200 while shrinking to 0.9. The shrink carries
                            // SetAnimOK.
                            LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(Set.SCx, Set.SCy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[1].transform.localScale.x, iImage[1].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear).setOnComplete(SetAnimOK);
                            break;
                        case "MID":
                            // With one character already on stage there is no middle gap, so a MID
                            // entry only logs, loads no slot and takes back the count and the flag.
                            GlobalSetting.core.Print("CharaTalkBalance AddChara Only One Chara At Stage But Want In From MID!!");
                            iCount--;
                            SetAnimOK();
                            break;
                        case "RIG":
                            // Entering on the right: slot 0 keeps its character and is only
                            // dimmed, moved to x = -200 and shrunk. The newcomer takes slot 1 and
                            // slides from 270 to 170.
                            iImage[1].gameObject.SetActive(true);
                            SetCharaColor(0, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(1, id, Set.SizeM, rotate);
                            SetCharaColor(1, new Color(1.0f, 1.0f, 1.0f, 0.0f));

                            LeanTween.value(this.gameObject, Move_T1, new Vector2(Set.MCx + Set.Dis, Set.MCy), new Vector2(Set.MCx, Set.MCy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T1, 0.0f, 1f, Set.tt);

                            LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(Set.SBx, Set.SBy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[0].transform.localScale.x, iImage[0].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear).setOnComplete(SetAnimOK);
                            break;
                    }
                }
                break;
            case 3:
                {
                    // Slot 2 is activated before the move is checked, so this happens even for a
                    // move that matches no case below.
                    iImage[2].gameObject.SetActive(true);
                    switch (move)
                    {
                        // Shifts both characters right by one slot. Slot 1 goes to 2 before slot 0
                        // goes to 1, because copying 0 first would overwrite the character in slot
                        // 1 before it is saved.
                        case "LEF":
                            CopyChara(1, 2);
                            SetCharaColor(2, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            CopyChara(0, 1);
                            SetCharaColor(1, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(0, id, Set.SizeM, rotate);
                            SetCharaColor(0, new Color(1.0f, 1.0f, 1.0f, 0.0f));

                            // The newcomer slides from -460 to -360. Its size tween runs from
                            // SizeM, which LoadCharaPic set, to SizeM, so its scale stays 1.0.
                            LeanTween.value(this.gameObject, Move_T0, new Vector2(Set.MDx - Set.Dis, Set.MDy), new Vector2(Set.MDx, Set.MDy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[0].transform.localScale.x, iImage[0].transform.localScale.y), new Vector2(Set.SizeM, Set.SizeM), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T0, 0.0f, 1f, Set.tt);

                            // The other two move to the side positions of the three-character
                            // layout, x = 15 and x = 400, at scale 0.9. Slot 2's shrink carries
                            // SetAnimOK.
                            LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(Set.SEx, Set.SEy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[1].transform.localScale.x, iImage[1].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            LeanTween.value(this.gameObject, Move_T2, new Vector2(iImage[2].rectTransform.anchoredPosition.x, iImage[2].rectTransform.anchoredPosition.y), new Vector2(Set.SFx, Set.SFy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T2, new Vector2(iImage[2].transform.localScale.x, iImage[2].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear).setOnComplete(SetAnimOK);
                            break;
                        // Entering in the middle: the right character in slot 1 moves to slot 2,
                        // the left one stays in slot 0, and the newcomer takes slot 1.
                        case "MID":
                            CopyChara(1, 2);
                            SetCharaColor(2, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            SetCharaColor(0, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(1, id, Set.SizeM, rotate);
                            SetCharaColor(1, new Color(1.0f, 1.0f, 1.0f, 0.0f));

                            LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(Set.SDx, Set.SDy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[0].transform.localScale.x, iImage[0].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            // The middle newcomer does not slide. It is placed at x = 0 and only
                            // fades in, with a cubic ease-in instead of the linear easing used
                            // elsewhere.
                            iImage[1].rectTransform.anchoredPosition = new Vector2(Set.MEx, Set.MEy);
                            LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[1].transform.localScale.x, iImage[1].transform.localScale.y), new Vector2(Set.SizeM, Set.SizeM), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T1, 0.0f, 1f, Set.tt).setEase(LeanTweenType.easeInCubic);

                            LeanTween.value(this.gameObject, Move_T2, new Vector2(iImage[2].rectTransform.anchoredPosition.x, iImage[2].rectTransform.anchoredPosition.y), new Vector2(Set.SFx, Set.SFy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T2, new Vector2(iImage[2].transform.localScale.x, iImage[2].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear).setOnComplete(SetAnimOK);
                            break;
                        // Entering on the right needs no copying, because slots 0 and 1 already
                        // hold the two characters in order.
                        case "RIG":
                            SetCharaColor(1, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            SetCharaColor(0, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(2, id, Set.SizeM, rotate);
                            SetCharaColor(2, new Color(1.0f, 1.0f, 1.0f, 0.0f));

                            LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(Set.SDx, Set.SDy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[0].transform.localScale.x, iImage[0].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(Set.SEx, Set.SEy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[1].transform.localScale.x, iImage[1].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            // The newcomer slides from 360 + 100 = 460 to 360. Its fade carries
                            // SetAnimOK.
                            LeanTween.value(this.gameObject, Move_T2, new Vector2(Set.MFx + Set.Dis, Set.MFy), new Vector2(Set.MFx, Set.MFy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T2, new Vector2(iImage[2].transform.localScale.x, iImage[2].transform.localScale.y), new Vector2(Set.SizeM, Set.SizeM), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T2, 0.0f, 1.0f, Set.tt).setOnComplete(SetAnimOK);
                            break;
                    }
                }
                break;

            case 4:
                {
                    // Full stage: no character is shifted. The newcomer replaces whoever holds
                    // slot 0, 1 or 2 for LEF, MID or RIG. The other two are dimmed and sent to
                    // their side positions at scale 0.9. An unrecognised move starts nothing, and
                    // bAnim stays set.
                    switch (move)
                    {
                        case "LEF":
                            SetCharaColor(2, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            SetCharaColor(1, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(0, id, Set.SizeM, rotate);
                            // The old occupant of slot 0 and its expression are replaced here. Only
                            // this newcomer fades in, from alpha 0.
                            iImage[0].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

                            LeanTween.value(this.gameObject, Move_T0, new Vector2(Set.MDx - Set.Dis, Set.MDy), new Vector2(Set.MDx, Set.MDy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[0].transform.localScale.x, iImage[0].transform.localScale.y), new Vector2(Set.SizeM, Set.SizeM), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T0, 0.0f, 1f, Set.tt);

                            LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(Set.SEx, Set.SEy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[1].transform.localScale.x, iImage[1].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            LeanTween.value(this.gameObject, Move_T2, new Vector2(iImage[2].rectTransform.anchoredPosition.x, iImage[2].rectTransform.anchoredPosition.y), new Vector2(Set.SFx, Set.SFy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T2, new Vector2(iImage[2].transform.localScale.x, iImage[2].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear).setOnComplete(SetAnimOK);
                            break;
                        case "MID":
                            SetCharaColor(2, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            SetCharaColor(0, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(1, id, Set.SizeM, rotate);
                            SetCharaColor(1, new Color(1.0f, 1.0f, 1.0f, 0.0f));

                            LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(Set.SDx, Set.SDy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[0].transform.localScale.x, iImage[0].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            // As in the three-character case, the middle newcomer is placed at x =
                            // 0 rather than slid, but here it fades in with the default easing.
                            iImage[1].rectTransform.anchoredPosition = new Vector2(Set.MEx, Set.MEy);
                            LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[1].transform.localScale.x, iImage[1].transform.localScale.y), new Vector2(Set.SizeM, Set.SizeM), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T1, 0.0f, 1f, Set.tt);

                            LeanTween.value(this.gameObject, Move_T2, new Vector2(iImage[2].rectTransform.anchoredPosition.x, iImage[2].rectTransform.anchoredPosition.y), new Vector2(Set.SFx, Set.SFy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T2, new Vector2(iImage[2].transform.localScale.x, iImage[2].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear).setOnComplete(SetAnimOK);
                            break;
                        case "RIG":
                            SetCharaColor(0, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            SetCharaColor(1, new Color(Set.Cb.r, Set.Cb.g, Set.Cb.b));
                            LoadCharaPic(2, id, Set.SizeM, rotate);
                            SetCharaColor(2, new Color(1.0f, 1.0f, 1.0f, 0.0f));

                            LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(Set.SDx, Set.SDy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[0].transform.localScale.x, iImage[0].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(Set.SEx, Set.SEy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[1].transform.localScale.x, iImage[1].transform.localScale.y), new Vector2(Set.SizeS, Set.SizeS), Set.tt).setEase(LeanTweenType.linear);

                            LeanTween.value(this.gameObject, Move_T2, new Vector2(Set.MFx + Set.Dis, Set.MFy), new Vector2(Set.MFx, Set.MFy), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Size_T2, new Vector2(iImage[2].transform.localScale.x, iImage[2].transform.localScale.y), new Vector2(Set.SizeM, Set.SizeM), Set.tt).setEase(LeanTweenType.linear);
                            LeanTween.value(this.gameObject, Alpha_T2, 0.0f, 1.0f, Set.tt).setOnComplete(SetAnimOK);
                            break;
                    }
                }
                break;

        }

        // Only the full-stage case can push the count to 4. Clamping returns it to 3, so the next
        // entry takes the full-stage path again.
        if (iCount > 3)
        {
            iCount = 3;
        }
    }

    /// <summary>
    /// Puts character id into slot tar. The texture comes from Pic/Chara/ followed by the id,
    /// through ResourceTool, and the scale and y rotation are set. Position and colour are left to
    /// the caller, which sets alpha 0 and starts the entry tweens.
    /// </summary>
    void LoadCharaPic(int tar, string id, float size, int rotate)
    {
        // The name is the key that SetFace, DelChara and Talk compare against.
        iImage[tar].gameObject.name = id;
        // Only the portrait is loaded. The slot's face overlay is hidden, so a newcomer starts
        // without the expression of the character that held the slot before.
        iFace[tar].gameObject.SetActive(false);
        iImage[tar].texture = ResourceTool.ImgPrefab.loadTexture("Pic/Chara/" + id);
        iImage[tar].transform.localScale = new Vector2(size, size);
        // rotate is stored as the y component of the rotation quaternion, as RotateChara does with
        // 0 and 180.
        Quaternion q = iImage[tar].rectTransform.rotation;
        q.y = rotate;
        iImage[tar].rectTransform.rotation = q;
    }

    /// <summary>
    /// Sets the expression of the character whose slot name equals id. An id that matches no slot
    /// changes nothing.
    /// </summary>
    public void SetFace(string id, string Faceid)
    {
        int no = -1;
        // Searches all slots, shown or not, and takes the first whose name equals id. Hidden slots
        // keep the name of the last character loaded into them.
        for (int n = 0; n < iImage.Length; n++)
        {
            if (iImage[n].gameObject.name == id)
            {
                no = n;
                break;
            }
        }

        if (no < 0)
        {
            return;
        }

        // Face id 0 hides the overlay. Ids 1 to 7 load a texture named after the character id and
        // the face id; for example, character A with face 3 loads Pic/Chara/A_3. Any other face id
        // leaves the overlay as it was.
        switch (Faceid)
        {
            case "0":
                iFace[no].gameObject.SetActive(false);
                break;
            case "1":
            case "2":
            case "3":
            case "4":
            case "5":
            case "6":
            case "7":
                iFace[no].texture = ResourceTool.ImgPrefab.loadTexture("Pic/Chara/"+id +"_"+Faceid);
                iFace[no].gameObject.SetActive(true);
                break;
        }
    }

// ------------------ Function in Interpolate

    void CopyChara(int src, int tar)
    {
        // Moves the character in src into tar: name, texture, scale, rotation and position of both
        // image and overlay, plus whether the overlay is shown. Colour is not copied; AddChara
        // sets tar's colour right after each call.
        iImage[tar].gameObject.name = iImage[src].gameObject.name;
        iImage[tar].texture = iImage[src].texture;
        iImage[tar].transform.localScale = iImage[src].transform.localScale;
        iImage[tar].rectTransform.rotation = iImage[src].rectTransform.rotation;
        iImage[tar].rectTransform.anchoredPosition = iImage[src].rectTransform.anchoredPosition;

        iFace[tar].gameObject.name = iFace[src].gameObject.name;
        iFace[tar].texture = iFace[src].texture;
        iFace[tar].transform.localScale = iFace[src].transform.localScale;
        iFace[tar].rectTransform.rotation = iFace[src].rectTransform.rotation;
        iFace[tar].rectTransform.anchoredPosition = iFace[src].rectTransform.anchoredPosition;
        iFace[tar].gameObject.SetActive(iFace[src].gameObject.activeSelf);
        // Leaves src with its overlay hidden, so the expression shows only on tar until SetFace is
        // called for src's new character.
        iFace[src].gameObject.SetActive(false);
    }

    /// <summary>
    /// Gives the image and the overlay the same colour, alpha included, so dimming and hiding apply
    /// to the expression as well.
    /// </summary>
    void SetCharaColor(int id ,Color c)
    {
        iImage[id].color = c;
        iFace[id].color = c;
    }

    /// <summary>
    /// Shows slot num and stores rotate in the y component of its rotation quaternion. It works
    /// like LoadCharaPic but loads no texture and leaves scale and name alone.
    /// </summary>
    void ActiveImage(int num, int rotate)
    {
        iImage[num].gameObject.SetActive(true);
        Quaternion q = iImage[num].rectTransform.rotation;
        q.y = rotate;
        iImage[num].rectTransform.rotation = q;
    }

    /// <summary>
    /// Completion callback for the last tween of a step. It clears bAnim, so IsAnimWorking reports
    /// false.
    /// </summary>
    void SetAnimOK()
    {
        bAnim = false;
    }

    /// <summary>
    /// Works like CopyChara for a single RawImage, but it copies colour with alpha and leaves the
    /// active state and the source untouched. SetCharaPosition relies on the copied alpha: a slot
    /// filled from a visible one no longer counts as a gap.
    /// </summary>
    void CopyImg( RawImage target, RawImage source)
    {
        target.gameObject.name = source.gameObject.name;
        target.texture = source.texture;
        target.transform.localScale = source.transform.localScale;
        target.rectTransform.rotation = source.rectTransform.rotation;
        target.rectTransform.anchoredPosition = source.rectTransform.anchoredPosition;
        target.color = source.color;
    }

    // remove one of character
    public void DelChara(string move, string Target)
    {
        int no = -1;
        // Only the first iCount slots are searched, and the last match wins. Target is compared
        // with slot names, which are the ids given to AddChara.
        for (int n = 0; n < iCount; n++)
        {
            if (iImage[n].gameObject.name == Target)
            {
                no = n;
            }
        }

        // A name that is not on stage changes nothing.
        if (no < 0)
        {
            return;
        }

        // The count drops at once while the fade still runs. SetCharaPosition later uses this
        // reduced count to choose the layout.
        iCount--;
        bAnim = true;

        // The slot is neither hidden nor renamed. It ends at alpha 0 once the fade finishes, and
        // SetCharaPosition finds the gap by that zero alpha, so it has to run after IsAnimWorking
        // turns false.
        switch (no)
        {
            case 0:
                {
                    switch (move)
                    {
                        case "LEF":
                            // LEF slides the leaving character 100 further left from where it
                            // stands, and RIG slides it 100 to the right. MID leaves it in place.
                            // An unknown move only logs, and the fade still runs.
                            LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(iImage[0].rectTransform.anchoredPosition.x - Set.Dis, iImage[0].rectTransform.anchoredPosition.y), Set.tt);
                            break;
                        case "MID":
                            break;
                        case "RIG":
                            LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(iImage[0].rectTransform.anchoredPosition.x + Set.Dis, iImage[0].rectTransform.anchoredPosition.y), Set.tt);
                            break;
                        default:
                            GlobalSetting.core.Print("CharaTalkBalance DelChara Unknow move anim command:" + move);
                            break;
                    }
                    // The fade starts at alpha 1 whatever the slot's current alpha is, ends at 0
                    // and carries SetAnimOK.
                    LeanTween.value(this.gameObject, Alpha_T0, 1.0f, 0.0f, Set.tt).setOnComplete(SetAnimOK);
                }
                break;
            case 1:
                {
                    switch (move)
                    {
                        case "LEF":
                            LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(iImage[1].rectTransform.anchoredPosition.x - Set.Dis, iImage[1].rectTransform.anchoredPosition.y), Set.tt);
                            break;
                        case "MID":
                            break;
                        case "RIG":
                            LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(iImage[1].rectTransform.anchoredPosition.x + Set.Dis, iImage[1].rectTransform.anchoredPosition.y), Set.tt);
                            break;
                        default:
                            GlobalSetting.core.Print("CharaTalkBalance DelChara Unknow move anim command:" + move);
                            break;
                    }
                    LeanTween.value(this.gameObject, Alpha_T1, 1.0f, 0.0f, Set.tt).setOnComplete(SetAnimOK);
                }
                break;
            case 2:
                {
                    switch (move)
                    {
                        case "LEF":
                            LeanTween.value(this.gameObject, Move_T2, new Vector2(iImage[2].rectTransform.anchoredPosition.x, iImage[2].rectTransform.anchoredPosition.y), new Vector2(iImage[2].rectTransform.anchoredPosition.x - Set.Dis, iImage[2].rectTransform.anchoredPosition.y), Set.tt);
                            break;
                        case "MID":
                            break;
                        case "RIG":
                            LeanTween.value(this.gameObject, Move_T2, new Vector2(iImage[2].rectTransform.anchoredPosition.x, iImage[2].rectTransform.anchoredPosition.y), new Vector2(iImage[2].rectTransform.anchoredPosition.x + Set.Dis, iImage[2].rectTransform.anchoredPosition.y), Set.tt);
                            break;
                        default:
                            GlobalSetting.core.Print("CharaTalkBalance DelChara Unknow move anim command:" + move);
                            break;

                    }

                    LeanTween.value(this.gameObject, Alpha_T2, 1.0f, 0.0f, Set.tt).setOnComplete(SetAnimOK);
                }
                break;
        }
    }

    // remove all of character
    public void DelChara()
    {
        bAnim = true;

        // The slots are hidden immediately, so the fades below cannot be seen. They only drive the
        // alphas to 0 and end the step with SetAnimOK after Set.tt.
        for (int n = 0; n < iImage.Length; n++)
        {
            iImage[n].gameObject.SetActive(false);
            iFace[n].gameObject.SetActive(false);
        }

        for (int n = 0; n < iID.Length; n++)
        {
            iID[n] = -1;
        }

        // One fade runs per occupied slot, and the last one started carries SetAnimOK.
        switch (iCount)
        {
            case 3:
                LeanTween.value(this.gameObject, Alpha_T0, 1.0f, 0.0f, Set.tt);
                LeanTween.value(this.gameObject, Alpha_T1, 1.0f, 0.0f, Set.tt);
                LeanTween.value(this.gameObject, Alpha_T2, 1.0f, 0.0f, Set.tt).setOnComplete(SetAnimOK);
                break;
            case 2:
                LeanTween.value(this.gameObject, Alpha_T0, 1.0f, 0.0f, Set.tt);
                LeanTween.value(this.gameObject, Alpha_T1, 1.0f, 0.0f, Set.tt).setOnComplete(SetAnimOK);

                break;
            case 1:
                LeanTween.value(this.gameObject, Alpha_T0, 1.0f, 0.0f, Set.tt).setOnComplete(SetAnimOK);
                break;
            case 0:
                // Nothing on stage, so there is no fade to end the step.
                SetAnimOK();
                break;
        }
        // Slot names are kept, unlike in Reset, so a later SetFace or Talk with an old id can
        // still match a hidden slot.
        iCount = 0;
    }

    /// <summary>
    /// Rearranges the stage after DelChara has faded one character to alpha 0, using the already
    /// reduced count. With two left, they close up into slots 0 and 1. With one left, it moves to
    /// slot 0 at the centre. A count of 0 hides every slot without touching bAnim, and a count of 3
    /// does nothing.
    /// </summary>
    public void SetCharaPosition()
    {
        switch (iCount)
        {
            case 2:
                {
                    bAnim = true;
                    // n runs over 0 and 1 only. Each copy zeroes the alpha of the slot it copied
                    // from before the loop reaches that slot, so a gap in slot 0 cascades: [gap,
                    // B, C] becomes [B, C, gap].
                    for (int n = 0; n < iImage.Length - 1; n++)
                    {
                        // Pulls the next slot, with its expression, down into a transparent one
                        // and marks the source transparent, so the gap moves toward slot 2. For
                        // example, with [A, gap, C]: at n = 1, C is copied into slot 1 and slot 2
                        // becomes the gap.
                        if (iImage[n].color.a == 0.0f)
                        {
                            CopyImg(iImage[n], iImage[n + 1]);
                            CopyImg(iFace[n], iFace[n + 1]);
                            iFace[n].gameObject.SetActive(iFace[n + 1].gameObject.activeSelf);
                            Color c = iImage[n + 1].color;
                            c.a = 0.0f;
                            iImage[n + 1].color = c;
                        }
                    }
                    // Slot 2 is now the gap and is hidden. The two remaining characters slide to
                    // the two-character side positions, -200 and 200, with no change to scale or
                    // colour, and slot 1's move carries SetAnimOK.
                    iImage[2].gameObject.SetActive(false);
                    LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(Set.SBx, Set.SBy), Set.tt);
                    LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[1].rectTransform.anchoredPosition.x, iImage[1].rectTransform.anchoredPosition.y), new Vector2(Set.SCx, Set.SCy), Set.tt).setOnComplete(SetAnimOK);
                }
                break;
            case 1:
                {
                    // 1st 
                    bAnim = true;
                    // When slot 0 is the one that left, copies the first visible slot among 1
                    // and 2 into slot 0, with its expression. If slot 0 is the survivor, nothing
                    // is copied, so an unused slot never replaces it.
                    for (int n = 1; n < iImage.Length && iImage[0].color.a == 0.0f; n++)
                    {
                        if (iImage[n].color.a != 0.0f)
                        {
                            CopyImg(iImage[0], iImage[n]);
                            CopyImg(iFace[0], iFace[n]);
                            iFace[0].gameObject.SetActive(iFace[n].gameObject.activeSelf);
                            break;
                        }
                    }

                    // Slots 1 and 2 are hidden, and the remaining character in slot 0 slides to
                    // the centre at x = 0. Its scale and colour stay as they were.
                    iImage[2].gameObject.SetActive(false);
                    iImage[1].gameObject.SetActive(false);
                    LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[0].rectTransform.anchoredPosition.x, iImage[0].rectTransform.anchoredPosition.y), new Vector2(Set.MAx, Set.MAy), Set.tt).setOnComplete(SetAnimOK);
                }
                break;
            case 0:
                {
                    iImage[2].gameObject.SetActive(false);
                    iImage[1].gameObject.SetActive(false);
                    iImage[0].gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Makes the character with this id the speaker. Its slot goes to SizeM, its M position and Ca,
    /// and the other slots go to SizeS, their S positions and Cb. A slot changes only when its x
    /// scale differs from the target, and then scale, position and colour change together. Colour
    /// is set at once, while scale and position tween over Set.tt. bAnim is not touched.
    /// </summary>
    public void Talk(string Target)
    {
        // An empty id or -1 means there is no speaker, so nothing changes.
        if (Target == string.Empty || Target == "-1")
        {
            return;
        }

        int no = -1;
        // All slots are searched, and the last match wins. An id that matches nothing leaves no at
        // -1, which no case handles.
        for (int n = 0; n < iImage.Length; n++)
        {
            if (iImage[n].gameObject.name == Target)
            {
                no = n;

            }
        }


        // Only slot and count pairs that exist in a layout are handled. Slot 1 needs at least two
        // characters and slot 2 needs three; any other pair does nothing.
        switch (no)
        {
            case 0:
                {
                    // With one character, only scale and colour are restored, and the slot stays
                    // where it is.
                    switch (iCount)
                    {
                        case 1:
                            {
                                if (iImage[0].transform.localScale.x != Set.SizeM)
                                {
                                    Anim_Size(0, new Vector2(Set.SizeM, Set.SizeM));
                                    SetCharaColor(0, Set.Ca);
                                }
                            }
                            break;
                        case 2:
                            {
                                if (iImage[0].transform.localScale.x != Set.SizeM)
                                {
                                    Anim_Size(0, new Vector2(Set.SizeM, Set.SizeM));
                                    Anim_Move(0, new Vector2(Set.MBx, Set.MBy));
                                    SetCharaColor(0, Set.Ca);
                                }
                                if (iImage[1].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(1, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(1, new Vector2(Set.SCx, Set.SCy));
                                    SetCharaColor(1, Set.Cb);
                                }
                            }
                            break;
                        case 3:
                            {
                                if (iImage[0].transform.localScale.x != Set.SizeM)
                                {
                                    Anim_Size(0, new Vector2(Set.SizeM, Set.SizeM));
                                    Anim_Move(0, new Vector2(Set.MDx, Set.MDy));
                                    SetCharaColor(0, Set.Ca);
                                }
                                if (iImage[1].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(1, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(1, new Vector2(Set.SEx, Set.SEy));
                                    SetCharaColor(1, Set.Cb);
                                }
                                if (iImage[2].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(2, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(2, new Vector2(Set.SFx, Set.SFy));
                                    SetCharaColor(2, Set.Cb);
                                }
                            }
                            break;
                    }
                }
                break;
            case 1:
                {
                     switch (iCount)
                    {
                        case 2:
                            {
                                if (iImage[0].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(0, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(0, new Vector2(Set.SBx, Set.SBy));
                                    SetCharaColor(0, Set.Cb);
                                }
                                if (iImage[1].transform.localScale.x != Set.SizeM)
                                {
                                    Anim_Size(1, new Vector2(Set.SizeM, Set.SizeM));
                                    Anim_Move(1, new Vector2(Set.MCx, Set.MCy));
                                    SetCharaColor(1, Set.Ca);
                                }
                            }
                            break;
                        case 3:
                            {
                                if (iImage[0].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(0, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(0, new Vector2(Set.SDx, Set.SDy));
                                    SetCharaColor(0, Set.Cb);
                                }
                                if (iImage[1].transform.localScale.x != Set.SizeM)
                                {
                                    Anim_Size(1, new Vector2(Set.SizeM, Set.SizeM));
                                    // The middle speaker is sent to MA, which holds the same value
                                    // as ME, x = 0.
                                    Anim_Move(1, new Vector2(Set.MAx, Set.MAy));
                                    SetCharaColor(1, Set.Ca);
                                }
                                if (iImage[2].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(2, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(2, new Vector2(Set.SFx, Set.SFy));
                                    SetCharaColor(2, Set.Cb);
                                }
                            }
                            break;
                    }
                }
                break;
            case 2:
                {
                    switch (iCount)
                    {
                        // Example: with three on stage and slot 2 speaking, slot 0 goes to (-400,
                        // -130) and slot 1 to (15, -130), both at 0.9 and grey. Slot 2 goes to
                        // (360, -130) at 1.0 and white.
                        case 3:
                            {
                                if (iImage[0].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(0, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(0, new Vector2(Set.SDx, Set.SDy));
                                    SetCharaColor(0, Set.Cb);
                                }
                                if (iImage[1].transform.localScale.x != Set.SizeS)
                                {
                                    Anim_Size(1, new Vector2(Set.SizeS, Set.SizeS));
                                    Anim_Move(1, new Vector2(Set.SEx, Set.SEy));
                                    SetCharaColor(1, Set.Cb);
                                }
                                if (iImage[2].transform.localScale.x != Set.SizeM)
                                {
                                    Anim_Size(2, new Vector2(Set.SizeM, Set.SizeM));
                                    Anim_Move(2, new Vector2(Set.MFx, Set.MFy));
                                    SetCharaColor(2, Set.Ca);
                                }
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Tween callbacks, with one per slot because each LeanTween.value callback receives only the
    /// value. The alpha setters copy the image's whole colour, tint included, onto the overlay, so
    /// the two fade and dim together.
    /// </summary>
    void Alpha_T0(float aa) { var c = iImage[0].color; c.a = aa; iImage[0].color = c; iFace[0].color = c; }
    void Alpha_T1(float aa) { var c = iImage[1].color; c.a = aa; iImage[1].color = c; iFace[1].color = c; }
    void Alpha_T2(float aa) { var c = iImage[2].color; c.a = aa; iImage[2].color = c; iFace[2].color = c; }

    /// <summary>
    /// Write the tweened anchored position into one slot's image. The overlay is not moved by these
    /// callbacks.
    /// </summary>
    void Move_T0(Vector2 vec2) { iImage[0].rectTransform.anchoredPosition = vec2; }
    void Move_T1(Vector2 vec2) { iImage[1].rectTransform.anchoredPosition = vec2; }
    void Move_T2(Vector2 vec2) { iImage[2].rectTransform.anchoredPosition = vec2; }

    /// <summary>
    /// Write the tweened scale into one slot's image transform. Only the image's transform is set
    /// here.
    /// </summary>
    void Size_T0(Vector2 vec2) { iImage[0].transform.localScale = vec2; }
    void Size_T1(Vector2 vec2) { iImage[1].transform.localScale = vec2; }
    void Size_T2(Vector2 vec2) { iImage[2].transform.localScale = vec2; }

    /// <summary>
    /// Size tween for one slot, lasting Set.tt. It starts from the current scale. Indices other
    /// than 0 to 2 are ignored.
    /// </summary>
    void Anim_Size(int target, Vector2 to)
    {
        // Linear easing with no completion callback, so these tweens never change bAnim.
        switch (target)
        {
            case 0:
                LeanTween.value(this.gameObject, Size_T0, new Vector2(iImage[target].transform.localScale.x, iImage[target].transform.localScale.y), to, Set.tt).setEase(LeanTweenType.linear);
                break;
            case 1:
                LeanTween.value(this.gameObject, Size_T1, new Vector2(iImage[target].transform.localScale.x, iImage[target].transform.localScale.y), to, Set.tt).setEase(LeanTweenType.linear);
                break;
            case 2:
                LeanTween.value(this.gameObject, Size_T2, new Vector2(iImage[target].transform.localScale.x, iImage[target].transform.localScale.y), to, Set.tt).setEase(LeanTweenType.linear);
                break;
        }
    }

    /// <summary>
    /// Move tween for one slot, starting from its current anchored position and lasting Set.tt.
    /// Indices other than 0 to 2 are ignored.
    /// </summary>
    void Anim_Move(int target, Vector2 to)
    {
        // Talk pairs this with Anim_Size. Both use linear easing and Set.tt, so a slot's move and
        // its resize finish at the same time.
        switch (target)
        {
            case 0:
                LeanTween.value(this.gameObject, Move_T0, new Vector2(iImage[target].rectTransform.anchoredPosition.x, iImage[target].rectTransform.anchoredPosition.y), to, Set.tt).setEase(LeanTweenType.linear);
                break;
            case 1:
                LeanTween.value(this.gameObject, Move_T1, new Vector2(iImage[target].rectTransform.anchoredPosition.x, iImage[target].rectTransform.anchoredPosition.y), to, Set.tt).setEase(LeanTweenType.linear);
                break;
            case 2:
                LeanTween.value(this.gameObject, Move_T2, new Vector2(iImage[target].rectTransform.anchoredPosition.x, iImage[target].rectTransform.anchoredPosition.y), to, Set.tt).setEase(LeanTweenType.linear);
                break;
        }
    }

}
