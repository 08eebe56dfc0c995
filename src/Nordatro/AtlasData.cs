/*
 * Finds sprites by name, indexing the serialized array into a dictionary on the first lookup; an
 * unknown name returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Nordatro
{
	public class AtlasData : ScriptableObject
	{	
		public Sprite[]	sprites;
		
		Dictionary<string, Sprite>	cash;
		
		public Sprite FindSprite(string name)
		{
			if(cash == null){
				cash = sprites.ToDictionary(s => s.name, s => s);
			}
			Sprite sp;
			cash.TryGetValue(name, out sp);
			return sp;
		}
	}
}
