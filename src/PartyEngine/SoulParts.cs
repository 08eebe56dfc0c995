/*
 * Reusable list item whose UpdateItem takes a row index and does nothing.
 */
using Nordatro;
using Model;
using UnityEngine;

namespace PartyEngine
{
	public class SoulParts : MonoBehaviour, IReuseItem
	{
		public void UpdateItem(int count)
		{
		}
	}
}
