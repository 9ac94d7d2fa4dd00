using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a label from one number to another; the twin of ForcedTextAnimator, driven by UpdateLogic,
/// so the count stops while the game logic is paused.
/// </summary>
public class TextAnimator : EmptyUpdatable {
	int from;
	int to;
	Text label;
	float time;

	public TextAnimator(int from, int to, Text label, float time) {
		this.from = from;
		this.to = to;
		this.label = label;
		this.time = time;
	}

	public override void UpdateLogic(float dt) {
		base.UpdateLogic(dt);

		// A time of 0 or less skips straight to the final value on the first tick.
		if (this.liveTime < this.time) {
			label.text = (this.from + Mathf.FloorToInt((this.to - this.from) * this.liveTime / this.time)).ToString();
		} else {
			label.text = this.to.ToString();
			KillObject();
		}
	}
}
