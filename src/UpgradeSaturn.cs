/// <summary>
/// Upgrade: Saturn.
/// </summary>
public class UpgradeSaturn : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnSaturn();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowSaturnUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
