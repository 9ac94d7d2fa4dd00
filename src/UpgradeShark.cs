/// <summary>
/// Upgrade: the shark.
/// </summary>
public class UpgradeShark : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnShark();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowSharkUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
