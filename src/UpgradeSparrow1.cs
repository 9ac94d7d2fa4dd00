/// <summary>
/// Upgrade: the first flock of sparrows.
/// </summary>
public class UpgradeSparrow1 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnSparrows1();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowSparrowsUpgrade1();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
