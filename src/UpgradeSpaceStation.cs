/// <summary>
/// Upgrade: the space station.
/// </summary>
public class UpgradeSpaceStation : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnSpaceStation();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowSpaceStationUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
