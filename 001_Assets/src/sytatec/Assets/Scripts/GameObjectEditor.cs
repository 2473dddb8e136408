/*
 * Moves named scene objects to local positions that depend on the current language. Each object is
 * found with GameObject.Find, and the coordinate comes from a table keyed by
 * LangManager.GetCurrentLanguage(). The slash-number table is built once in the static
 * constructor, while the target tables are rebuilt on every call. The tables hold only ja, en and
 * ko, so any other language throws KeyNotFoundException on lookup. Each named object must be
 * active in the scene, since the Find result is used without a null check. SetPosition replaces
 * only the coordinates it is given and keeps the others.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲームオブジェクトの編集機能を実装するクラスです。
/// </summary>
public static class GameObjectEditor
{
    /// <summary>
    /// スラッシュ数のX座標テーブル
    /// </summary>
    private static Dictionary<NmLang, float> dicSlashNumberPosX;

    /// <summary>
    /// インスタンスが生成される時に実行されます。
    /// </summary>
    static GameObjectEditor()
    {
        // Shared by SetSlashNumberFragmentPositionX and SetSlashNumberPositionX, so all three
        // objects they move get the same X for a given language.
        dicSlashNumberPosX = new Dictionary<NmLang, float>();
        dicSlashNumberPosX.Add(NmLang.ja, 111.6386f);
        dicSlashNumberPosX.Add(NmLang.en, 180f);
        // 0055f is a plain decimal literal equal to 55.
        dicSlashNumberPosX.Add(NmLang.ko, 0055f);
    }

    #region SetTargetNumberPositionX メソッド

    /// <summary>
    /// TGゲームオブジェクトのX座標を言語によって動的に変更します。
    /// </summary>
    public static void SetTargetNumberPositionX()
    {
        // X座標テーブル
        Dictionary<NmLang, float> dicTarget = new Dictionary<NmLang, float>();
        // Local X values for "Target Card Point", one per language.
        dicTarget.Add(NmLang.ja, 0.04499973f);
        dicTarget.Add(NmLang.en, 0.07f);
        dicTarget.Add(NmLang.ko, 0.0148f);

        Dictionary<NmLang, float> dicTargetNumber = new Dictionary<NmLang, float>();
        // These values go to the Z coordinate of "Target Number Card Root", not to X, even though
        // the method name says X.
        dicTargetNumber.Add(NmLang.ja, -0.04289813f);
        dicTargetNumber.Add(NmLang.en, -0.066f);
        dicTargetNumber.Add(NmLang.ko, -0.009f);

        // ゲームオブジェクトを検索する
        GameObject goTarget = GameObject.Find("Target Card Point");

        // X座標を設定する
        goTarget.transform.localPosition = new Vector3(dicTarget[LangManager.GetCurrentLanguage()], goTarget.transform.localPosition.y, goTarget.transform.localPosition.z);

        // ゲームオブジェクトを検索する
        goTarget = GameObject.Find("Target Number Card Root");

        // Z座標を設定する
        goTarget.transform.localPosition = new Vector3(goTarget.transform.localPosition.x, goTarget.transform.localPosition.y, dicTargetNumber[LangManager.GetCurrentLanguage()]);
    }
    #endregion SetTargetNumberPositionX メソッド

    #region SetLabelTexturePath メソッド

    /// <summary>
    /// ゲームオブジェクトのラベルテクスチャパスを言語によって動的に変更します。
    /// </summary>
    /// <param name="strObjectName">ゲームオブジェクト名</param>
    /// <param name="langMsgId">メッセージID</param>
    public static void SetLabelTexturePath(string strObjectName, LangMsg langMsgId)
    {
        // オブジェクトを取得する
        GameObject goLabel = GameObject.Find(strObjectName);

        // ラベルスクリプトを取得する
        GUILabelScript script = (GUILabelScript)goLabel.GetComponent("GUILabelScript");

        // 言語に応じたテクスチャパスを設定する
        script.texturePath = LangManager.GetWordingData(langMsgId).GetNormalTexturePath(LangManager.GetCurrentLanguage());
    }
    #endregion SetLabelTexturePath メソッド

    #region SetSlashNumberFragmentPositionX メソッド

    /// <summary>
    /// スラッシュ数の表示位置を調整する。
    /// </summary>
    public static void SetSlashNumberFragmentPositionX()
    {
        // 残数(奥)のゲームオブジェクトを検索する
        GameObject goBack = GameObject.Find("Back Cards");

        // X座標を設定する
        goBack.transform.localPosition = new Vector3(dicSlashNumberPosX[LangManager.GetCurrentLanguage()], goBack.transform.localPosition.y, goBack.transform.localPosition.z);

        // 残数(手前)のゲームオブジェクトを検索する
        goBack = GameObject.Find("Slash Cards");

        // X座標を設定する
        goBack.transform.localPosition = new Vector3(dicSlashNumberPosX[LangManager.GetCurrentLanguage()], goBack.transform.localPosition.y, goBack.transform.localPosition.z);
    }
    #endregion SetSlashNumberFragmentPositionX メソッド

    #region SetSlashNumberPositionX メソッド

    /// <summary>
    /// スラッシュ数の表示位置を調整する。
    /// </summary>
    public static void SetSlashNumberPositionX()
    {
        // ゲームオブジェクトを検索する
        GameObject goSlashNumber = GameObject.Find("Slash Number Card");

        // X座標を設定する
        goSlashNumber.transform.localPosition = new Vector3(dicSlashNumberPosX[LangManager.GetCurrentLanguage()], goSlashNumber.transform.localPosition.y, goSlashNumber.transform.localPosition.z);
    }

    /// <summary>
    /// ゲームオブジェクトの位置を変更する
    /// </summary>
    /// <param name="strObjectName">オブジェクト名</param>
    /// <param name="fltX">X座標</param>
    /// <param name="fltY">Y座標</param>
    /// <param name="fltZ">Z座標</param>
    public static void SetPosition(string strObjectName, float? fltX, float? fltY, float? fltZ)
    {
        // ゲームオブジェクトを検索する
        GameObject goObject = GameObject.Find(strObjectName);

        // X座標を取得する
        float pX = 0;

        // 座標が指定されていないものはそのままにする
        if (fltX == null)
        {
            // A null argument keeps the current local coordinate, so SetPosition(name, 5f, null,
            // null) moves the object along X only and leaves Y and Z as they were.
            pX = goObject.transform.localPosition.x;
        }
        else
        {
            pX = fltX.Value;
        }

        // Y座標を取得する
        float pY = 0;

        // 座標が指定されていないものはそのままにする
        if (fltY == null)
        {
            pY = goObject.transform.localPosition.y;
        }
        else
        {
            pY = fltY.Value;
        }

        // Z座標を取得する
        float pZ = 0;

        // 座標が指定されていないものはそのままにする
        if (fltZ == null)
        {
            // The Y and Z blocks repeat the X rule; coordinates are local, relative to the
            // object's parent.
            pZ = goObject.transform.localPosition.z;
        }
        else
        {
            pZ = fltZ.Value;
        }

        // 座標を設定する
        goObject.transform.localPosition = new Vector3(pX, pY, pZ);
    }
    #endregion SetSlashNumberPositionX メソッド
}
