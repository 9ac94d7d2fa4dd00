/// <summary>
/// Upgrade: the second lighthouse picture, over the first lighthouse.
/// </summary>
public class UpgradeLighthouse2 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnLighthouse2();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowLighthouseUpgrade2();
	}

	public void OnChangeNightMode(bool night)
	{
		PlayState.GetInstance().SpawnLighthouse2();
	}
}
