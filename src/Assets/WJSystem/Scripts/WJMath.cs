/*
 * Formats a duration in seconds as its two largest units, in Chinese or English according to
 * WJSystem's language setting. It uses static scratch fields shared by all calls.
 */
using UnityEngine;

public class WJMath : MonoBehaviour
{
	#region define variables

	private const int MIN = 60;
	private const int HOUR = 3600;
	private const int DAY = 86400;

	private static int second = 0;
	private static int min = 0;
	private static int hour = 0;
	private static int day = 0;
	private static int tempTime = 0;

	private static string formatTime;

	#endregion

	public static string FormatTime(int time)
	{
		tempTime = time;

		// Example: 90061 splits into 1 day, 1 hour, 1 minute and 1 second, but only "1d 1h " is
		// returned; 125 gives "2m 5s ".
		day = time / DAY;
		time %= DAY;
		hour = time / HOUR;
		time %= HOUR;
		min = time / MIN;
		second = time % MIN;

		if (WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese)
		{
			if (tempTime >= DAY)
			{
				// The smaller unit is dropped when it is zero; Chinese output uses the characters
				// for day, hour, minute and second.
				formatTime = (hour == 0 ? day + "天" : day + "天" + hour + "小时");
			}
			else if (tempTime >= HOUR)
			{
				formatTime = (min == 0 ? hour + "小时" : hour + "小时" + min + "分钟");
			}
			else if (tempTime >= MIN)
			{
				formatTime = (second == 0 ? min + "分钟" : min + "分钟" + second + "秒");
			}
			else
			{
				formatTime = second + "秒";
			}
		}
		else
		{
			if (tempTime >= DAY)
			{
				formatTime = (hour == 0 ? day + "d " : day + "d " + hour + "h ");
			}
			else if (tempTime >= HOUR)
			{
				formatTime = (min == 0 ? hour + "h " : hour + "h " + min + "m ");
			}
			else if (tempTime >= MIN)
			{
				formatTime = (second == 0 ? min + "m " : min + "m " + second + "s ");
			}
			else
			{
				formatTime = second + "s ";
			}
		}

		return formatTime;
	}
}
