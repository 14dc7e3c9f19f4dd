using UnityEngine;

/// <summary>
/// Int values saved in PlayerPrefs; a key never saved reads as the default.
/// </summary>
public static class PlayerPrefsStorage
{
    public static int GetIntData(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static int GetIntData(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SaveData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
