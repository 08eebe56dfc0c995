/*
 * Root of the store screen. It collects the inspector references to the title bar, back button,
 * confirm sheet and shop list and exposes them read-only.
 */
using UnityEngine;

namespace PurchaseEngine
{
    /// <summary>
    /// ストア画面の制御を行います。
    /// 構造物のインスペクターを上部に記載することで、参照を明確に分けられる。
    /// </summary>
    public class UserInterface : MonoBehaviour
    {
        [SerializeField]
        TopicPath topicPath;
        [SerializeField]
        BackButton backButton;
        [SerializeField]
        UIConfirm confirm;
        [SerializeField]
        UIShop shop;

        Transform _transform;
        /// <summary>
        /// The Transform is looked up on first access and cached after that.
        /// </summary>
        public Transform Transform { get { return _transform ?? (_transform = transform); } }
        public TopicPath TopicPath { get { return topicPath; } }
        public BackButton BackButton { get { return backButton; } }
        public UIConfirm Confirm { get { return confirm; } }
        public UIShop Shop { get { return shop; } }
    }
}
