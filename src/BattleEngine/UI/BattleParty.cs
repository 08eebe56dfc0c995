/*
 * Holds the party's Partner slots and the blaze soul. NonPlayerInactive hides only the slots with
 * no player; Reset clears and hides every slot.
 */
namespace BattleEngine.UI
{
	using UnityEngine;
	
	public class BattleParty : MonoBehaviour
	{
		[SerializeField] Partner[] partners = null;
		[SerializeField] BlazeSoul blazeSoul = null;
		
		/// <summary>
		/// Reads the array directly, so an out-of-range index throws.
		/// </summary>
		public Partner this[int i] { get { return partners[i]; }}
		public BlazeSoul BlazeSoul { get { return blazeSoul; }}
		public void SetActive(bool value) { gameObject.SetActive(value); }

		/// <summary>
		/// プレイヤーが入ってない仲間の表示を消去
		/// </summary>
		public void NonPlayerInactive()
		{
			foreach(Partner partner in partners) { if(partner.Player == null) { partner.SetActive(false); }}
		}

		public void Reset()
		{
			foreach(Partner partner in partners)
			{
				partner.Reset();
				partner.SetActive(false);
			}
		}
	}
}
