/*
 * Plain holder pairing a sprite with a boolean old flag.
 */
using UnityEngine;

namespace AssetLoad
{
	public class IconCache
	{
		public bool old;

		public Sprite sprite;
	}
}
