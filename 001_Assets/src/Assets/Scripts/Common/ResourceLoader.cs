/*
 * Calls MngStyle.GetStyle for each listed StyleName, yielding a zero-second wait between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourceLoader : List<StyleName>
{
	public IEnumerator<WaitForSeconds> Load()
	{
		foreach (var sn in this)
		{
			MngStyle.GetStyle(sn);
			yield return new WaitForSeconds(0);
		}
	}
}
