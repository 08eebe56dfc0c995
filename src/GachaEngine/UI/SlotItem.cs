/*
 * One row of the slot-machine list, filled by the reusable scroll through UpdateItem with a
 * machine's index in GachaScene.State.SlotList. It shows the name, description, cost quantity and
 * icons, and keeps the machine id so OnSlot can store it as the selected SlotId that ActionSlot
 * reads.
 */
namespace GachaEngine.UI
{
    using Nordatro;
    using Model;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class SlotItem : MonoBehaviour, IReuseItem
    {
        [SerializeField] private UI.Image slotIcon;
        [SerializeField] private UI.Image itemIcon;
        [SerializeField] private UI.Text slotName;
        [SerializeField] private UI.Text description;
        [SerializeField] private UI.Text itemCount;

        int slotId;

        public void UpdateItem(int count)
        {
            // count is a position in slot_machines, not a machine id.
            Setup(GachaScene.State.SlotList.slot_machines[count]);
        }

        public void Setup(Model.SlotMachine slot)
        {
            slotId = slot.id;
            slotName.text = slot.name;
            description.text = slot.description;
            itemCount.text = "x" + slot.cost.quantity;

            // The icon key is built from the machine id, so id 7 looks up "slot_7_l".
            slotIcon.sprite = GachaScene.Asset.SlotIcon("slot_" + slot.id + "_l");
            slotIcon.SetNativeSize();

            itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(slot.cost.item_id);
            itemIcon.SetNativeSize();
        }

        public void OnSlot()
        {
            GachaScene.State.SlotId = slotId;
        }
    }
}
