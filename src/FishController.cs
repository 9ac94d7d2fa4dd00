using UnityEngine;

/// <summary>
/// Контроллер рыбы.
/// </summary>
public class FishController : MonoBehaviour {
	/// <summary>
	/// Исходная позиция.
	/// </summary>
	Vector3 from;

	/// <summary>
	/// Целевая позиция.
	/// </summary>
	Vector3 to;

	/// <summary>
	/// Время двжиения.
	/// </summary>
	float moveTime;

	/// <summary>
	/// Время жизни.
	/// </summary>
	float liveTime;

	/// <summary>
	/// Приостановлено ли движение.
	/// </summary>
	bool paused;

	/// <summary>
	/// Инициализация.
	/// </summary>
	void Start () {
		this.from = new Vector3(200, -710);
		this.to = RandomPos();
		transform.localPosition = this.from;
		float distance = Vector3.Distance(from, to);
		// Time is proportional to distance, so speed is constant at about 167 units per second; a
		// 300-unit trip lasts 1.8 s.
		this.moveTime = distance * 0.006f;
		InitOrientation();
	}

	/// <summary>
	/// Инициализация ориентации.
	/// </summary>
	void InitOrientation() {
		// The fish faces along its path. A leftward path is rotated past 90°, so the y flip keeps
		// the sprite upright.
		transform.localRotation = Quaternion.Euler(0f, 0f, DNUtils.RadToGrad(Mathf.Atan2(to.y - from.y, to.x - from.x)));
		if (from.x > to.x) {
			transform.localScale = new Vector3(1, -1);
		} else {
			transform.localScale = new Vector3(1, 1);
		}
	}

	/// <summary>
	/// Возобновить анимацию движения.
	/// </summary>
	public void ResumeMovingAnimation() {
		this.paused = false;
	}

	/// <summary>
	/// Остановить анимацию движения.
	/// </summary>
	public void StopMovingAnimation() {
		this.paused = true;
	}

	/// <summary>
	/// Обновление логики объекта.
	/// </summary>
	void Update () {
		if (this.paused) {
			return;
		}

		this.liveTime += Time.deltaTime;
		// A fish that lands on its own start point gets moveTime 0 and divides by zero here, but
		// Start never runs that case.
		transform.localPosition = from + ((to - from) * this.liveTime / this.moveTime);

		// The frame that overshoots sets position past 'to' by less than one frame's travel; the
		// next goal starts from 'to' itself.
		if (this.liveTime >= this.moveTime) {
			InitNewMovingGoal();
		}
	}

	/// <summary>
	/// Вычисляет случайную позицию.
	/// </summary>
	/// <returns>The pos.</returns>
	Vector3 RandomPos() {
		// The y range runs from near the bottom of the screen up to -650, below the spawn point at
		// -710 only when the screen is short.
		return new Vector3(Random.Range(-500f, 500f), Random.Range(-Constants.SCREEN_HEIGHT / 2f + 30, -650), Constants.FISH_Z);
	}

	/// <summary>
	/// Инициализация новой цели перемещения.
	/// </summary>
	void InitNewMovingGoal() {
		this.liveTime = 0;
		this.from = this.to;
		float dist = 0;

		// Keeps redrawing until a hop is between 100 and 500 units long, so every move is visible
		// but short.
		while (dist < 100 || dist > 500) {
			this.to = RandomPos();
			dist = Vector3.Distance(from, to);
		}

		this.moveTime = dist * 0.006f;
		InitOrientation();
	}
}
