/// <summary>
/// An upgrade bought with coins. Apply places it in a new play state, ShowApplyAnimation shows it
/// being bought, and OnChangeNightMode re-skins it for the day or night mode.
/// </summary>
public interface IUpgrade
{
	void Apply();
	void ShowApplyAnimation();
	void OnChangeNightMode(bool night);
}
