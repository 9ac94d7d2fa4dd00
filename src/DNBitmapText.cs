/*
 * Draws a short string as a row of sprites, one SpriteRenderer per character slot, using a
 * character-to-sprite table filled from two parallel inspector arrays. Awake builds the table and
 * a child proxy object holding maxDigits letter renderers, then applies the stored text and color.
 * SetText assigns sprites, optionally centers the glyphs, and scales the proxy so the row fits
 * maxWidth. SetColor and DOFade act on every letter renderer.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DNBitmapText : MonoBehaviour {
    public enum HorAlign { center, left }
    public HorAlign align = HorAlign.center;

    public int maxDigits = 5;

    public char[] charactersCodes;
    public Sprite[] charactersSprites;

    public string text;

    public float xDistance;

    /// <summary>
    /// Keys come from charactersCodes and values from the same index in charactersSprites, so the
    /// sprite array must be at least as long as the code array.
    /// </summary>
    Dictionary<char, Sprite> charToSprite;

    SpriteRenderer[] letterObjects;

    /// <summary>
    /// Parent of every letter renderer. Scaling it in SetText shrinks the whole row at once.
    /// </summary>
    GameObject proxy;

    public Color color;

    public float maxWidth;

    /// <summary>
    /// Lets SetText be called before Awake. In that case it only stores the text, and Awake applies
    /// it later.
    /// </summary>
    bool initialized = false;

    public void SetColor(Color color) {
        this.color = color;
        foreach (var l in letterObjects) {
            l.color = color;
        }
    }

    void Awake() {
        charToSprite = new Dictionary<char, Sprite>();
        for (int i = 0; i < charactersCodes.Length; i++) {
            // A repeated character code makes Add throw.
            charToSprite.Add(charactersCodes[i], charactersSprites[i]);
        }

        proxy = new GameObject();
        proxy.transform.SetParent(transform);
        proxy.transform.localPosition = Vector3.zero;
        proxy.transform.localScale = Vector3.one;
        letterObjects = new SpriteRenderer[maxDigits];
        for (int i = 0; i < maxDigits; ++i) {
            GameObject letterObj = new GameObject();
            letterObjects[i] = letterObj.AddComponent<SpriteRenderer>();
            letterObj.transform.SetParent(proxy.transform);
            // These positions suit left alignment. SetText moves them only for center alignment.
            letterObj.transform.localPosition = new Vector3(xDistance * i, 0);
            letterObj.transform.localScale = Vector3.one;
            letterObj.layer = gameObject.layer;
        }
        initialized = true;
        SetText(text);
        SetColor(color);
    }

    public void SetText(string text) {
        this.text = text;
        if (!initialized) {
            return;
        }
        char[] chars = text.ToCharArray();
        for (int i = 0; i < maxDigits; ++i) {
            letterObjects[i].sprite = null;
        }
        // Characters beyond maxDigits are dropped. Each shown character must be in the table, or
        // the lookup throws.
        for (int i = 0; i < chars.Length && i < maxDigits; ++i) {
            letterObjects[i].sprite = charToSprite[chars[i]];
        }

        float width = xDistance * chars.Length;

        switch (align) {
            case HorAlign.center: {
                    // Example: xDistance 10 and three characters give width 30, so startPos is -10
                    // and the glyphs sit at -10, 0 and 10.
                    float startPos = -width / 2 + xDistance * 0.5f;
                    for (int i = 0; i < chars.Length && i < maxDigits; ++i) {
                        letterObjects[i].transform.localPosition = new Vector3(startPos + i * xDistance, 0);
                    }
                    break;
                }
            default: {
                    break;
                }
        }
        if (width > maxWidth) {
            // Example: maxWidth 20 and width 40 scale the proxy to 0.5.
            proxy.transform.localScale = Vector3.one * maxWidth / width;
        } else {
            proxy.transform.localScale = Vector3.one;
        }
    }

    public void DOFade(float alpha, float time, float delay = 0) {
        foreach (var l in letterObjects) {
            l.DOFade(alpha, time).SetEase(Ease.Linear).SetDelay(delay);
        }
    }
}
