// Stand-in for PlayerPrefsX (the Unify-wiki community script): the array members the game calls, kept in PlayerPrefs as one string per key.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	// Unit separator between elements; an absent key reads as an empty array.
	const char Separator = '\u001f';

	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, string.Join(Separator.ToString(), stringArray));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		string stored = PlayerPrefs.GetString(key, string.Empty);
		return stored.Length == 0 ? new string[0] : stored.Split(Separator);
	}

	public static bool SetIntArray(string key, int[] intArray)
	{
		return SetStringArray(key, Array.ConvertAll(intArray, i => i.ToString()));
	}

	public static int[] GetIntArray(string key)
	{
		return Array.ConvertAll(GetStringArray(key), int.Parse);
	}
}
