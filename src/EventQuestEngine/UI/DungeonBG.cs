/*
 * Shows the dungeon background: Setup takes the texture from EventQuestScene.Asset and displays it
 * at its native size, or disables the image when none is available.
 */
using Nordatro;
using UnityEngine;

namespace EventQuestEngine.UI
{
    public class DungeonBG : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.UI.RawImage image;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            Texture2D tex = EventQuestScene.Asset.DungeonBG();
            // Without a texture only the image component is disabled; the object itself stays
            // active.
            if (tex == null)
            {
                image.enabled = false;
            }
            else
            {
                image.enabled = true;
				image.texture = tex;
                image.SetNativeSize();
            }
        }
    }
}
