/*
 * Shared data and event entry point for the purchase state machine whose owner is assigned here.
 * Store loading fills Diamonds and clears ProductId, and SetProductId records the chosen product.
 * The execution, success, cancel and error actions find the pack with SelectDiamond, and SendEvent
 * drives transitions in the owner FSM.
 */
using UnityEngine;
using Model;
using NodeCanvas.StateMachines;
using NodeCanvas.Framework;
using NodeCanvas.Framework.Internal;

namespace PurchaseEngine
{
	public class PurchaseTask : MonoBehaviour {
		/// <summary>
		/// These must match the state names in the FSM asset; IsWait compares the current state
		/// against StateNameWait.
		/// </summary>
		public const string StateNameWait = "Wait";
		public const string StateNameAgeConfirm = "AgeConfirm";
		public const string StateNameMinorConfirm = "MinorConfirm";
		public const string StateNameWithoutPermission = "WithoutPermission";
		public const string StateNameStoreSale = "StoreSale";

		[SerializeField] private FSMOwner owner = null;
		/// <summary>
		/// Real time of the last SetDiamondPacks call; LoadDeltaTime counts seconds from it, or
		/// from startup if no list has been loaded.
		/// </summary>
		private float loadTime = 0f;

		public DiamondPack[] Diamonds {
			get;
			private set;
		}

		public ApiCall.Generation Generation
		{
			get;
			set;
		}

		public string ProductId {
			get;
			private set;
		}

		public float LoadDeltaTime {
			get {
				return Time.realtimeSinceStartup - loadTime;
			}
		}

		public string Statename {
			get {
				return owner.currentStateName;
			}
		}

		public bool IsWait {
			get {
				return owner.currentStateName == StateNameWait;
			}
		}

		public void SetDiamondPacks(DiamondPackList list)
		{
			loadTime = Time.realtimeSinceStartup;
			Diamonds = list.diamond_packs;
		}

		public DiamondPack SelectDiamond()
		{
			// Returns the first pack whose product_id equals ProductId, or null when none matches.
			return System.Array.Find(Diamonds, (DiamondPack d)=>{
				return d.product_id == ProductId;
			});
		}

		public bool HasProductId()
		{
			return !string.IsNullOrEmpty(ProductId);
		}

		public void SetProductId(string id)
		{
			// Keeps the first id: while one is set, later calls are ignored until ClearProductId
			// runs.
			if (!HasProductId()) {
				ProductId = id;
			}
		}

		public void ClearProductId()
		{
			ProductId = null;
		}

		public void SendEvent(PurchaseSendKey key)
		{
			// Sends a typed event that PurchaseEventCondition instances receive and compare with
			// their sendKey.
			owner.SendEvent<PurchaseSendKey>(null, key);
		}
	}
}
