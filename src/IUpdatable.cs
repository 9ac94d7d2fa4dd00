/// <summary>
/// An object in a state's update list. The state ticks it and calls OnDead once IsDead becomes true.
/// </summary>
public interface IUpdatable
{
	void Init();
	void UpdateLogic(float dt);
	void ForceUpdate(float dt);
	void LateUpdateLogic(float dt);
	bool IsDead();
	void OnDead();
}
