/*
 * Holds the header, footer and background objects of the guild detail scene and switches each on
 * or off separately; GuildDetailStandbyAction hides all three on entering standby.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GuildDetailEngine
{
    public class GuildDetailGeneral : MonoBehaviour
    {
        [SerializeField]
        GameObject header;

        [SerializeField]
        GameObject footer;

        [SerializeField]
        GameObject bg;

        public void HeaderActive(bool value)
        {
            header.SetActive(value);
        }

        public void FooterActive(bool value)
        {
            footer.SetActive(value);
        }

        public void BgActive(bool value)
        {
            bg.SetActive(value);
        }
    }
}
