using UnityEngine;

/// <summary>
/// The water under the tower (Resources/prefabs/water). Shapes that fall into it meet its trigger
/// collider (see WaterPhysicsController).
/// </summary>
public class WaterController : MonoBehaviour
{
	/// <summary>
	/// The game camera zooms out by scale when the run is lost; the water is stretched as wide, so
	/// it still covers the whole view.
	/// </summary>
	public void SetCameraScale(float scale)
	{
		transform.localScale = new Vector3(transform.localScale.x * scale, transform.localScale.y, transform.localScale.z);
	}
}
