/// <summary>
/// Base state for a challenge. SetNumber sets the number and the daily flag together. Completed and
/// failed are separate flags that change only through Complete, Fail and Unfail, so both can be
/// true at once. Subclasses fill descriptionText and override the hooks; the defaults report
/// ChallengeResult.none and allow resurrection.
/// </summary>
public abstract class ChallengeBase
{
	int number;
	/// <summary>
	/// Stays null unless a subclass constructor assigns it, and GetDescription returns it
	/// unchanged.
	/// </summary>
	protected string descriptionText;
	bool completed = false;
	bool failed = false;
	bool daily;

	protected ChallengeBase ()
	{
	}

	public bool IsDaily()
	{
		return daily;
	}

	public int GetNumber()
	{
		return number;
	}

	public void SetNumber(int number, bool dayly)
	{
		this.number = number;
		this.daily = dayly;
	}

	public virtual ChallengeResult ReportAction(ChallengeAction action, int data)
	{
		return ChallengeResult.none;
	}

	public string GetDescription()
	{
		return descriptionText;
	}

	public virtual string GetProgressString()
	{
		return "no progress string";
	}

	public virtual void OnRun(PlayState play_state)
	{
	}

	public void Complete()
	{
		completed = true;
	}

	public bool IsCompleted()
	{
		return completed;
	}

	public void Fail()
	{
		failed = true;
	}

	public bool IsFailed()
	{
		return failed;
	}

	public void Unfail()
	{
		failed = false;
	}

	public virtual bool CanResurrect()
	{
		return true;
	}

	public virtual void Resurrect()
	{
	}
}
