/*
 * Holds serialized references to one entry's sprites and face object; nothing in this class reads
 * them.
 */
using UnityEngine;
using SharedData;
using Nordatro;
using FormationEngine;

namespace CollectionEngine
{
	public class CollectionWeapon : MonoBehaviour
	{
		[SerializeField]
		private UI2DSprite memory;
		[SerializeField]
		private UI2DSprite rarity;
		[SerializeField]
		private UI2DSprite remodel;
		[SerializeField]
		private UI2DSprite ungained;
		[SerializeField]
		private GameObject face;
		[SerializeField]
		private UI2DSprite frame;
	}
}
