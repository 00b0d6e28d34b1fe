/*
 * Stores the time of the last free-cash claim in PlayerPrefs and reports how long ago it was, in
 * hours, minutes or seconds. Each getter parses the same stored string with the invariant culture;
 * with nothing stored it falls back to the current time, so the elapsed span is about zero.
 */
using System;
using System.Globalization;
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
		// Saved as invariant-culture text to whole seconds, so a change of locale still reads it back.
		PlayerPrefs.SetString("DailyBonusTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
	}

	public static double GetTimer()
	{
		string s = PlayerPrefs.GetString("DailyBonusTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		DateTime d = DateTime.Parse(s, CultureInfo.InvariantCulture);
		// Fractional hours: 90 minutes after the claim returns 1.5.
		return DateTime.Now.Subtract(d).TotalHours;
	}

	public static double GetMin()
	{
		string s = PlayerPrefs.GetString("DailyBonusTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		DateTime d = DateTime.Parse(s, CultureInfo.InvariantCulture);
		return DateTime.Now.Subtract(d).TotalMinutes;
	}

	public static double GetSec()
	{
		string s = PlayerPrefs.GetString("DailyBonusTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		DateTime d = DateTime.Parse(s, CultureInfo.InvariantCulture);
		return DateTime.Now.Subtract(d).TotalSeconds;
	}
}
