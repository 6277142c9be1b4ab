/*
 * Runs a startup logo sequence and a later fade to black as coroutines that step UI alpha values.
 * Play caches this object's Image and the Image and label of its first two children. It fades them
 * in, holds, fades them out, then fades the black screen out. Fade brings the black screen back
 * in. Callers poll played and faded to learn when each sequence has ended.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LogoFade : MonoBehaviour {
    [SerializeField]
    float fadeTime;
    [SerializeField]
    float holdTime;
    [SerializeField]
    Image blackScreen;

    Image logoBackground;
    Image logo;
    TextMeshProUGUI logoText;

    bool logoPlayed = false;
    bool menuFaded = false;

    public bool played {
        get { return logoPlayed; }
    }
    public bool faded {
        get { return menuFaded; }
    }

    public void Play() {
        logoBackground = GetComponent<Image>();
        logo = transform.GetChild(0).GetComponent<Image>();
        logoText = transform.GetChild(1).GetComponent<TextMeshProUGUI>();

        StartCoroutine(playLogo());
    }
    IEnumerator playLogo() {
        // Alpha rises by deltaTime/fadeTime per frame, so fadeTime 0.5 at 60 fps adds about 0.033
        // per frame. The loop exits once i passes 1, so the last value applied can sit just under
        // 1. Scaled time drives both this and WaitForSeconds.
        for(float i = 0; i <= 1; i += Time.deltaTime / fadeTime) {
            applyAlpha(logoBackground, i);
            applyAlpha(logo, i);
            applyAlpha(logoText, i);
            yield return null;
        }
        yield return new WaitForSeconds(holdTime);
        for (float i = 1; i >= 0; i -= Time.deltaTime / fadeTime) {
            applyAlpha(logoBackground, i);
            applyAlpha(logo, i);
            applyAlpha(logoText, i);
            yield return null;
        }
        for (float i = 1; i >= 0; i -= Time.deltaTime / fadeTime) {
            applyAlpha(blackScreen, i);
            yield return null;
        }
        logoPlayed = true;
    }
    public void Fade() {
        StartCoroutine(fadeMenu());
    }
    IEnumerator fadeMenu() {
        for (float i = 0; i <= 1; i += Time.deltaTime / fadeTime) {
            applyAlpha(blackScreen, i);
            yield return null;
        }
        menuFaded = true;
    }

    void applyAlpha(Image image, float alpha) {
        var col = image.color;
        col.a = alpha;
        image.color = col;
    }
    void applyAlpha(TextMeshProUGUI text, float alpha) {
        var col = text.color;
        col.a = alpha;
        text.color = col;
    }
}
