/*
 * Holds a single back-button action, replaced on each SetBackAction call. OnBack runs it if one is
 * set.
 */
using System;
using UnityEngine;

namespace Poll.UI
{
  public class UIMenu : MonoBehaviour
  {
    private Action onBack;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void SetBackAction(Action action) => onBack = action;

    #region UI Action
    public void OnBack()
    {
      if (onBack != null) {
        onBack();
      }
    }
    #endregion

  }
}
