/// <summary>
/// Upgrade: the clouds.
/// </summary>
public class UpgradeClouds : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().CreateClouds();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowCloudsUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
