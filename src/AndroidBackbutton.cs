/*
 * Turns a press of the Escape key, which Unity also reports for the Android back key, into a Home
 * event for the scene manager. Nothing happens during the tutorial or while IsEnable is false, and
 * the event is sent one end-of-frame later.
 */
using UnityEngine;
using System.Collections;

using Nordatro;
using ELG;

public class AndroidBackbutton : MonoBehaviour
{
    private bool isEnable = false;        // バックキーが有効かどうか

    public bool IsEnable
    {
        get
        {
            return isEnable;
        }
        set
        {
            isEnable = value;
        }
    }

    void Update()
    {
        if (GameData.IsTutee) return;

        if (isEnable == false)
        {
            // バックキーが無効な場合は何もしません
            return;
        }

        // GetKeyDown is true only on the frame the key goes down.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(SendEvent());
        }
    }

    private IEnumerator SendEvent()
    {
        // 一瞬遅らせないとBackPressとの重複でBackPressの反応が鈍くなる
        yield return new WaitForEndOfFrame();

        // The Home event is skipped while the loading screen is up.
        if (SingletonMonoBehaviour<SceneFront>.Instance.Loading.gameObject.activeSelf == false)
        {
            SceneManager.TrySendEvent(SceneSendKey.Home);
        }
    }
}
