/*
 * Sets the SpriteRenderer's sprite to nightSprite or daySprite according to GameData's night-mode
 * flag, on Awake and whenever Run is called again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NightModeSpriteChanger : MonoBehaviour {

    public Sprite nightSprite;
    public Sprite daySprite;

    private void Awake() {
        Run ();
    }

    public void Run() {

        bool is_night = GameData.GetInstance ().IsNightMode ();

        SpriteRenderer sr = GetComponent<SpriteRenderer> ();
        if (sr) {
            if (is_night) {
                sr.sprite = nightSprite;
            } else {
                sr.sprite = daySprite;
            }
        }
    }
}
