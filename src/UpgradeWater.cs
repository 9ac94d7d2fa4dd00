/// <summary>
/// Upgrade: the water under the tower.
/// </summary>
public class UpgradeWater : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().CreateWater();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().CreateWater();
		PlayState.GetInstance().ShowWaterUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
