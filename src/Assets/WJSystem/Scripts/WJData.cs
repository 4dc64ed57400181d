/*
 * Keeps game values as strings in a static dictionary and admits new entries only for keys
 * registered in dataKeyList; the whole set persists as one encoded PlayerPrefs string. Init must
 * run first to load the fixed key list, and the AddDataKey variants append generated keys to it.
 * ReadData replaces the dictionary with the saved pairs, and the typed getters store their default
 * for a missing registered key. SaveData writes every pair back. Keys loaded by ReadData, or
 * already present, skip the registration check.
 */
using UnityEngine;
using System.Collections.Generic;

public class WJData : MonoBehaviour
{
	// '#' is key & value split symbol. "Key#Value"
	private const char propertySymbol = '#';

	// '$' is property split symbol. "Key_0#Value_0$Key_1#Value_1$Key_2#Value_2$Key_3#Value_3"
	private const char splitSymbol = '$';

	// For one time cache
	private static string tempStr;

	/// <summary>
	/// Fixed keys copied into dataKeyList by Init.
	/// </summary>
	private static string[] dataKeyArray = new string[]
	{
		"totalMoney",
		"totalWeed1", "totalWeed2", "totalWeed3", "totalWeed4",
		
		"safeMoney",
		"safeWeed1", "safeWeed2", "safeWeed3", "safeWeed4",
		
		"curExp",
		"curPlayerLevel",
		"totalPotCount",

		"robberState",
		"policeState",
		"alienState",

		"attackTimes",
		
		"recordYear",
		"recordMonth",
		"recordDay",
		"recordDateTime",
		
		"leftCoolTime",
		"offDateTime",

		"task0",
		"task1",
		
		"buy_01",
	};

	/// <summary>
	/// Values are stored as text, and the typed accessors convert them on each call.
	/// </summary>
	private static Dictionary<string, string> dataDic = new Dictionary<string, string>();
	private static List<string> dataKeyList = new List<string>();


	/// <summary>
	/// A missing registered key is stored as "NONE", so a later GetInt or GetFloat on that key
	/// throws a FormatException when parsing it.
	/// </summary>
	public static string GetString(string key)
	{
		if (!dataDic.TryGetValue(key, out tempStr))
		{
			tempStr = "NONE";

			if (CheckKey(key))
			{
				dataDic.Add(key, tempStr);
			}
			else
			{
				Debug.LogWarning("WJData.GetString | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}

		return tempStr;
	}

	/// <summary>
	/// An unregistered key still returns defaultValue, but nothing is stored, so the next call
	/// warns again.
	/// </summary>
	public static string GetString(string key, string defaultValue)
	{
		if (!dataDic.TryGetValue(key, out tempStr))
		{
			tempStr = defaultValue;

			if (CheckKey(key))
			{
				dataDic.Add(key, tempStr);
			}
			else
			{
				Debug.LogWarning("WJData.GetString | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}
		
		return tempStr;
	}

	/// <summary>
	/// An existing entry is overwritten even if its key is not in dataKeyList.
	/// </summary>
	public static void SetString(string key, string value)
	{
		if (dataDic.TryGetValue(key, out tempStr))
		{
			dataDic[key] = value;
		}
		else
		{
			if (CheckKey(key))
			{
				dataDic.Add(key, value);
			}
			else
			{
				Debug.LogWarning("WJData.SetString | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}
	}
	
	public static int GetInt(string key)
	{
		if (!dataDic.TryGetValue(key, out tempStr))
		{
			tempStr = "0";

			if (CheckKey(key))
			{
				dataDic.Add(key, tempStr);
			}
			else
			{
				Debug.LogWarning("WJData.GetInt | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}
		
		// int.Parse throws if the stored text is not an integer.
		return int.Parse(tempStr);
	}

	public static int GetInt(string key, int defaultValue)
	{
		if (!dataDic.TryGetValue(key, out tempStr))
		{
			tempStr = defaultValue.ToString();

			if (CheckKey(key))
			{
				dataDic.Add(key, tempStr);
			}
			else
			{
				Debug.LogWarning("WJData.GetInt | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}

		return int.Parse(tempStr);
	}

	public static void SetInt(string key, int value)
	{
		if (dataDic.TryGetValue(key, out tempStr))
		{
			dataDic[key] = value.ToString();
		}
		else
		{
			if (CheckKey(key))
			{
				dataDic.Add(key, value.ToString());
			}
			else
			{
				Debug.LogWarning("WJData.SetInt | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}
	}

	/// <summary>
	/// A missing key starts from value itself, as if from zero: AddInt(k, 3) then AddInt(k, 2)
	/// leaves "5".
	/// </summary>
	public static void AddInt(string key, int value)
	{
		if (dataDic.TryGetValue(key, out tempStr))
		{
			// C# integer addition is unchecked by default, so a sum past int.MaxValue wraps to a
			// negative number.
			dataDic[key] = (int.Parse(tempStr) + value).ToString();
		}
		else
		{
			tempStr = value.ToString();
			
			if (CheckKey(key))
			{
				dataDic.Add(key, tempStr);
			}
			else
			{
				Debug.LogWarning("WJData.AddInt | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}
	}

	public static float GetFloat(string key)
	{
		if (!dataDic.TryGetValue(key, out tempStr))
		{
			tempStr = "0";

			if (CheckKey(key))
			{
				dataDic.Add(key, tempStr);
			}
			else
			{
				Debug.LogWarning("WJData.GetFloat | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}

		// float ToString and Parse use the current culture, so text saved under one decimal
		// separator may not parse under another.
		return float.Parse(tempStr);
	}

	public static float GetFloat(string key, float defaultValue)
	{
		if (!dataDic.TryGetValue(key, out tempStr))
		{
			tempStr = defaultValue.ToString();

			if (CheckKey(key))
			{
				dataDic.Add(key, tempStr);
			}
			else
			{
				Debug.LogWarning("WJData.GetFloat | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}
		
		return float.Parse(tempStr);
	}

	public static void SetFloat(string key, float value)
	{
		if (dataDic.TryGetValue(key, out tempStr))
		{
			dataDic[key] = value.ToString();
		}
		else
		{
			if (CheckKey(key))
			{
				dataDic.Add(key, value.ToString());
			}
			else
			{
				Debug.LogWarning("WJData.SetFloat | " +
				                 "Error : the key = " + key + " is not exist in dataKeyList !");
			}
		}
	}


	// for file operations

	public static void ReadData()
	{
		// The key list is kept and only values are dropped; with no saved string the dictionary
		// stays empty.
		dataDic.Clear();

		string rawString = PlayerPrefs.GetString("WJData", "NONE");
		
		if (rawString.Equals("NONE"))
		{
			return ;
		}
		
		// The decoded text is split as Key#Value pairs joined by '$'.
		string decryptString = DataTranscoding.DataRandomDecryption(rawString);

		char[] splitArray = new char[1] { splitSymbol };
		string[] pairArray = decryptString.Split(splitArray, System.StringSplitOptions.RemoveEmptyEntries);
		string key = string.Empty;
		string value = string.Empty;
		
		for (int i = 0; i < pairArray.Length; ++i)
		{
			// The key ends at the first '#', so values may contain '#'. A pair without '#' makes
			// IndexOf return -1, and Substring then throws.
			key = pairArray[i].Substring(0, pairArray[i].IndexOf(propertySymbol));
			value = pairArray[i].Substring(pairArray[i].IndexOf(propertySymbol) + 1);
			
			// Add throws if the saved text repeats a key.
			dataDic.Add(key, value);
		}
	}
	
	public static void SaveData()
	{
		string tempString = string.Empty;
		string encryptString;
		
		foreach (string key in dataDic.Keys)
		{
			// Each pair gets a trailing '$', which RemoveEmptyEntries in ReadData drops.
			tempString += key + propertySymbol + dataDic[key] + splitSymbol;
		}
		
		// An empty dictionary writes nothing, leaving any earlier save in PlayerPrefs.
		if (dataDic.Count > 0)
		{
			encryptString = DataTranscoding.DataRandomEncryption(tempString);
			
			PlayerPrefs.SetString("WJData", encryptString);
		}
	}


	// for Initialize

	public static void Init()
	{
		// Clears values as well, so ReadData has to come after Init or the loaded data is lost.
		dataDic.Clear();
		dataKeyList.Clear();
		
		for (int i = 0; i < dataKeyArray.Length; ++i)
		{
			dataKeyList.Add(dataKeyArray[i]);
		}
	}


	// for key operations

	public static void AddDataKey(ShopMode shopMode, int minIndex, int maxIndex)
	{
		// Inclusive range; each key is the mode name, '_' and GetOOXIndex(i).
		for (int i = minIndex; i <= maxIndex; ++i)
		{
			dataKeyList.Add(shopMode.ToString() + "_" + WJManagers.Self.GetOOXIndex(i));
		}
	}
	
	public static void AddDataKey(string key, int beginIndex, int maxCount)
	{
		// Yields maxCount keys: ("item", 2, 3) gives item_2, item_3 and item_4.
		for (int i = beginIndex; i < beginIndex + maxCount; ++i)
		{
			dataKeyList.Add(key + "_" + i);
		}
	}

	public static void AddDataKey(string key, int maxCount)
	{
		// Counts from 1 to maxCount inclusive, suffixing GetOXIndex(i).
		for (int i = 1; i <= maxCount; ++i)
		{
			dataKeyList.Add(key + "_" + WJManagers.Self.GetOXIndex(i));
		}
	}
	
	public static void AddDataKeyEx(string key, int minIndex, int maxIndex)
	{
		for (int i = minIndex; i <= maxIndex; ++i)
		{
			// Appends GetOOXIndex(i) directly to key with no '_', over an inclusive range.
			dataKeyList.Add(key + WJManagers.Self.GetOOXIndex(i));
		}
	}

	public static void Output()
	{
		Debug.Log("------------------------------ < dataKeyList.Output > " +
		          "------------------------------");
		
		for (int i = 0; i < dataKeyList.Count; ++i)
		{
			Debug.Log(i + " : " + dataKeyList[i]);
		}
		
		Debug.Log("------------------------------ < dataKeyList.Output > " +
		          "------------------------------");
	}


	// for inner use

	private static bool CheckKey(string key)
	{
		// Linear, case-sensitive ordinal scan over every registered key.
		for (int i = 0; i < dataKeyList.Count; ++i)
		{
			if (key.Equals(dataKeyList[i]))
			{
				return true;
			}
		}

		return false;
	}
}
