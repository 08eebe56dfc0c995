/*
 * Serial list panel: it sets the banner from the part textures and sizes the recycling scroll to
 * the number of serials. LoadParts and SetSerialData must have run before Setup, as ActionLoad
 * arranges.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace InviteSerial.UI
{
    public class UISerials : MonoBehaviour
    {
        [SerializeField] private RawImage banner = null;
        [SerializeField] private ReuseScroll reuseScroll = null;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            banner.texture = InviteSerialManager.Asset.FindParts("banner_invite_top");
            banner.SetNativeSize();

            reuseScroll.InitPanel();
            // Each row is then filled by SerialParts.UpdateItem with its index.
            reuseScroll.Setup(InviteSerialManager.Data.UserSerials.Length, 0);
        }
    }
}
