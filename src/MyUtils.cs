/*
 * Wraps PlayerPrefs in static helpers and stores bools as ints, 1 for true and 0 for false.
 */
using UnityEngine;

public class MyUtils : MonoBehaviour {

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString (key, value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.	GetString(key);
    }

    public static void SetBool(string key, bool value)
    {
        if (value)
            PlayerPrefs.SetInt(key, 1);
        else
            PlayerPrefs.SetInt(key, 0);
    }

    public static bool GetBool(string key)
    {
        // A missing key reads as 0, so unset flags are false; only exactly 1 counts as true.
        int value = PlayerPrefs.GetInt(key);
        if (value == 1)
            return true;
        else
            return false;
    }
}
