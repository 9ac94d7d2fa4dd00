using UnityEngine;

/// <summary>
/// On every shape: when the shape falls into the water, it splashes and the run is lost, once.
/// </summary>
public class WaterPhysicsController : MonoBehaviour
{
	private bool splashed = false;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (splashed || other.GetComponentInParent<WaterController>() == null)
			return;
		splashed = true;
		PlayState.GetInstance().CreateWaterSplash(GetComponentInParent<Rigidbody2D>().gameObject);
	}
}
