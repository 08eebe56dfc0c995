using UnityEngine;
using Nordatro;

namespace BattleEngine.UI
{
	/// <summary>
	/// 敵を作る: clones the enemy prefab at the enemy's spawn position, dresses its bone, gives it
	/// its state machine, and marks it made. Tapping a made enemy makes it the target.
	/// </summary>
	public class EnemyMaker : MonoBehaviour
	{
		[SerializeField] Prefab adversarialPrefab;
		[SerializeField] RectTransform parent;
		[SerializeField, Space(10)] AnimationCurve stepInCurveX;
		[SerializeField] AnimationCurve stepInCurveY;

		/// <summary>
		/// The eases of the step in (and of the runaway, which takes the same path back): X moves
		/// to the step position, Y rises and comes down again.
		/// </summary>
		public AnimationCurve StepInCurveX { get { return stepInCurveX; } }
		public AnimationCurve StepInCurveY { get { return stepInCurveY; } }

		public void SetActive(bool value) { gameObject.SetActive(value); }

		public Adversarial Make(Enemy enemy)
		{
			EnemyData data = enemy.Data;
			BattleAsset asset = BattleManager.Asset;

			Transform root = parent != null ? parent : transform;
			GameObject obj = adversarialPrefab.CloneAsChildren(root, CloneMode.FollowParent);
			var adversarial = obj.GetComponent<Adversarial>();

			// An enemy NPC wears a weapon girl's motion with its own atlas; any other enemy is its
			// own motion.
			if (data.IsEnemyNPC)
			{
				adversarial.Bone.Setup(asset.EnemyMotion((int)data.MotionId),
					asset.EnemyNPC((int)data.NpcId),
					asset.WeaponAtlas((int)data.WeaponId),
					enemy.AddUserTriggerEvent);
			}
			else
			{
				adversarial.Bone.Setup(asset.EnemyObject((int)data.ImageId), null, null, enemy.AddUserTriggerEvent);
			}
			foreach (Transform t in obj.GetComponentsInChildren<Transform>(true)) { t.gameObject.layer = this.gameObject.layer; }

			var canvas = GetComponentInParent<Canvas>();
			if (canvas != null && adversarial.Bone.Renderer != null)
			{
				adversarial.Bone.Renderer.sortingLayerID = canvas.sortingLayerID;
				adversarial.Bone.Renderer.sortingOrder = canvas.sortingOrder + 1 + (int)data.SortOrder;
			}

			adversarial.Transform.localPosition = data.MakePosition;
			adversarial.SetScale((float)data.ScaleSize);
			adversarial.TopPriorityAction = () =>
			{
				// A tapped enemy becomes the fixed target.
				if (!enemy.IsTargetAttack()) { return; }
				BattleManager.UI.Root.Control.EnemyHP.EnableRandomTarget(false);
				BattleManager.Data.Wave.StrikeTroop.TopPriority(enemy);
			};

			enemy.UIAdversarial = adversarial;
			enemy.State = BattleManager.BattleFSM.CreateEnemy(enemy);
			data.IsMade = true;

			adversarial.PlayWaitRandom();
			return adversarial;
		}
	}
}
