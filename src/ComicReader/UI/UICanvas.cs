/*
 * Holds the comic reader's UI pieces and exposes them to the tasks through read-only properties.
 * SetActive switches the UI camera object together with the canvas. EnableReceiver switches the
 * receiver object, which ActionSetup and ActionClose turn on and ActionStandby turns off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ModelExtension;
using View;

namespace ComicReader.UI
{
/// <summary>UIキャンバス</summary>
public class UICanvas : MonoBehaviour
{

    //インスペクタからの設定項目
    [SerializeField] GameObject uiCamera = null;		// UIカメラ
    [SerializeField] GameObject receiver = null;		// レシーバ
    [SerializeField] Background background = null;		// 背景
    [SerializeField] PageScroll pageScroll = null;		// ページスクロール
    [SerializeField] PageMenu pageMenu = null;			// ページメニュー
    [SerializeField] EndMenu endMenu = null;			// エンドメニュー

    /// <summary>背景</summary>
    public Background Background { get { return background; } }

    /// <summary>ページスクロール</summary>
    public PageScroll PageScroll { get { return pageScroll; } }

    /// <summary>ページメニュー</summary>
    public PageMenu PageMenu { get { return pageMenu; } }

    /// <summary>エンドメニュー</summary>
    public EndMenu EndMenu { get { return endMenu; } }

    /// <summary>アクティブ設定</summary>
    public void SetActive(bool value)
    {
        // The camera is a separate object, so it is switched explicitly along with the canvas.
        uiCamera.SetActive(value);
        gameObject.SetActive(value);
    }

    /// <summary>レシーバ設定</summary>
    public void EnableReceiver(bool value)
    {
        receiver.SetActive(value);
    }
}
}
