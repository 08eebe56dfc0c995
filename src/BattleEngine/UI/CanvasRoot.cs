/*
 * Holds the scene's battle UI components, exposes them through read-only properties, and tracks
 * the active player and guard input. Guard state uses three flags: isGuardPress records the latest
 * requested input, isGuardLock freezes guarding, and isGuard is the effective guard, true only
 * while pressed, unlocked, and the weapon has HP and the player is not mezzed. SetActivePlayer
 * should run before BlazeEvent, which reads the player without a null check. Update drops an
 * active guard once either blocking condition appears mid-guard.
 */
using UnityEngine;
using Nordatro;

namespace BattleEngine.UI
{
	public class CanvasRoot : MonoBehaviour
	{
		[SerializeField]
		BattleField battle = null;

		[SerializeField]
		ControlField control = null;

		[SerializeField]
		HeaderBase header = null;

		[SerializeField]
		BattleMenu battleMenu = null;

		[SerializeField]
		ClockCounter clockCounter = null;

		[SerializeField]
		BlazeDriveBase blazeDrive = null;

		[SerializeField]
		CutScene cutScene = null;

		[SerializeField]
		CanvasCurtain canvasCurtain = null;

		[SerializeField]
		DropSpawner dropSpawner = null;

		[SerializeField]
		HitDamage hitDamage = null;

		[SerializeField]
		ResultEvent resultEvent = null;

		[SerializeField]
		ClearItem clearItem = null;

		[SerializeField]
		MultiBonus multiBonus = null;

		[SerializeField]
		MultiAssist multiAssist = null;

		[SerializeField]
		EnemyStatus enemyStatus = null;

		[SerializeField]
		MateriaGrowth materiaGrowth = null;

		Player player;

		bool isGuardLock;
		bool isGuardPress;
		bool isGuard;

		public BattleField Battle { get { return battle; } }
		public ControlField Control { get { return control; } }
		public HeaderBase Header { get { return header; } }
		public BattleMenu Menu { get { return battleMenu; } }
		public ClockCounter ClockCounter { get { return clockCounter; } }
		public BlazeDriveBase BlazeDrive { get { return blazeDrive; } }
		public CutScene CutScene { get { return cutScene; } }
		public CanvasCurtain Curtain { get { return canvasCurtain; } }
		public DropSpawner Drop { get { return dropSpawner; } }

		public HitDamage HitDamage { get { return hitDamage; } }

		public ResultEvent ResultEvent { get { return resultEvent; } }

		public ClearItem ClearItem { get { return clearItem; } }

		public MultiBonus MultiBonus { get { return multiBonus; } }

		public MultiAssist MultiAssist { get { return multiAssist; } }

		public EnemyStatus EnemyStatus { get { return enemyStatus; } }

		public MateriaGrowth MateriaGrowth { get { return materiaGrowth; } }

		public bool IsGuard { get { return isGuard; } }

		void Update()
		{
			// GuardEnable(true) reruns the checks, so either condition turns isGuard off while the
			// guard attention stays shown with its blocked flag.
			if (player != null && isGuard)
			{
				if (player.Data.Weapon.Data.HpEmpty)
				{
					GuardEnable(true);
				}

				if (player.Data.Wait.IsMez)
				{
					GuardEnable(true);
				}
			}
		}

		public void SetActivePlayer(Player player)
		{
			this.player = player;

			BlazeDrive.Setup(player);

			// Reapplies the last pressed state, so a guard held during a player switch carries
			// over to the new player.
			GuardEnable(isGuardPress);
		}

		public void BlazeEvent()
		{
			// Blaze is sent only when the player has reached the blaze point and at least one
			// striking enemy is still alive.
			if (player.IsStrokeBlazePoint() && !BattleManager.Data.Wave.StrikeTroop.IsAllDead)
			{
				player.State.SendEvent(PlayerSendKey.Blaze);
			}
		}

		public void GuardLock(bool value)
		{
			// Locking or unlocking both clear the guard; isGuardPress is kept, but the guard
			// returns only on the next GuardEnable call.
			isGuardLock = value;

			isGuard = false;

			Control.GuardAtt.SetAttention(false, false);
			Control.ScrollBG.GuardColor(false);
		}

		public void GuardEnable(bool value)
		{
			// Stored before the lock check so SetActivePlayer can reapply it later.
			isGuardPress = value;

			if (isGuardLock)
			{
				return;
			}

			if (value)
			{
				if (player == null)
				{
					return;
				}

				if (BattleManager.Instance.IsTouchForbid())
				{
					return;
				}

				bool att = player.Data.Weapon.Data.HpEmpty;
				att |= player.Data.Wait.IsMez;
				// Example: weapon HP empty gives att = true, so isGuard stays false, but the
				// attention still shows with its blocked flag and the attempt is logged.
				isGuard = !att;

				Control.GuardAtt.SetAttention(true, att);
				Control.ScrollBG.GuardColor(true);
				int weaponId = player.Data.Weapon.Data.Id;
				BattleManager.Data.Logger.WeaponTryGuardCountUp(weaponId);
			}
			else
			{
				isGuard = false;

				Control.GuardAtt.SetAttention(isGuard, false);
				Control.ScrollBG.GuardColor(isGuard);
			}
		}
	}
}
