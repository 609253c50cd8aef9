/*
 * Reports achievements through Unity's Social API. The blow-up and electrocute reports each first
 * add one to a stored count.
 */
using UnityEngine;

// Each call reports the achievement of its own name as complete.
public static class Achievments
{
	static void Report(string id)
	{
		// 100.0 is full progress, and the callback ignores whether the report succeeded.
		Social.ReportProgress(id, 100.0, r => {});
	}
	
	static void Count(string key)
	{
		// Each call reads the stored count and writes it back one higher.
		CryptoPlayerPrefs.SetInt(key, CryptoPlayerPrefs.GetInt(key) + 1);
	}
	
	public static void HitTeacher1Time() { Report("HitTeacher1Time"); }
	public static void HitTeacher100Time() { Report("HitTeacher100Time"); }
	public static void HitTeacher200Time() { Report("HitTeacher200Time"); }
	public static void HitTeacher500Time() { Report("HitTeacher500Time"); }
	public static void HitTeacher10000Time() { Report("HitTeacher10000Time"); }
	public static void HitTeacher100000Time() { Report("HitTeacher100000Time"); }
	
	public static void BlowUpTeacher()
	{
		Count("TeachersBlownUp");
		Report("BlowUpTeacher");
	}
	
	public static void ElectrocuteTheTeacher()
	{
		Count("TeachersElectrocuted");
		Report("ElectrocuteTheTeacher");
	}
}
