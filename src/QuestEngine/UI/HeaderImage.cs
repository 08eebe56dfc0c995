/*
 * Header banner that can be shown or hidden. SetImage loads the dungeon image for a given id and
 * resizes the image to the texture's native size.
 */
using UnityEngine;
using UnityEngine.UI;


namespace QuestEngine.UI
{
    public class HeaderImage : MonoBehaviour
    {
        [SerializeField]
        RawImage image = null;


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }


        public void SetImage(int imageId)
        {
            image.texture = QuestScene.Asset.DungeonImage(imageId);
            image.SetNativeSize();
        }
    }
}
