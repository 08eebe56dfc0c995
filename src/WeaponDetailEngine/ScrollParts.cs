/*
 * Holds a strip image's 1-based position, which ScrollView sorts by.
 */
using UnityEngine;

namespace WeaponDetailEngine
{
    public class ScrollParts : MonoBehaviour
    {
        #region - Field -

        public int Number { get; set; }

        #endregion
    }
}
