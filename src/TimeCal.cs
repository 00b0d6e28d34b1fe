using System;
using UnityEngine;

public class TimeCal : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public static void StartTimer()
	{
		DateTime now = DateTime.Now;
		// Saved as current-culture text to whole seconds. Parse reads it back using the culture
		// active at read time.
		PlayerPrefs.SetString("DailyBonusTime", now.ToString());
	}

	public static double GetTimer()
	{
		// With no saved time the default is now, so elapsed is about zero.
		string s = PlayerPrefs.GetString("DailyBonusTime", DateTime.Now.ToString());
		DateTime d = DateTime.Parse(s);
		TimeSpan timeSpan = DateTime.Now.Subtract(d);
		return timeSpan.TotalHours;
	}

	public static double GetMin()
	{
		string s = PlayerPrefs.GetString("DailyBonusTime", DateTime.Now.ToString());
		DateTime d = DateTime.Parse(s);
		TimeSpan timeSpan = DateTime.Now.Subtract(d);
		return timeSpan.TotalMinutes;
	}

	public static double GetSec()
	{
		string s = PlayerPrefs.GetString("DailyBonusTime", DateTime.Now.ToString());
		DateTime d = DateTime.Parse(s);
		TimeSpan timeSpan = DateTime.Now.Subtract(d);
		return timeSpan.TotalSeconds;
	}
}
