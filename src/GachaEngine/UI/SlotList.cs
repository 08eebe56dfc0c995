/*
 * Slot-machine list screen: Setup resets the reusable scroll and sizes it to the machines in
 * GachaScene.State.SlotList, so the list must be loaded first, as ActionSlot's load step does
 * before calling it; OnBack sends the back event to the scene state.
 */
namespace GachaEngine.UI
{
    using Nordatro;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class SlotList : MonoBehaviour
    {
        [SerializeField] private ReuseScroll reuseScroll;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            var list = GachaScene.State.SlotList.slot_machines;
            reuseScroll.InitPanel();
            reuseScroll.Setup(list.Length, 0);
        }

        public void OnBack()
        {
            GachaScene.State.SendEvent(GachaEngine.Task.GachaSendKey.BackEvent);
        }
    }
}
