/*
 * Sample IReuseItem whose UpdateItem ignores the index and does nothing.
 */
using UnityEngine;

namespace Nordatro.Sample
{
	public class ReuseItem : MonoBehaviour, IReuseItem
	{
		public void UpdateItem(int count)
		{
			
		}
	}
}
