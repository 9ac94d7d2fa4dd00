/*
 * Shows a label and a multiplier counter that follow the game camera's vertical position. Start
 * fades both in over 0.3 seconds and out over 0.4 seconds after a 1 second delay, and Update keeps
 * them in place each frame. SetColor tints both from a shape colour, and SetPower sets the
 * counter's text and pulse.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PerfectEffect : MonoBehaviour {

	public Text label;
	public Text counterLabel;

	private Camera gameCamera;

	void Start () {

		gameCamera = PlayState.GetInstance ().GetGameCamera ();
		// Alpha starts at zero so the fade-in begins from invisible.
		label.color = new Color (label.color.r, label.color.g, label.color.b, 0);
		label.DOFade (1.0f, 0.3f).SetEase (Ease.Linear);
		label.DOFade (0, 0.4f).SetDelay (1.0f).SetEase (Ease.Linear);
		counterLabel.color = new Color (counterLabel.color.r, counterLabel.color.g, counterLabel.color.b, 0);
		counterLabel.DOFade (1.0f, 0.3f).SetEase (Ease.Linear);
		counterLabel.DOFade (0, 0.4f).SetDelay (1.0f).SetEase (Ease.Linear);

		// Placing the labels now stops them showing at the wrong spot on the first frame.
		Update ();
	}

	void Update () {
		// Negating the camera's y cancels its movement, with the label 45 units above and the
		// counter 45 below that point.
		label.transform.localPosition = new Vector3 (0, -gameCamera.transform.localPosition.y + 45f);
		counterLabel.transform.localPosition = new Vector3 (0, -gameCamera.transform.localPosition.y - 45f);
	}

	public void SetPower(int power) {

		// A power of 1 or less clears the counter; for power 3 it shows "x3", grows to 1.7 at 0.4
		// seconds and returns to 1 at 0.65.
		if (power > 1) {
			counterLabel.text = "x" + power;
			counterLabel.transform.DOScale (1.7f, 0.25f).SetDelay (0.4f);
			counterLabel.transform.DOScale (1f, 0.25f).SetDelay (0.65f);
			if(GameData.GetInstance().IsNightMode()) {
				// Each target is read from the colour when the tween is created, so the second
				// returns to the colour the label had before the pulse.
				counterLabel.DOColor(counterLabel.color + new Color(0.15f,0.15f,0.15f,0), 0.25f).SetDelay(0.4f).SetEase(Ease.Linear);
				counterLabel.DOColor(counterLabel.color, 0.25f).SetDelay(0.6f).SetEase(Ease.Linear);
			} else {
				counterLabel.DOColor(counterLabel.color - new Color(0.05f,0.05f,0.05f,0), 0.25f).SetDelay(0.4f).SetEase(Ease.Linear);
				counterLabel.DOColor(counterLabel.color, 0.25f).SetDelay(0.65f).SetEase(Ease.Linear);
			}
		} else {
			counterLabel.text = string.Empty;
		}

	}

	public void SetColor(Color shape_color) {

		// Night mode lightens each colour channel by 0.23, day mode darkens each by 0.13, and
		// alpha is kept.
		if (GameData.GetInstance ().IsNightMode ()) {
			label.color = shape_color + new Color(0.23f,0.23f,0.23f,0);
			counterLabel.color = shape_color + new Color(0.23f,0.23f,0.23f,0);
		} else {
			label.color = shape_color - new Color(0.13f,0.13f,0.13f,0);
			counterLabel.color = shape_color - new Color(0.13f,0.13f,0.13f,0);
		}

	}
}
