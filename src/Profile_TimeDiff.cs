/*
 * Measures elapsed real time and logs it in debug builds. StartGlobal and EndGlobal time one named
 * section, and each InnerTimeDiff times a section of its own.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Profile_TimeDiff
{
	static Stack<InnerTimeDiff> m_Stack = new Stack<InnerTimeDiff>();

	static float m_GlobalDiff = 0;
	static string m_GlobalDiffName;

	public static void StartGlobal(string str)
	{
		m_GlobalDiffName = str;
		m_GlobalDiff = Time.realtimeSinceStartup;
	}

	public static void EndGlobal()
	{
		// Zero means no section is running, so EndGlobal without a prior StartGlobal logs nothing.
		if (m_GlobalDiff == 0) return;
		float diff = Time.realtimeSinceStartup - m_GlobalDiff;
		m_GlobalDiff = 0;
		if (Debug.isDebugBuild)
			Debug.Log("Global TimeDiff In " + m_GlobalDiffName + " : " + diff);
		m_GlobalDiffName = String.Empty;
	}

	public static void Start(string arg)
	{
	}
	public static void End()
	{
	}
}

public class InnerTimeDiff
{
	string Arg;
	float StartTime;
	public void Start(string arg)
	{
		Arg = arg;
		StartTime = Time.realtimeSinceStartup;
	}
	public void End()
	{
		double diff = Time.realtimeSinceStartup - StartTime;
		// Only spans longer than 1 ms are logged.
		if (diff > 0.001 && Debug.isDebugBuild)
			Debug.Log("TimeDiff In " + Arg + " : " + diff);
	}
}
