/// <summary>
/// Upgrade: the third lighthouse picture.
/// </summary>
public class UpgradeLighthouse3 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnLighthouse3();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowLighthouseUpgrade3();
	}

	public void OnChangeNightMode(bool night)
	{
		PlayState.GetInstance().SpawnLighthouse3();
	}
}
