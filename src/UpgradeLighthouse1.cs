/// <summary>
/// Upgrade: the first lighthouse.
/// </summary>
public class UpgradeLighthouse1 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnLighthouse1();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowLighthouseUpgrade1();
	}

	/// <summary>
	/// Re-skinning for day or night is left to PlayState's update of the first lighthouse, called
	/// on every mode change.
	/// </summary>
	public void OnChangeNightMode(bool night)
	{
		PlayState.GetInstance().UpdateLightHouse1();
	}
}
