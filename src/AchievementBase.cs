/*
 * Abstract achievement that holds a name and a completion flag; subclasses call Complete from
 * ReportAchievementAction when their condition is met.
 */
using UnityEngine;

public abstract class AchievementBase
{
	protected string name;
	/// <summary>
	/// Once set by Complete, nothing in this class clears it.
	/// </summary>
	private bool completed= false;

	public string GetName()
	{
		return name;
	}

	public void Complete(){
		completed = true;
	}

	public bool IsCompleted()
	{
		return completed;
	}
	public virtual void ReportAchievementAction(AchievementActions action_name, int data = 0)
	{
	}
}
