/*
 * Shows one page dot per child of a UICenterOnChild and lights the dot of whichever child is
 * centered. Setup takes a snapshot of the children in objectList and creates the dots in the grid.
 * When callbackOn is set, it replaces onCenter with a handler that runs the caller's callback and
 * then lights the matching dot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Menu {

	public class Pagedots : MonoBehaviour {

		const string pagedotOn = "pagedots_on";
		const string pagedotOff = "pagedots_off";

		[SerializeField] GameObject dotPrefab;
		[SerializeField] UIGrid grid;

		Transform parent;

		List<Transform> dotList = new List<Transform>();
		public List<Transform> objectList = new List<Transform>();

		public void Setup(UICenterOnChild centerOnChild, bool callbackOn, System.Action<GameObject> callback) {
			parent = centerOnChild.transform;
			objectList.Clear();

			foreach (Transform child in parent.transform) {
				objectList.Add(child);
			}

			MakeDots(objectList);

			if (callbackOn) {
				var centerCallback = new UICenterOnChild.OnCenterCallback((v) => {
					callback(v);
					// The index comes from the objectList snapshot, so dot order follows the child
					// order at Setup time.
					DotOn(objectList.IndexOf(v.transform));
				});
				centerOnChild.onCenter = centerCallback;
			}
		}

		void MakeDots(List<Transform> list) {
			for (var i = 0; i < list.Count; i++) {
				var dot = Instantiate(dotPrefab);
				dot.transform.parent = grid.transform;
				dot.transform.localPosition = Vector3.zero;
				dot.transform.localScale = Vector3.one;
				dot.GetComponent<UIWidget>().depth = 100;
				dotList.Add(dot.transform);
			}
			// Makes the grid lay out the new dots on its next update.
			grid.repositionNow = true;
		}

		/// <summary>
		/// Lights dot num and switches every other dot off; nothing happens while there are no
		/// dots.
		/// </summary>
		public void DotOn(int num) {
			if (dotList.Count > 0) {
				dotList[num].GetComponent<UISprite>().spriteName = pagedotOn;
				dotList[num].GetComponent<UISprite>().MakePixelPerfect();

				foreach (var dot in dotList.Select((v, i) => new { v, i })) {
					if (num != dot.i) {
						dot.v.GetComponent<UISprite>().spriteName = pagedotOff;
						dot.v.GetComponent<UISprite>().MakePixelPerfect();
					}
				}
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		/// <summary>
		/// Empties both lists and destroys the dot objects so a later Setup can build them again.
		/// </summary>
		public void Destory() {
			objectList.Clear();
			dotList.Clear();

			foreach (Transform child in grid.transform) {
				Destroy(child.gameObject);
			}
		}
	}
}
