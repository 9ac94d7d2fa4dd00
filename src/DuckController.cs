using UnityEngine;

/// <summary>
/// Контроллер плавающей утки.
/// </summary>
public class DuckController : MonoBehaviour {
	/// <summary>
	/// Время жизни.
	/// </summary>
	float liveTime;

	/// <summary>
	/// The startY.
	/// </summary>
	float startY = Constants.BOAT_Y;

	/// <summary>
	/// Обновление логики объекта.
	/// </summary>
	void Update() {
		this.liveTime += Time.deltaTime;
		// Two sines with periods of about 2.1 s and 1.1 s add up to an irregular bob of at most 6
		// units around startY.
		transform.localPosition = new Vector3( transform.localPosition.x, this.startY +
			Mathf.Sin(-this.liveTime * 3) * 4f + Mathf.Sin(this.liveTime * 5.5f) * 2, transform.localPosition.z);
	}
}
