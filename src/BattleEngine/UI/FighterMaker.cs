using UnityEngine;
using Nordatro;

namespace BattleEngine.UI
{
	/// <summary>
	/// プレイヤーの戦闘モーションを作る: clones the fighter prefab into this field and dresses its
	/// bone with the loaded motion, the partner's atlas and the weapon's atlas.
	/// </summary>
	public class FighterMaker : MonoBehaviour
	{
		[SerializeField] Prefab fighterPrefab;
		[SerializeField] RectTransform parent;

		public void SetActive(bool value) { gameObject.SetActive(value); }

		public Fighter Make(Player player)
		{
			Transform root = parent != null ? parent : transform;
			GameObject motion = fighterPrefab.CloneAsChildren(root, CloneMode.FollowParent);
			motion.transform.localScale = Vector3.one;
			motion.transform.localPosition = Vector3.zero;

			WeaponData weapon = player.Data.Weapon.Data;
			BattleAsset asset = BattleManager.Asset;

			var bone = motion.GetComponent<FighterBone>();
			bone.Setup(asset.MotionObject((int)weapon.AttackMotionId),
				asset.PartnerAtlas((int)player.Data.TextureId),
				asset.WeaponAtlas((int)weapon.WeaponId),
				player.AddUserTriggerEvent,
				null);
			foreach (Transform t in motion.GetComponentsInChildren<Transform>(true)) { t.gameObject.layer = this.gameObject.layer; }

			// The renderer draws just above the battle canvas.
			var canvas = GetComponentInParent<Canvas>();
			if (canvas != null && bone.Renderer != null)
			{
				bone.Renderer.sortingLayerID = canvas.sortingLayerID;
				bone.Renderer.sortingOrder = canvas.sortingOrder + 1;
			}

			var fighter = motion.GetComponent<Fighter>();
			fighter.SetBoundsSize();
			float speed = (float)weapon.MotionSpeed;
			fighter.SetAttackSpeed(speed, speed, speed);
			fighter.SetActive(false);
			return fighter;
		}
	}
}
