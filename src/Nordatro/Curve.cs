/*
 * Holds shared AnimationCurves set on one asset and hands each out through a static property. The
 * asset named "CurveData" is loaded from Resources on first use and kept in a static field.
 */
namespace Nordatro
{
	using UnityEngine;

	public class Curve : ScriptableObject
	{
		static Curve	instance							;
		/// <summary>
		/// Reloads whenever the field compares as null, which with Unity objects includes a
		/// destroyed asset; if no such asset exists, every property throws NullReferenceException.
		/// </summary>
		static Curve Instance	{ get { return instance = instance != null ? instance : Resources.Load( "CurveData", typeof(Curve) ) as Curve; } }

		/// <summary>
		/// Inspector header meaning "for pop-up display of damage and the like"; covers both spawn
		/// curves.
		/// </summary>
		[SerializeField, Header("ダメージ等のポップ表示用")]
		AnimationCurve	spawnMoveEase	;
		public static AnimationCurve SpawnMoveEase		{ get { return Instance.spawnMoveEase; } }
		
		[SerializeField]
		AnimationCurve	spawnAlphaEase	;
		public static AnimationCurve SpawnAlphaEase		{ get { return Instance.spawnAlphaEase; } }
		
		[SerializeField, Header("アイテムドロップ")]
		AnimationCurve	dropBoundEase	;
		public static AnimationCurve DropBoundEase		{ get { return Instance.dropBoundEase; } }

		/// <summary>
		/// Header meaning "player motion in battle"; covers jump-in, jump-out and move curves.
		/// </summary>
		[SerializeField, Header("バトルのプレイヤーモーション")]
		AnimationCurve	playerJumpInHeight	;
		public static AnimationCurve PlayerJumpInHeight		{ get { return Instance.playerJumpInHeight; } }

		[SerializeField]
		AnimationCurve	playerJumpInWidth	;
		public static AnimationCurve PlayerJumpInWidth		{ get { return Instance.playerJumpInWidth; } }


		[SerializeField]
		AnimationCurve	playerJumpOutHeight	;
		public static AnimationCurve PlayerJumpOutHeight	{ get { return Instance.playerJumpOutHeight; } }

		[SerializeField]
		AnimationCurve	playerJumpOutWidth	;
		public static AnimationCurve PlayerJumpOutWidth		{ get { return Instance.playerJumpOutWidth; } }

		[SerializeField]
		AnimationCurve	playerMoveCurve	;
		public static AnimationCurve PlayerMoveCurve		{ get { return Instance.playerMoveCurve; } }


		/// <summary>
		/// Header meaning "enemy guard frame in battle".
		/// </summary>
		[SerializeField, Header("バトルの敵ガードフレーム")]
		AnimationCurve	enemyGuardFlamePurge	;
		public static AnimationCurve EnemyGuardFlamePurge	{ get { return Instance.enemyGuardFlamePurge; } }

		[SerializeField]
		AnimationCurve	enemyGuardFlameLock	;
		public static AnimationCurve EnemyGuardFlameLock	{ get { return Instance.enemyGuardFlameLock; } }

		/// <summary>
		/// Header meaning "number count-up in battle".
		/// </summary>
		[SerializeField, Header("バトルの数値カウントアップ")]
		AnimationCurve	battleAttackCombo			;
		public static AnimationCurve BattleAttackCombo	{ get { return Instance.battleAttackCombo; } }
		
		/// <summary>
		/// Header meaning "curve used for the Scale of the reinforcement effect".
		/// </summary>
		[SerializeField, Header("強化演出のScaleに使うカーブ")]
		AnimationCurve	reinforceEffect			;
		public static AnimationCurve ReinforceEffect	{ get { return Instance.reinforceEffect; } }

		/// <summary>
		/// Header meaning "for slow-motion effects in battle".
		/// </summary>
		[SerializeField, Header("バトルのスロー演出用")]
		AnimationCurve	battleFinishSlow					;
		public static AnimationCurve BattleFinishSlow		{ get { return Instance.battleFinishSlow; } }
	}

}
