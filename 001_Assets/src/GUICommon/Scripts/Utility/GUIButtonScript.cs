/*
 * A mesh button that checks the mouse every frame. A press over its own collider marks it pushed
 * and shows the over texture. The release restores the normal texture and, only if the pointer is
 * still over the button, sends ButtonClicked to this object and eventName to parentScreen. Hits
 * are tested with a physics raycast from the first camera found on this object or one of its
 * ancestors.
 */
using UnityEngine;

/// <summary>
/// タップできるテクスチャのボタン
/// 押されると自分のオブジェクトに"ButtonClicked"を、親画面に eventName のメッセージを送る
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class GUIButtonScript : GUIMeshBase
{
	/// <summary>
	/// クリックを通知する画面
	/// </summary>
	public GameObject parentScreen;

	/// <summary>
	/// クリック時に親画面へ送るメッセージ名
	/// </summary>
	public string eventName;

	private bool _buttonEnabled = true;
	private string _normalTexturePath;
	private string _overTexturePath;
	private Texture texNormal;
	private Texture texOver;
	private bool bolPushed = false;

	/// <summary>
	/// 押せるかどうか
	/// </summary>
	public bool buttonEnabled
	{
		get
		{
			return _buttonEnabled;
		}
		set
		{
			_buttonEnabled = value;
		}
	}

	/// <summary>
	/// 通常時のテクスチャのパス
	/// </summary>
	public string normalTexturePath
	{
		get
		{
			return _normalTexturePath;
		}
		set
		{
			_normalTexturePath = value;
			// Setting this path loads the texture through the shared cache and shows it at once,
			// whereas the over texture is only loaded.
			texNormal = ResourceManager.Load<Texture>(value);
			base.texture = texNormal;
		}
	}

	/// <summary>
	/// 押下時のテクスチャのパス
	/// </summary>
	public string overTexturePath
	{
		get
		{
			return _overTexturePath;
		}
		set
		{
			_overTexturePath = value;
			texOver = ResourceManager.Load<Texture>(value);
		}
	}

	/// <summary>
	/// 表示サイズ（ピクセル）
	/// </summary>
	public Vector2 textureSize
	{
		get
		{
			return new Vector2(base.transform.localScale.x, base.transform.localScale.y);
		}
		set
		{
			base.transform.localScale = new Vector3(value.x, value.y, base.transform.localScale.z);
		}
	}

	void Update()
	{
		// Disabling the button or its collider also drops a press in progress, so a later release
		// sends nothing.
		if (!_buttonEnabled || !base.collider.enabled)
		{
			bolPushed = false;
			return;
		}
		if (Input.GetMouseButtonDown(0) && IsHit())
		{
			bolPushed = true;
			if (texOver != null)
			{
				base.texture = texOver;
			}
		}
		else if (Input.GetMouseButtonUp(0) && bolPushed)
		{
			bolPushed = false;
			if (texNormal != null)
			{
				base.texture = texNormal;
			}
			// Releasing outside the button cancels the click, but the normal texture has already
			// been restored.
			if (IsHit())
			{
				base.gameObject.SendMessage("ButtonClicked", SendMessageOptions.DontRequireReceiver);
				if (parentScreen != null && !string.IsNullOrEmpty(eventName))
				{
					parentScreen.SendMessage(eventName, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>
	/// タップ位置が自分に当たっているか（自分を映しているGUIカメラから判定）
	/// </summary>
	private bool IsHit()
	{
		Camera guiCamera = null;
		for (Transform t = base.transform; t != null && guiCamera == null; t = t.parent)
		{
			guiCamera = t.camera;
		}
		if (guiCamera == null || !guiCamera.enabled)
		{
			return false;
		}
		RaycastHit hit;
		// The ray's first hit must be this button's collider, so any nearer collider blocks the
		// click.
		return Physics.Raycast(guiCamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider == base.collider;
	}
}
