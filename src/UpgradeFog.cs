/// <summary>
/// Upgrade: the fog.
/// </summary>
public class UpgradeFog : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnFog();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowFogUpgrade();
	}

	public void OnChangeNightMode(bool night)
	{
		// Its objects re-skin themselves through their night mode painters.
	}
}
