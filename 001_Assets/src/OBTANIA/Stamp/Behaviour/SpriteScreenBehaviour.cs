/*
 * Abstract camera component that sets up static screen metrics shared by all sprites. A subclass
 * fills developSize and clientSize in InitializeScreenSize. Awake then derives the
 * develop-to-client ratio, sizes the orthographic camera so one world unit equals one client unit,
 * and places a "Screen" child whose origin is at the bottom-left. Sprites are created as children
 * of that object and positioned in percent of the client size. Because the state is static, the
 * last instance to run Awake defines it.
 */
using UnityEngine;

public abstract class SpriteScreenBehaviour : MonoBehaviour {

    public enum TextureFit {
        Default, Horizontal, Vertical, Both
    };

    private static UnityEngine.Camera myCamera;
    private static Transform screenTransform;
    private static Vector2 sizeRate;
    private static GameObject screen;

    protected static Vector2 developSize;
    protected static Vector2 clientSize;

    private static TextureFit defaultFit = TextureFit.Horizontal;

    // 初期化
    private void Awake() {
        myCamera = camera;
        InitializeScreenSize();
        sizeRate.x = clientSize.x / developSize.x;
        sizeRate.y = clientSize.y / developSize.y;
        // An orthographic size of half the client height makes the view exactly clientSize.y units
        // tall.
        myCamera.orthographicSize = clientSize.y / 2f;
        screen = new GameObject("Screen");
        screen.transform.parent = transform;
        // Shifting by half the client size puts local (0,0) at the view's bottom-left corner, one
        // unit along the camera's local z.
        screen.transform.localPosition = new Vector3(-clientSize.x / 2f, -clientSize.y / 2f, 1f);
        screenTransform = screen.transform;
    }

    // 通常のスプライトを作成　
    public static SpriteBehaviour CreateNewSprite() {
        SpriteBehaviour newSprite = ((GameObject) Instantiate(Resources.Load("Prefabs/Sprite Prefab", typeof(GameObject)))).GetComponent<SpriteBehaviour>();
        newSprite.name = "New Sprite";
        newSprite.transform.parent = screenTransform;
        // 50,50 percent is the centre of the screen.
        newSprite.SetPosition(new Vector2(50, 50));
        return newSprite;
    }

    // テクスチャに設定されたスプライトを作成
    public static SpriteBehaviour CreateNewSprite(Texture texture) {
        SpriteBehaviour newSprite = CreateNewSprite();
        newSprite.name = texture.name;
        newSprite.SetTexture(texture);
        return newSprite;
    }

    // パーセント座標をスクリーン座標に変換
    public static Vector3 ParcentToScreenPosition(Vector2 parcentPosition, float depth) {
        Vector3 screenPosition = new Vector3(0, 0, depth);
        // e.g. 50% of a client width of 1080 gives 540.
        screenPosition.x = clientSize.x * parcentPosition.x / 100;
        screenPosition.y = clientSize.y * parcentPosition.y / 100;
        return screenPosition;
    }

    // パーセント座標をスクリーン座標に変換
    public static Vector3 ParcentToScreenPosition(Vector2 parcentPosition) {
        return ParcentToScreenPosition(parcentPosition, 0);
    }

    // スクリーン座標をパーセント座標に変換
    public static Vector2 ScreenToParcentPosition(Vector2 screenPosition) {
        Vector2 parcentPosition = new Vector2();
        parcentPosition.x = screenPosition.x * 100 / clientSize.x;
        parcentPosition.y = screenPosition.y * 100 / clientSize.y;
        return parcentPosition;
    }

    // テクスチャサイズを整形する
    public static Vector2 ConvertTextureSize(Vector2 textureSize, TextureFit fit = TextureFit.Default) {
        Vector2 screenSize = textureSize;
        // Default falls back to Horizontal, so the throw is reached only by values outside the
        // enum.
        if (fit == TextureFit.Default) {
            fit = defaultFit;
        }
        switch (fit) {
            case TextureFit.Both:
                screenSize.x = textureSize.x * sizeRate.x;
                screenSize.y = textureSize.y * sizeRate.y;
                break;
            case TextureFit.Horizontal:
                // e.g. a develop size of 640x960 and a client size of 1080x1920 give rates 1.6875
                // and 2; a 100x100 texture becomes 168.75x168.75 here, or 200x200 with Vertical.
                screenSize.x = textureSize.x * sizeRate.x;
                screenSize.y = textureSize.y * sizeRate.x;
                break;
            case TextureFit.Vertical:
                screenSize.x = textureSize.x * sizeRate.y;
                screenSize.y = textureSize.y * sizeRate.y;
                break;
            default:
                throw new UnityException("テクスチャのフィット設定が正しく設定されていません");
        }
        return screenSize;
    }

    // スクリーンサイズの初期化
    protected abstract void InitializeScreenSize();

}
