/*
 * Caches assets loaded through Resources by path, so repeated Load calls return the same object,
 * and Instantiate clones that cached asset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resources の読み込みをキャッシュする
/// </summary>
public static class ResourceManager
{
	private static Dictionary<string, Object> dicResources = new Dictionary<string, Object>();

	/// <summary>
	/// リソースを読み込む（一度読んだものは使い回す）
	/// </summary>
	public static T Load<T>(string path) where T : Object
	{
		Object resource;
		// An entry that compares equal to null, such as a failed load or a destroyed asset, is
		// loaded again instead of being returned.
		if (!dicResources.TryGetValue(path, out resource) || resource == null)
		{
			resource = Resources.Load(path, typeof(T));
			dicResources[path] = resource;
		}
		return resource as T;
	}

	/// <summary>
	/// リソースを読み込み、その複製を返す
	/// </summary>
	public static T Instantiate<T>(string path) where T : Object
	{
		return Object.Instantiate(Load<T>(path)) as T;
	}
}
