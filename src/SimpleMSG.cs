/*
 * Shows a message in this object's Text, fades it in over 0.5 s, holds it for 0.8 s, fades it out
 * over 0.5 s, and then destroys the object. The three LeanTween stages run one after another
 * through completion callbacks, and each stage sets the alpha through UpdateFadeIn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Simple的訊息方集，需搭配UI.Text
/// </summary>
public class SimpleMSG : MonoBehaviour
{
    Text tText;

    private void Awake()
    {
        // Cached in Awake so that SetText works when it is called right after instantiation,
        // before Start.
        tText = gameObject.GetComponent<Text>();
    }

    private void Start()
    {
        
    }

    public void SetText(String str, int fontsize)
    {
        tText.text = str;
        tText.fontSize = fontsize;
        FadeIn();
    }

    public void FadeIn()
    {
        LeanTween.value(this.gameObject, UpdateFadeIn, 0f, 1f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(() =>
        {
            Wait();
        });
    }
    public void Wait()
    {
        // Tweening from 1 to 1 keeps full alpha, so this stage only works as a 0.8 s timer.
        LeanTween.value(this.gameObject, UpdateFadeIn, 1f, 1f, 0.8f).setEase(LeanTweenType.linear).setOnComplete(() =>
        {
            FadeOut();
        });
    }
    public void FadeOut()
    {
        LeanTween.value(this.gameObject, UpdateFadeIn, 1f, 0f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }
    public void UpdateFadeIn(float val)
    {
        // Only alpha changes; the Text's RGB colour is kept.
        Color c = tText.color;
        c.a = val;
        tText.color = c;
    }
}
