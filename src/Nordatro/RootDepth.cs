/*
 * Gives each unparented root object a free slot number that places it on z around -2000. It also
 * tears down objects marked destroyable over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Nordatro
{
	public class RootDepth : MonoBehaviour
	{
		public bool destroyable;

		int number;
		static HashSet<int> numbers = new HashSet<int>();
		static float center = -2000f;
		static float depth = 15f;

		void Awake()
		{
			number = 1;
			while (true)
			{
				if (!numbers.Contains(number)) break;
				number++;
			}

			var t = this.transform;
			if (t.parent != null)
			{
				// Child objects keep their position and take number 0, which is never registered.
				number = 0;
				return;
			}

			numbers.Add(number);
			var pos = t.position;
			// Slots alternate sides of the center in steps of 15: slot 1 stays at -2000, 2 goes to
			// -1985, 3 to -2015 and 4 to -1970.
			pos.z = (number / 2) * depth * ((number % 2 != 1) ? 1 : -1);
			pos.z += center;
			t.position = pos;
		}
		void OnDestroy() { numbers.Remove(number); }

		public static void AllDestroy(System.Action onFinish)
		{
			Nordatro.Coroutine.Start(SearchAndDestroy(onFinish));
		}

		private static IEnumerator SearchAndDestroy(System.Action onFinish)
		{
			// Deactivation, destruction and asset unloading happen on separate frames; onFinish
			// runs only after the unload completes.
			yield return null;
			var objs = FindObjectsOfType<RootDepth>();
			foreach (var obj in objs) if (obj.destroyable) obj.gameObject.SetActive(false);
			yield return null;
			foreach (var obj in objs) if (obj.destroyable) Destroy(obj.gameObject);
			yield return null;
			System.GC.Collect();
			var unload = Resources.UnloadUnusedAssets();
			while (!unload.isDone) yield return null;
			if (onFinish != null) onFinish();
		}
	}
}
