/*
 * Shows or hides the option header object.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace OptionEngine.UI
{
    public class Header : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }
    }
}
