/// <summary>
/// Upgrade: the second birds.
/// </summary>
public class UpgradeBird2 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnBirds2();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowBird2Upgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
