/*
 * A group of child GUI objects that passes alpha and visibility down to its direct children. It
 * recurses into child groups, so the whole subtree follows the setting.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子のGUI部品をまとめて扱うグループ
/// </summary>
public class GUIGroupScript : GUIObjectBase
{
	private List<GameObject> _childObjects = new List<GameObject>();
	private float _alpha = 1f;
	private bool _visible = true;

	/// <summary>
	/// 子のゲームオブジェクトを取得する（一覧を取り直す）
	/// </summary>
	public List<GameObject> GetChildObjects()
	{
		// The list is rebuilt on every call, so it reflects children added or removed since the
		// last call.
		_childObjects = new List<GameObject>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			_childObjects.Add(base.transform.GetChild(i).gameObject);
		}
		return _childObjects;
	}

	/// <summary>
	/// 透明度（子のメッシュすべてに設定する）
	/// </summary>
	public float alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
			foreach (GameObject child in GetChildObjects())
			{
				GUIMeshBase mesh = child.GetComponent<GUIMeshBase>();
				if (mesh != null)
				{
					// Children with neither a GUIMeshBase nor a group are left unchanged.
					mesh.alpha = value;
				}
				GUIGroupScript group = child.GetComponent<GUIGroupScript>();
				if (group != null)
				{
					group.alpha = value;
				}
			}
		}
	}

	/// <summary>
	/// 表示するかどうか（子の描画と当たり判定を切り替える）
	/// </summary>
	public bool visible
	{
		get
		{
			return _visible;
		}
		set
		{
			_visible = value;
			foreach (GameObject child in GetChildObjects())
			{
				if (child.renderer != null)
				{
					child.renderer.enabled = value;
				}
				// Only each child's own renderer and collider change here; grandchildren are
				// reached only through nested groups.
				Collider hit = (Collider)child.GetComponent("Collider");
				if (hit != null)
				{
					hit.enabled = value;
				}
				GUIGroupScript group = child.GetComponent<GUIGroupScript>();
				if (group != null)
				{
					group.visible = value;
				}
			}
		}
	}
}
