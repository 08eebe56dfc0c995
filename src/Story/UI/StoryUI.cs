/*
 * The root of the story screen. It exposes the cover, background, footer and scroll view to other
 * code and switches an input receiver object on or off. ViewportPoint projects a transform's world
 * position through the UI camera into viewport coordinates from 0 to 1, the value the page layout
 * compares against 0.5.
 */
using UnityEngine;

namespace Story.UI
{
    public class StoryUI : MonoBehaviour
    {
        [SerializeField] private Camera uiCamera;
        [SerializeField] private Cover cover;
        [SerializeField] private global::Story.UI.Background background;
        [SerializeField] private Footer footer;
        [SerializeField] private global::Story.UI.StoryView storyView;
        [SerializeField] private GameObject receiver;

        //--- Property ---

        public Cover Cover => this.cover;
        public global::Story.UI.Background Background => this.background;
        public Footer Footer => this.footer;
        public global::Story.UI.StoryView Story => this.storyView;

        //--- Function ---

        public void ReceiverEnable(bool value)
        {
            this.receiver.SetActive(value);
        }

        public Vector3 ViewportPoint(Transform trans) 
        {
            return this.uiCamera.WorldToViewportPoint(trans.position);
        }
    }

}
