/// <summary>
/// Upgrade: the aerostat.
/// </summary>
public class UpgradeAerostat : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnAerostat();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowAerostatUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
