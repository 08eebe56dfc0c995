/*
 * Component that holds a deck sequence and a slot position as public, Inspector-editable fields.
 */
using UnityEngine;

namespace Menu
{
	/// <summary>
	/// ２フレームある武器リストの親が持つクラス
	/// </summary>
	public class PartyParent : MonoBehaviour
	{
		public int deckSequence;
		public int position;
		int weaponCount;
		int partnerCount;

		void OnClick ()
		{
		}
	}
}
