/// <summary>
/// Upgrade: the second flock of sparrows.
/// </summary>
public class UpgradeSparrow2 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnSparrows2();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowSparrowsUpgrade2();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
