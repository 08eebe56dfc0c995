/*
 * Loads a partner's character portrait and the normal and damaged weapon textures at native size.
 * It then shows whichever weapon texture matches the weapon's break state, and Switch toggles
 * between the two afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class PartnerThumbnail : MonoBehaviour
	{	
		[SerializeField] private RawImage character;
		[SerializeField] private RawImage normal;
		[SerializeField] private RawImage damage;

		//================================================================================
		//ゲージテクスチャロード
		public void Setup(Player player)
		{
			//キャラクター
			var textureId = (int)player.Data.TextureId;
			character.gameObject.SetActive(true);
			character.texture = BattleManager.Asset.PartnerBattle(textureId);
			character.SetNativeSize();

			//武器
			var weaponId = (int)player.Data.Weapon.Data.WeaponId;
			normal.gameObject.SetActive(true);
			normal.texture = BattleManager.Asset.WeaponStandSB(weaponId);
			normal.SetNativeSize();

			damage.gameObject.SetActive(true);
			damage.texture = BattleManager.Asset.WeaponDamageSB(weaponId);
			damage.SetNativeSize();
	
			Switch(player.Data.Weapon.Data.IsBreak);
		}

		//================================================================================
		//画像切替
		public void Switch(bool isDamage)
		{
			// Exactly one of the two weapon images is active after each call.
			normal.gameObject.SetActive(!isDamage);
			damage.gameObject.SetActive(isDamage);
		}
	}
}
