/*
 * Builds a row of page dots by cloning a prefab under this transform, then lights the dot whose
 * number or name matches. Both Setup overloads clear old dots first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Nordatro.UI
{
	public class ScrollPosition : MonoBehaviour
	{
		[SerializeField]Prefab			prefab	= null;
		[SerializeField]List<ScrollDot>	dots	= null;
		
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}
		
		public void Setup(int[] numbers)
		{
			Clear();
			foreach(int num in numbers)
			{
				Add(num);
			}
		}
		
		public void Setup(string[] names)
		{
			Clear();
			foreach(string name in names)
			{
				Add(name);
			}
		}
		
		/// <summary>
		/// Dots added by name keep Number 0, so ActiveNumber(0) also lights them.
		/// </summary>
		public ScrollDot Add(int number)
		{
			var dot = Add(number.ToString());
			dot.Number = number;
			return dot;
		}
		
		public ScrollDot Add(string name)
		{
			var obj = prefab.CloneAsChildren(transform, CloneMode.FollowParent);
			obj.transform.localScale = Vector3.one;
			var dot = obj.GetComponent<ScrollDot>();
			// Sets the GameObject's name, which ActiveName compares against.
			dot.name = name;
			dots.Add(dot);
			return dot;
		}
		
		public void ActiveNumber(int num)
		{
			foreach(var dot in dots)
			{
				dot.SetActiveDot(dot.Number == num);
			}
		}
		
		public void ActiveName(string name)
		{
			foreach(var dot in dots)
			{
				dot.SetActiveDot(dot.name == name);
			}
		}
		
		/// <summary>
		/// Destroy takes effect at the end of the frame, so old children linger briefly, but dots
		/// is emptied at once.
		/// </summary>
		public void Clear()
		{
			foreach(Transform trList in transform)
			{
				Destroy(trList.gameObject);	
			}
			dots.Clear();
		}
	}
}
