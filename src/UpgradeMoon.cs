/// <summary>
/// Upgrade: the moon.
/// </summary>
public class UpgradeMoon : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnMoon();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowMoonUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
