/*
 * Holds the weapon girl portraits. The indexer reads the array directly, and Clear empties and
 * hides each one.
 */
using UnityEngine;

namespace BattleEngine.UI
{
	public class BattleWeaponGirls : MonoBehaviour
	{
		[SerializeField] BattleWeaponGirl[] girls;
		
		public BattleWeaponGirl this[int i] { get { return girls[i]; }}
		
		public void Clear()
		{
			foreach(BattleWeaponGirl girl in girls)
			{
				girl.Clear();
			}
		}
	}
}
