/*
 * Lazily created singleton that forwards named events, with or without an integer value, to
 * GameAnalytics design events.
 */
using UnityEngine;

public class StatisticsManager
{
    private static StatisticsManager g_instance;

	public StatisticsManager()
	{

	}

    /// <summary>
    /// Creates the instance on the first call and returns the same one afterwards.
    /// </summary>
    public static StatisticsManager GetInstance()
    {
        if (g_instance == null)
        {
            g_instance = new StatisticsManager();
        }
        return g_instance;
    }

	public void Report(string event_name, int value)
	{
		GameAnalyticsSDK.Events.GA_Design.NewEvent(event_name, value);
	}

    public void Report(string event_name)
    {
        GameAnalyticsSDK.Events.GA_Design.NewEvent(event_name);
    }
}
