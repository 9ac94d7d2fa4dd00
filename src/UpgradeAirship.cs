/// <summary>
/// Upgrade: the airship.
/// </summary>
public class UpgradeAirship : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnAirship();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowAirshipUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
