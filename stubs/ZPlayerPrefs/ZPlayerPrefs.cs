// Stand-in for the ZPlayerPrefs asset (not its code): the same calls over PlayerPrefs. The game
// switches secure mode off, so values are kept as they are and no cipher is written.
using UnityEngine;

public static class ZPlayerPrefs
{
    public static bool useSecure = true;

    public static void Initialize(string newPassword, string newSalt)
    {
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static int GetInt(string key, int defaultValue, bool isDecrypt)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static float GetFloat(string key, float defaultValue = 0)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
