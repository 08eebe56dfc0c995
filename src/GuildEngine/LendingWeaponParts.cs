/*
 * Shows a lent weapon's face image. A click asks whether to cancel the lending. On confirmation it
 * calls the cancel API under a loading overlay, then removes the weapon from the lend-weapon UI
 * and shows a confirmation. Setup must run first so the user weapon id is set.
 */
using DG.Tweening;
using Global;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace GuildEngine
{
    public class LendingWeaponParts : MonoBehaviour
    {
        [SerializeField]
        private RawImage face;

        private int _userWeaponId;

        public void Setup(Model.GuildLendingUserWeapon weapon, Texture2D texture)
        {
            _userWeaponId = weapon.user_weapon.id;
            face.texture = texture;
            face.SetNativeSize();
        }

        public void OnPartsClick()
        {
            Nordatro.SceneFront.TryShowSelect("貸し出しを解除しますか？",
            									(flag) =>
            									{
                									// Only a true answer proceeds. The loading overlay
                									// is hidden only inside the API callback.
                									if (flag)
                									{
							                            Nordatro.SceneFront.TryShowLoading(true, true);
							                            ApiCall.CancelGuildLendingUserWeapon(_userWeaponId, (res) =>
							                            {
							                                Nordatro.SceneFront.TryShowLoading(false, true);
							                                SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.DestroyWeapon(_userWeaponId);
							                                Nordatro.SceneFront.TryShowConfirm("貸し出しを解除しました", null);
							                            });
                									}
            									});
        }
    }
}
