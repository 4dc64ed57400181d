/*
 * Chooses the UI language either from the device's system language or from a choice stored in
 * PlayerPrefs, and holds a few static settings.
 */
using UnityEngine;

public class WJSystem
{
	public enum Language : byte { Chinese, English }

	public static bool IsAutoGetLanuage { get; set; }

	public static string ProductId { get; set; }

	public static string BuyId { get; set; }

	public static void SetSystemLanuage(Language mLanguage)
	{
		PlayerPrefs.SetInt("Lanuage", (byte)mLanguage);
	}

	public static Language GetSystemLanuage(bool isAuto)
	{
		if (isAuto)
		{
			string temp = Application.systemLanguage.ToString();

			temp = temp.ToLower();

			// Every Chinese variant of SystemLanguage starts with "chinese" once lowercased; all
			// other languages map to English.
			Language mLanguage = (temp.StartsWith("chinese") ? Language.Chinese : Language.English);

			return mLanguage;
		}
		else
		{
			int temp = PlayerPrefs.GetInt("Lanuage", 0);
			
			// A missing key gives 0, which is Chinese; stored values outside 0 to 1 are clamped
			// into range.
			temp = Mathf.Clamp(temp, 0, 1);
			
			return (Language)temp;
		}
	}
}
