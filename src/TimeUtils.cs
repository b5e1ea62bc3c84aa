/*
 * Static helpers that split a time in milliseconds or seconds into minutes, seconds and
 * milliseconds, and format the parts as text.
 */
using UnityEngine;

public static class TimeUtils {
	public static int dayMilliSeconds = 86400000;
	public static int hourMilliSeconds=3600000;
	public static int minMilliSeconds=60000;
	public static int secMilliSeconds=1000;
	public static int minToSeconds = 60;
	
	public static string ConvertTimeToString(float milliSeconds) {
		int m,s;
		long mili=0;
		
		// Example: 75250 ms gives m=1, s=15, mili=250, shown as "1:15:250"; "##" prints zero as
		// empty, so 250 ms gives "::250".
		m=(int)Mathf.Floor(milliSeconds/minMilliSeconds);
		s=(int)Mathf.Floor((milliSeconds%minMilliSeconds)/secMilliSeconds);
		mili=(int)Mathf.Floor((milliSeconds%minMilliSeconds)%secMilliSeconds);
		
		return m.ToString("##")+":"+s.ToString("##")+":"+mili.ToString("##");
	}
	
	public static string ConvertTimeToMinsSec(int sec) {
		int mins = (int) (Mathf.Floor ((float)sec / minToSeconds));
		int secs = (int) (Mathf.Floor (sec % (float)minToSeconds));
		
		// Minutes appear only when positive; 125 gives "2min(s)5sec(s)", while 120 gives
		// "2min(s)sec(s)" because zero prints empty.
		return (mins > 0 ? mins.ToString("##") + "min(s)" : string.Empty) + Mathf.Max(secs, 0).ToString("##") + "sec(s)";
	}

	public static int ConvertTimeToMins(int sec) {
		return (int) (Mathf.Floor ((float)sec / minToSeconds));
	}

	/// <summary>
	/// Returns the seconds past the whole minute, the remainder that pairs with ConvertTimeToMins.
	/// </summary>
	public static int ConvertTimeToSec(int sec) {
		return (int) (Mathf.Floor (sec % (float)minToSeconds));
	}
}
