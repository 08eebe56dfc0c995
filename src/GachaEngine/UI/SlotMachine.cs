/*
 * A slot-draw panel: Setup copies the owned item quantity, per-draw cost and contents text from
 * the model, fills labels and icons, then Refresh clamps the chosen draw count and greys out
 * buttons that cannot act. The plus and minus buttons go through AddCount, and every change is
 * written to GachaScene.State.SlotCount, so the count is already in shared state when OnDraw sends
 * the SlotDraw event. Close starts the Animator's hide transition, and Update deactivates the
 * object once the Hide state has played through.
 */
using Global;
using Global.UI;
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace GachaEngine.UI
{
    public class SlotMachine : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Text slotName;
        [SerializeField]
        private Text itemQuantity;
        [SerializeField]
        private Text itemUseCount;
        [SerializeField]
        private Text slotCount;
        [SerializeField]
        private Image itemIcon;
        [SerializeField]
        private Image useIcon;
        [SerializeField]
        private Image slotIcon;

        [SerializeField]
        private ButtonEvent increment1;
        [SerializeField]
        private ButtonEvent increment5;
        [SerializeField]
        private ButtonEvent decrement1;
        [SerializeField]
        private ButtonEvent decrement5;
        [SerializeField]
        private ButtonEvent resetButton;
        [SerializeField]
        private ButtonEvent maxButton;
        [SerializeField]
        private ButtonEvent submitButton;

        [SerializeField]
        private UnityEngine.Material grayscale;
        [SerializeField]
        private Animator slotAnim;

        /// <summary>
        /// Owned quantity of the cost item, set by Setup; together with cost it bounds how many
        /// draws can be chosen.
        /// </summary>
        int quantity;
        /// <summary>
        /// Draws currently selected; Refresh keeps it between 0 and the computed maximum.
        /// </summary>
        int counter;
        int cost;
        string contents;
        AnimatorStateInfo info;

        /// <summary>
        /// Polls the main Animator each frame; normalizedTime reaching 1 in Hide means the hide
        /// clip has played once, so the panel turns itself off.
        /// </summary>
        private void Update()
        {
            this.info = animator.GetCurrentAnimatorStateInfo(0);

            if (this.info.IsName("Hide") && 1f <= this.info.normalizedTime)
            {
                this.SetActive(false);
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Close()
        {
            // Skips setting the parameter when the Animator is inactive, such as when the panel is
            // already hidden.
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("IsClose", true);
            }
        }

        public void Setup(Model.SlotMachine slot, UserItem uItem)
        {
            quantity = uItem.quantity;
            cost = slot.cost.quantity;
            // Reset on every Setup, so a reopened panel starts with no draws selected.
            counter = 0;
            contents = slot.contents_text;
            slotName.text = slot.name;
            this.itemQuantity.text = string.Format("x{0:#,0}", quantity);
            // Both icons show the cost item; SetNativeSize resizes each Image to its new sprite.
            this.itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(slot.cost.item_id);
            itemIcon.SetNativeSize();
            this.useIcon.sprite = AssetLoad.ItemIcon.GetIcon(slot.cost.item_id);
            useIcon.SetNativeSize();
            this.slotIcon.sprite = GachaScene.Asset.SlotIcon("slot_" + slot.id);
            this.slotIcon.SetNativeSize();

            this.Refresh();
        }

        /// <summary>
        /// value is negative for the minus buttons; the raw sum can leave the valid range, and
        /// Refresh clamps it before it is shown.
        /// </summary>
        public void AddCount(int value)
        {
            this.counter += value;
            Refresh();

            // Zero counts as a decrease here, so AddCount(0) plays Minus.
            if (0 < value)
            {
                slotAnim.Play("Plus", 0, 0);
            }
            else
            {
                slotAnim.Play("Minus", 0, 0);
            }
        }

        private void Refresh()
        {
            // Maximum draws is how many times the cost fits into the owned quantity, capped at 20;
            // quantity 250 with cost 30 gives 250/30 = 8, while quantity 1000 with cost 30 gives
            // 33, clamped to 20.
            int max = Mathf.Clamp(this.quantity / this.cost, 0, 20);
            this.counter = Mathf.Clamp(this.counter, 0, max);
            GachaScene.State.SlotCount = counter;

            // This local shadows the cost field: it is the total item spend for the selected
            // count, e.g. 8 × 30 = 240, shown as "240".
            int cost = this.counter * this.cost;
            this.slotCount.text = this.counter.ToString();
            this.itemUseCount.text = string.Format("{0:#,0}", cost);

            // With nothing selected, decrement, reset and submit are disabled and greyed; a null
            // material restores the default look.
            if (0 < counter)
            {
                decrement1.SetTaboo(false);
                decrement1.SetMaterial(null);
                decrement5.SetTaboo(false);
                decrement5.SetMaterial(null);
                resetButton.SetTaboo(false);
                resetButton.SetMaterial(null);
                submitButton.SetTaboo(false);
                submitButton.SetMaterial(null);
            }
            else
            {
                decrement1.SetTaboo(true);
                decrement1.SetMaterial(grayscale);
                decrement5.SetTaboo(true);
                decrement5.SetMaterial(grayscale);
                resetButton.SetTaboo(true);
                resetButton.SetMaterial(grayscale);
                submitButton.SetTaboo(true);
                submitButton.SetMaterial(grayscale);
            }

            // At the maximum, the increase and max buttons are disabled; when the maximum is 0,
            // both groups end up disabled.
            if (counter < max)
            {
                increment1.SetTaboo(false);
                increment1.SetMaterial(null);
                increment5.SetTaboo(false);
                increment5.SetMaterial(null);
                maxButton.SetTaboo(false);
                maxButton.SetMaterial(null);
            }
            else
            {
                increment1.SetTaboo(true);
                increment1.SetMaterial(grayscale);
                increment5.SetTaboo(true);
                increment5.SetMaterial(grayscale);
                maxButton.SetTaboo(true);
                maxButton.SetMaterial(grayscale);
            }
        }

        public void OnContents()
        {
            GachaScene.UIFront.SlotDetail.SetActive(true);
            GachaScene.UIFront.SlotDetail.Setup(contents);
        }

        public void OnDraw()
        {
            GachaScene.State.SendEvent(GachaEngine.Task.GachaSendKey.SlotDraw);
        }

        /// <summary>
        /// Only clears the selected slot id in shared state; no animation is started here.
        /// </summary>
        public void OnBack()
        {
            GachaScene.State.SlotId = 0;
        }
    }
}
