/*
 * Colours whichever SpriteRenderer, UI Text or TextMesh is on this object with nightColor or
 * dayColor, according to GameData's night-mode flag. Run is called on Awake and is public, so
 * callers can apply the colour again later.
 */
using UnityEngine;
using UnityEngine.UI;

public class NightModePainter : MonoBehaviour {

    public Color nightColor = Color.white;
    public Color dayColor = Constants.DAY_GRAY_COLOR;

    private void Awake() {
        Run ();
    }

    public void Run() {

        bool is_night = GameData.GetInstance ().IsNightMode ();

        SpriteRenderer sr = GetComponent<SpriteRenderer> ();
        // Absent components are skipped, and each component that is present gets the same colour.
        if (sr) {
            if (is_night) {
                sr.color = nightColor;
            } else {
                sr.color = dayColor;
            }
        }

        Text t = GetComponent<Text> ();
        if (t) {
            if (is_night) {
                t.color = nightColor;
            } else {
                t.color = dayColor;
            }
        }

        TextMesh mesh = GetComponent<TextMesh> ();
        if (mesh) {
            if (is_night) {
                mesh.color = nightColor;
            } else {
                mesh.color = dayColor;
            }
        }
    }
}
