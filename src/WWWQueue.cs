/*
 * Runs queued coroutines, at most three at a time, from one persistent component; Enqueue creates
 * or picks that component on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WWWQueue : MonoBehaviour
{
	static Queue<IEnumerator> queue = new Queue<IEnumerator> ();

	const int arrayMax = 3;
	IEnumerator[] wwwArray = new IEnumerator[arrayMax];
	static WWWQueue instance;

	/// <summary>
	/// Enqueue the www.
	/// </summary>
	/// <param name="www">Www.</param>
	public static void Enqueue(IEnumerator www) {

		// Keeps the first WWWQueue found and destroys the others' GameObjects, or creates one when
		// none exists.
		if (instance == null) {
			var instances = FindObjectsOfType<WWWQueue> ();
			foreach (var ins in instances) {
				if (instance == null) {
					instance = ins;
				} else {
					Destroy (ins.gameObject);
				}
			}

			if (instance == null) {
				var obj = new GameObject ("~WWWController");
				instance = obj.AddComponent<WWWQueue> ();
			}

			DontDestroyOnLoad (instance.gameObject);
		}

		queue.Enqueue (www);
	}

	void Update ()
	{
		// A slot freed by a finished coroutine is refilled on a later frame, while an empty slot
		// takes the next queued item and steps it at once.
		for( int i=0; i<arrayMax; ++i ) {
			if (wwwArray [i] == null) {
				if (0 < queue.Count) {
					wwwArray [i] = queue.Dequeue ();
				}
			}

			if( wwwArray[i]!=null ) {
				if( wwwArray[i].MoveNext() ) {

				} else {
					wwwArray[i] = null;
				}
			}
		}
	}
}
