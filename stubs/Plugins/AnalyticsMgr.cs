// Stand-in for the analytics SDK wrapper (AnalyticsMgr) that two battle stages call: events go to the log only.
using UnityEngine;

public class ForAnalyticsClear
{
	public bool RESULT;
	public float TIME;
}

public static class AnalyticsMgr
{
	public static void LogGameStart(object parameters)
	{
		Debug.LogFormat("[Analytics] game start {0}", parameters);
	}

	public static void LogArenaComplete(ForAnalyticsClear clear)
	{
		Debug.LogFormat("[Analytics] arena complete result={0} time={1}", clear.RESULT, clear.TIME);
	}
}
