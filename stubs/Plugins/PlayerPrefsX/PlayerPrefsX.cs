// Stand-in for PlayerPrefsX (the Unify community script that stores arrays in PlayerPrefs):
// the array members the game calls, each array kept as one JSON string under its key.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static string[] GetStringArray(string key) { return Get<string>(key); }

    public static void SetStringArray(string key, string[] value) { Set(key, value); }

    public static int[] GetIntArray(string key) { return Get<int>(key); }

    public static void SetIntArray(string key, int[] value) { Set(key, value); }

    static T[] Get<T>(string key)
    {
        string json = PlayerPrefs.GetString(key, string.Empty);
        return string.IsNullOrEmpty(json) ? new T[0] : JsonSerializer.Deserialize<T[]>(json);
    }

    static void Set<T>(string key, T[] value) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(value ?? new T[0])); }
}
