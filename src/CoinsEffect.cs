/*
 * A "+N" pop-up with a coin icon. On Start, the label and icon fade in over 0.2 s while the object
 * scales from zero to 1.7 with overshoot. After 0.5 s both fade out over 0.5 s, and the object
 * destroys itself when the fade ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CoinsEffect : MonoBehaviour {
    public Text label;
    public SpriteRenderer coinIcon;

    public void SetText(int text) {
        label.text = "+" + text;
    }

    void Start() {
        label.color = new Color(label.color.r, label.color.g, label.color.b, 0);
        label.DOFade(1.0f, 0.2f);
        coinIcon.color = new Color(1, 1, 1, 0);
        coinIcon.DOFade(1.0f, 0.2f);
        transform.localScale = Vector3.zero;
        transform.DOScale(1.7f, 0.3f).SetEase(Ease.OutBack);
        label.DOFade(0, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
        coinIcon.DOFade(0, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(delegate () {
            Destroy(gameObject);
        });
    }
}
