/*
 * Static values shared by all code: a game mode number and two enable flags.
 */
using UnityEngine;

public class GlobalValue
{
	public static int gameMode;
	
	public static bool BGM_Enable = true;
	public static bool SE_Enable = true;
}
