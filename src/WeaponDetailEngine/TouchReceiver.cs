/*
 * Component whose only behaviour is switching its GameObject on or off.
 */
using UnityEngine;

namespace WeaponDetailEngine
{
    public class TouchReceiver : MonoBehaviour
    {
        #region - Method -

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
        #endregion
    }
}
