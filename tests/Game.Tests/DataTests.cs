/*
 * Writes cash and a task through WJData into a temporary prefs file and checks they are kept
 * inside the one WJData string, not under their own key names. It then reads them back, and a key
 * set as notAKey reads 0.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void SavedDataReadsBackThroughThePrefsFile()
    {
        PlayerPrefs.path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-data.json");
        PlayerPrefs.DeleteAll();
        WJData.Init();
        WJData.SetInt("totalMoney", 1234);
        WJData.SetString("task0", "R1002");
        WJData.SetInt("notAKey", 5);
        WJData.SaveData();

        Assert.NotEqual("NONE", PlayerPrefs.GetString("WJData", "NONE"));
        Assert.DoesNotContain("totalMoney", PlayerPrefs.GetString("WJData"));

        // The same path is assigned again before ReadData, and the values read back are the ones
        // saved.
        PlayerPrefs.path = PlayerPrefs.path;
        WJData.ReadData();
        Assert.Equal(1234, WJData.GetInt("totalMoney"));
        Assert.Equal("R1002", WJData.GetString("task0"));
        Assert.Equal(0, WJData.GetInt("notAKey"));
    }
}
