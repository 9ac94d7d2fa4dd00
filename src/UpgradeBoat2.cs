/// <summary>
/// Upgrade: the second boat picture, over the first boat.
/// </summary>
public class UpgradeBoat2 : IUpgrade
{
	public void Apply()
	{
		PlayState.GetInstance().SpawnBoat2();
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowBoatUpgrade2();
	}

	public void OnChangeNightMode(bool night)
	{
		PlayState.GetInstance().SpawnBoat2();
	}
}
