using UnityEngine;

/// <summary>
/// Facebookの処理結果を受け取るMonoBehaviourの基底クラス
/// Numer0nFacebook.SetFacebookBehaviourで登録すると、ネイティブ側の結果がFacebookResultへ届く
/// </summary>
public class Numer0nFacebookBehaviour : MonoBehaviour, IFacebookBehaviour
{
    /// <summary>
    /// Facebookの処理結果
    /// </summary>
    /// <param name="strResult">ネイティブ側から返された結果(JSON)</param>
    public virtual void FacebookResult(string strResult)
    {
    }
}
