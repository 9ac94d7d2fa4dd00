/// <summary>
/// Upgrade: the pedestal picture with the given id (at least 1).
/// </summary>
public class UpgradePedestal : IUpgrade
{
	int id;

	public UpgradePedestal(int id)
	{
		this.id = id;
	}

	public void Apply()
	{
		PlayState.GetInstance().SetPedestalID(id);
	}

	public void ShowApplyAnimation()
	{
		PlayState.GetInstance().ShowChangePedestalAnimation(id);
	}

	public void OnChangeNightMode(bool night)
	{
	}
}
