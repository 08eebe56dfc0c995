/*
 * Exposes a root object and shows or hides it through SetActive.
 */
using UnityEngine;

namespace GuildEngine
{
    public class SelectedUser : MonoBehaviour
    {
        [SerializeField]
        GameObject rootObject;

        public GameObject RootObject
        {
            get { return rootObject; }
        }

        public void SetActive(bool value)
        {
            rootObject.SetActive(value);
        }

        public void Setup()
        {
            
        }
    }
}
