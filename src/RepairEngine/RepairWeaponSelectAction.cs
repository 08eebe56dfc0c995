/*
 * Scene-graph state for picking a weapon to repair. On entry it enables the slide area collider,
 * scroll camera and fade texture, hides the shop header, shows and sets up the sort buttons and
 * hides the loading overlay. On stop it tweens the objects window closed with no follow-up.
 */
using Nordatro;
using UnityEngine;

namespace RepairEngine
{
    [global::LegacyNodeCanvas.Category("Repair")]
    public class RepairWeaponSelectAction : global::LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<RepairMaker>.Instance.SlideAreaColliderEnable(true);
            SingletonMonoBehaviour<RepairMaker>.Instance.ScrollCameraActive(true);
            SingletonMonoBehaviour<RepairMaker>.Instance.FadeTextureEnable(true);
            SingletonMonoBehaviour<RepairMaker>.Instance.ShopHeaderEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.sortButtonEnable(true);
            SingletonMonoBehaviour<RepairMaker>.Instance.SetupSortButton();
            SceneFront.TryShowLoading(false, true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<RepairMaker>.Instance.ObjectsWindowTween(false, () => { });
        }
    }
}
