/*
 * Lets result code show or hide its object through SetActive.
 */
namespace BattleEngine.UI
{
    using Nordatro;
    using UnityEngine;

    public class ResultWait : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
