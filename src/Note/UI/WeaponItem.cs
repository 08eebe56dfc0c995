/*
 * One reusable weapon list cell. UpdateItem looks up the weapon at a position in SortWeaponIds,
 * queues its face image and sets up the parts. UpdateImage, polled by WeaponList, sets the face
 * once it is ready. A click chooses the weapon and a long press opens its status.
 */
using Global.UI;
using Nordatro;
using UnityEngine;
using NoteManager = Note.NoteManager;
using SoundController = Nordatro.SoundController;

namespace Note.UI
{
    public class WeaponItem : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        private WeaponParts parts;
        private Model.UserWeapon uWeapon;
        private bool finished;

        public void UpdateItem(int count)
        {
            // count must be below the length of SortWeaponIds, because it is used as an index
            // directly.
            int id = NoteManager.Data.SortWeaponIds[count];
            uWeapon = NoteManager.Data.GetUserWeapon(id);
            NoteManager.Asset.LoadGirlsFace(uWeapon);
            parts.Setup(uWeapon);
            finished = false;
            UpdateImage(false);
        }

        public void SetScrollView(UIScrollView scrollView)
        {
            parts.SetScrollView(scrollView);
            parts.EnableClick(true);
            parts.onClick = OnClickAction;
            parts.onLongPress = OnWeaponStatus;
        }

        public void UpdateImage(bool tween = true)
        {
            if (finished || uWeapon == null)
            {
                return;
            }

            // SetFace's result becomes finished, so a face that has not loaded yet is tried again
            // on the next call.
            finished = parts.SetFace(NoteManager.Asset.GetWeaponM1(uWeapon), tween);
        }

        public void OnClickAction()
        {
            SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            // A tap stores the weapon's weapon_id as ChangeWeaponId.
            NoteManager.State.ChangeWeaponId = uWeapon.weapon_id;
        }

        public void OnWeaponStatus()
        {
            SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            WeaponStatus.StatusManager.Show(uWeapon);
        }
    }
}
