/*
 * Lazily created singleton that links the game to Unity's Social API. Init authenticates the local
 * user, except on Android. ReportScore posts to the leaderboard only on iPhone.
 * ReportAchievementAction picks the achievement list for the current platform and passes the
 * action to every achievement that is not yet completed, then reports each completed one by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class AchievementsManager
{
	List<AchievementBase> allAchievementsIOS = new List<AchievementBase> ();

	List<AchievementBase> allAchievementsAndroid = new List<AchievementBase> ();

    static AchievementsManager g_instance = null;

	/// <summary>
	/// The instance is created on the first call, and every later call returns that same object.
	/// </summary>
	public static AchievementsManager GetInstance() {
        if (null == g_instance) {
            g_instance = new AchievementsManager();
        }

        return g_instance;
    }

	public void Init()
	{
		// Android returns before authentication, so the Social API is not used there.
		if (Application.platform == RuntimePlatform.Android) return;
        try {
            Social.localUser.Authenticate((bool success) => OnAuthenticate(success));
        } catch (Exception e) {
            Debug.Log("exception during initilialization: " + e.Message);
		}
	}

	private void OnAuthenticate(bool success)
	{
		if (success)
		{
		}
	}

    void ReportAchievement(string name) {
    }

    public void ReportScore(int score) {
		try
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				Social.ReportScore(score, "com.garmezastudio.perfecttower.bestscore", null);
			else if(Application.platform == RuntimePlatform.Android)
			{}
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
    }

	public void ShowLeaderboardsUI()
	{
		try
		{
			if(Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.Android)
				Social.ShowLeaderboardUI();
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
	}

	public void ShowAchievementsUI()
	{
	}

	public void ReportAchievementAction(AchievementActions action, int data){
		// On platforms other than iPhone and Android, arr stays this new empty list, so the loop
		// does nothing.
		List<AchievementBase> arr = new List<AchievementBase>();
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			arr = allAchievementsIOS;
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			arr = allAchievementsAndroid;
		}

		//check all
		for(int i = 0 ; i < arr.Count; i ++)
		{
			AchievementBase achievement = arr[i];
			if(!achievement.IsCompleted())
			{
				achievement.ReportAchievementAction(action, data);
			}
			// This is checked again after forwarding, so an achievement completed by this action
			// is reported at once, and earlier completed ones are reported again on every call.
			if(achievement.IsCompleted())
				ReportAchievement(achievement.GetName());
		}
	}

}
