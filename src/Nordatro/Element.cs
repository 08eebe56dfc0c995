/*
 * Serializable wrapper around an ElementType, built from the enum or its integer id, that gives an
 * icon sprite name and a compatibility score.
 */
using System;
using UnityEngine;
namespace Nordatro
{
	[Serializable]
	public class Element
	{
		[SerializeField] 
		private ElementType type;
		public Element(ElementType type)
		{
			this.type = type;
		}

		public Element(int id)
		{
			type = GetType(id); 
		}

		public static ElementType GetType(int id)
		{
			return (ElementType) id;
		}

		public ElementType Type
		{
			get
			{
				return type;
			}
		}

		public string SpriteName
		{
			get
			{
				// Example: a type whose value is 3 gives "icon_element_3".
				return "icon_element_" + (int)type;
			}
		}

		/// <summary>
		/// Returns -1 when other is this element's weak type, 1 when it is its strong type, and 0
		/// otherwise.
		/// </summary>
		public int Compatibility(Element other)
		{
			if(type.WeakType() == other.type) return -1;
			if(type.StrongType() == other.type) return 1;
			return 0;
		}
	}
}
