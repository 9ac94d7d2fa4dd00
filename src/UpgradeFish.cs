/// <summary>
/// Upgrade: the fish.
/// </summary>
public class UpgradeFish : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnFish();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowFishUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
