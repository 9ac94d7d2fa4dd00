using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Анимация для текста.
/// </summary>
public class ForcedTextAnimator : EmptyUpdatable {
	/// <summary>
	/// Значение, начиная с которого идёт анимация.
	/// </summary>
	int from;

	/// <summary>
	/// Значение, до которого идёт анимация.
	/// </summary>
	int to;

	/// <summary>
	/// Лейбл.
	/// </summary>
	Text label;

	/// <summary>
	/// Время анимации.
	/// </summary>
	float time;

	/// <summary>
	/// Время анимации (рассчёт в принудительном обновлении).
	/// </summary>
	float forceLiveTime;

	/// <summary>
	/// Инициализирует экземпляр объекта.
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="label">Label.</param>
	/// <param name="time">Time.</param>
	public ForcedTextAnimator(int from, int to, Text label, float time) {
		this.from = from;
		this.to = to;
		this.label = label;
		this.time = time;
	}

	/// <summary>
	/// Принудительное обновление (игнорируется при паузе).
	/// </summary>
	/// <param name="dt">Delta time.</param>
	public override void ForceUpdate(float dt) {
		// This is driven by ForceUpdate rather than UpdateLogic, so the count keeps running while
		// the game logic is paused.
		base.ForceUpdate(dt);

		this.forceLiveTime += dt;

		// A time of 0 or less skips straight to the final value and kills the animator on the
		// first tick.
		if (this.forceLiveTime < this.time) {
			// Floor keeps the shown number from reaching 'to' early; e.g. 0→100 over 2 s shows 25
			// at 0.5 s.
			label.text = (this.from + Mathf.FloorToInt((this.to - this.from) * this.forceLiveTime / this.time)).ToString();
		} else {
			label.text = this.to.ToString();
			KillObject();
		}
	}
}
