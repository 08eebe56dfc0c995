/*
 * Confirmation dialog for entering a quest by spending an item. Setup fills the message, the held
 * and required counts and both icons, and greys out and marks the submit button when stock is
 * short. Either button starts the close animation and reports the choice to the callback. Update
 * deactivates the object once the Hide state has played through.
 */
namespace EventQuestEngine.UI
{
    using Global.UI;
    using Model;
    using UnityEngine;
    using Material = UnityEngine.Material;
    using UnityEngine.UI;

    /// <summary>
    /// アイテム使用の確認.
    /// </summary>
    public class ItemConfirm : MonoBehaviour
    {
        /// <summary>
        /// {0} receives the item name.
        /// </summary>
        private const string format = "このクエストは「{0}」を\n使うことで挑戦できます。\n※魔力は消費しません。";

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Text message;

        [SerializeField]
        private Text confirm;

        [SerializeField]
        private Text stockCount;

        [SerializeField]
        private Text requireCount;

        [SerializeField]
        private Image stackItem;

        [SerializeField]
        private Image requireItem;

        [SerializeField]
        private ButtonEvent submit;

        [SerializeField]
        private Material grayscale;

        /// <summary>
        /// Read every frame from layer 0 so the dialog can switch itself off after the Hide
        /// animation.
        /// </summary>
        private AnimatorStateInfo info;

        private System.Action<bool> onAction;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 when the state's clip has played once, so the object turns
            // off at the end of Hide.
            if (info.IsName("Hide") && 1f <= info.normalizedTime)
            {
                SetActive(false);
            }
        }

        /// <summary>
        /// 有効の切り替え.
        /// </summary>
        /// <param name="value">Value.</param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="stock">Stock.</param>
        /// <param name="action">Action.</param>
        public void Setup(ItemQuantity item, int stock, System.Action<bool> action)
        {
            // The callback is replaced on each Setup, so only the latest caller hears the result.
            onAction = action;
            message.text = string.Format(format, item.item_name);
            stockCount.text = stock.ToString();
            requireCount.text = item.quantity.ToString();

            stackItem.sprite = AssetLoad.ItemIcon.GetIcon(item.item_id);
            stackItem.SetNativeSize();

            // Both images use the same item's icon, one beside the held count and one beside the
            // required count.
            requireItem.sprite = AssetLoad.ItemIcon.GetIcon(item.item_id);
            requireItem.SetNativeSize();

            // 所持数不足.
            bool isFail = stock <= 0 || stock < item.quantity;

            // メッセージ.
            confirm.text = !isFail ? "クエストに出撃しますか？" : "アイテムが不足しています。";

            // グレースケール.
            submit.SetMaterial(!isFail ? null : grayscale);
            // isFail holds when stock is zero or less (even if zero are required) or when stock is
            // below the requirement. For example, stock 2 for quantity 3 fails, while stock 3 for
            // quantity 3 passes with a null material and no taboo mark.
            submit.SetTaboo(isFail);
        }

        /// <summary>
        /// キャンセルボタン.
        /// </summary>
        public void OnCancel()
        {
            animator.SetBool("IsClose", true);
            if (onAction != null)
            {
                // The callback runs right after the close request, before the Hide animation has
                // played.
                onAction(false);
            }
        }

        /// <summary>
        /// 出発ボタン.
        /// </summary>
        public void OnSubmit()
        {
            animator.SetBool("IsClose", true);
            if (onAction != null)
            {
                onAction(true);
            }
        }
    }
}
