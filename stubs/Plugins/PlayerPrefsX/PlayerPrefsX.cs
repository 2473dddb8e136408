// Stand-in for the PlayerPrefsX plug-in (ArrayPrefs2 from the Unity wiki): arrays kept in PlayerPrefs,
// here as one string per key (ints comma-separated, strings as a JSON array). A missing key gives an empty array.
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		string value = PlayerPrefs.GetString(key, string.Empty);
		return value.Length == 0 ? new int[0] : value.Split(',').Select(int.Parse).ToArray();
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		string value = PlayerPrefs.GetString(key, string.Empty);
		return value.Length == 0 ? new string[0] : JsonSerializer.Deserialize<string[]>(value);
	}
}
