/// <summary>
/// Upgrade: the fourth lighthouse picture.
/// </summary>
public class UpgradeLighthouse4 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnLighthouse4();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowLighthouseUpgrade4();
	}

	public void OnChangeNightMode(bool night)
	{
		PlayState.GetInstance().SpawnLighthouse4();
	}
}
