/*
 * Gathers the battle screen's sub-components, assigned in the Inspector, and exposes each through
 * a read-only property, so other code reaches spawners, route, curtain, menus and effects through
 * this one object.
 */
namespace BattleEngine.UI
{
	using UnityEngine;
	using BattleEngine.State;
	
	public class BattleField : MonoBehaviour
	{
		[SerializeField] RectTransform selfTrans;
		
		[SerializeField, Space(10)] CanvasBG canvasBG;
		
		[SerializeField] FighterMaker fighterMaker;
		[SerializeField] EnemyMaker enemyMaker;
		[SerializeField] EnemySpecial enemySpecial;
		[SerializeField] DamageSpawner damageSpawner;
		[SerializeField] EffectSpawner effectSpawner;
		[SerializeField] BattleMover battleMover;
		[SerializeField] BattleShaker battleShaker;
		[SerializeField] BattleWeaponGirls weaponGirls;
		[SerializeField] BattleCurtain battleCurtain;
		[SerializeField] PlayerAttention playerAttention;
		[SerializeField] BattleResult battleResult;
		[SerializeField] BattleRoute battleRoute;
		[SerializeField] BoostCutin boostCutin;
		[SerializeField] MultiBattle battleMulti;
		[SerializeField] MultiBattle battleHelp;

		[SerializeField] ActionName actionName;
		[SerializeField] BlazeEffect blazeEffect;
		[SerializeField] TargetMarker targetMarker;

		public void SetActive(bool value) { gameObject.SetActive(value); }

		/// <summary>
		/// The rect is selfTrans's local rect, so its size follows that transform's layout.
		/// </summary>
		public Rect FieldRect { get { return selfTrans.rect; }}
		public CanvasBG CanvasBG { get { return canvasBG; }}
		public FighterMaker FighterMaker { get { return fighterMaker; }}
		public EnemyMaker EnemyMaker { get { return enemyMaker; }}
		public EnemySpecial EnemySpecial { get { return enemySpecial; }}
		public DamageSpawner Damage { get { return damageSpawner; }}
		public EffectSpawner Effect { get { return effectSpawner; }}
		public BattleMover Mover { get { return battleMover; }}
		public BattleShaker Shaker { get { return battleShaker; }}
		public BattleWeaponGirls WeaponGirls { get { return weaponGirls; }}
		public BattleCurtain Curtain { get { return battleCurtain; }}
		public PlayerAttention PlayerAtt { get { return playerAttention; }}
		public BattleResult Result { get { return battleResult; }}
		public BattleRoute Route { get { return battleRoute; }}
		public BoostCutin BoostCutin { get { return boostCutin; }}
		/// <summary>
		/// Multi and Help share the MultiBattle type but are separate serialized instances.
		/// </summary>
		public MultiBattle Multi { get { return battleMulti; }}
		public MultiBattle Help { get { return battleHelp; }}

		public ActionName ActionName { get { return actionName; }}
		public BlazeEffect BlazeEffect { get { return blazeEffect; }}
		public TargetMarker TargetMarker { get { return targetMarker; }}
	}
}
