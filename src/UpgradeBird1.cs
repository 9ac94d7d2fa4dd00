/// <summary>
/// Upgrade: the first birds.
/// </summary>
public class UpgradeBird1 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnBirds1();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowBird1Upgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
