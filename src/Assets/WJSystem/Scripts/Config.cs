/*
 * Static key-value store for strings and ints. While isSaveMemory is true, values live in two
 * in-memory dictionaries, with ints kept as their decimal text; otherwise each call goes straight
 * to PlayerPrefs. In memory mode the setters only add new keys: a repeated key logs a warning and
 * keeps the first value, so Clear must run before a key can be set again. Getters without a
 * default log a warning and return an empty string or 0 when the key is missing. The overloads
 * that take a default return it silently. GetMemoryCapacity sums key and value character counts
 * and scales the total by one million.
 */
using UnityEngine;
using System.Collections.Generic;

public class Config
{
    private static Dictionary<string, string> stringList = new Dictionary<string, string>();
    private static Dictionary<string, string> intList = new Dictionary<string, string>();

    private static bool isSaveMemory = true;

    /// <summary>
    /// Shared out-parameter for TryGetValue; each getter reads it straight after filling it.
    /// </summary>
    private static string tempStr;

    public static void Clear()
    {
        stringList.Clear();
        intList.Clear();
    }

    public static void SetString(string key, string value)
    {
        if (!isSaveMemory)
        {
            PlayerPrefs.SetString(key, value);
            return;
        }

        // A duplicate key is dropped rather than overwritten.
        if (stringList.TryGetValue(key, out tempStr))
        {
            Debug.LogWarning("Error : < stringList > key : " + key + " is exist !");
            return;
        }

        stringList.Add(key, value);
    }

    public static void SetInt(string key, int value)
    {
        if (!isSaveMemory)
        {
            PlayerPrefs.SetInt(key, value);
            return;
        }

        if (intList.TryGetValue(key, out tempStr))
        {
            Debug.LogWarning("Error : < intList > key : " + key + " is exist !");
            return;
        }

        intList.Add(key, value.ToString());
    }

    public static string GetString(string key)
    {
        if (!isSaveMemory)
        {
            return PlayerPrefs.GetString(key);
        }

        if (stringList.TryGetValue(key, out tempStr))
        {
            return tempStr;
        }

        Debug.LogWarning("key : " + key + " is < not find > in Config.stringList !");

        return string.Empty;
    }

    public static string GetString(string key, string defaultValue)
    {
        if (!isSaveMemory)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        if (stringList.TryGetValue(key, out tempStr))
        {
            return tempStr;
        }

        return defaultValue;
    }

    public static int GetInt(string key)
    {
        if (!isSaveMemory)
        {
            return PlayerPrefs.GetInt(key);
        }

        if (intList.TryGetValue(key, out tempStr))
        {
            // SetInt stored this text with ToString, so the parse returns the original value.
            return int.Parse(tempStr);
        }

        Debug.LogWarning("key : " + key + " is < not find > in Config.intList !");

        return 0;
    }

    public static int GetInt(string key, int defaultValue)
    {
        if (!isSaveMemory)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        if (intList.TryGetValue(key, out tempStr))
        {
            return int.Parse(tempStr);
        }

        return defaultValue;
    }

    public static float GetMemoryCapacity()
    {
        int length = 0;

        foreach (string s in stringList.Keys)
        {
            length += stringList[s].Length + s.Length;
        }

        foreach (string s in intList.Keys)
        {
            length += intList[s].Length + s.Length;
        }

        Debug.LogWarning("Method : GetMemoryCapacity() | length : " + length);

        // Counts characters, not bytes. For keys and values totalling 2,500 characters this
        // returns 0.0025.
        return length / 1000000.0f;
    }

}
