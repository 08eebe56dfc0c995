/*
 * Opens the status view for the weapon or job stored under uniqueId when its slot is held long
 * enough without dragging. Press records when the press starts and clears the drag on release,
 * OnDrag keeps the latest drag delta, and LongTap checks both each time it is called.
 */
using UnityEngine;
using Nordatro;
using WeaponStatus;

namespace FormationEngine {
	public class OpenWeaponDetail : MonoBehaviour {

		public int uniqueId;

		protected float lastTap;
		protected bool tapFlg = false;
		protected float longTapDuration = 0.5f;

		protected Vector2 delta = Vector2.zero;

		protected void Press(bool isPress) {
			if (isPress) {
				tapFlg = true;
				lastTap = Time.realtimeSinceStartup;
			} else {
				delta = Vector2.zero;
				tapFlg = false;
			}
		}

		protected virtual void LongTap(bool isWeapon) {
			// カメラ移動時は実行しないように対応
			if (delta.y != 0) {
				tapFlg = false;
				return;
			}

			// E.g. pressed at 10.0 s: a call at 10.6 s sees 0.6 > 0.5 and opens the view once,
			// then clearing tapFlg stops it opening again until the next press.
			var stopWatch = tapFlg && ((Time.realtimeSinceStartup - lastTap) > longTapDuration);
			if(stopWatch && delta.Equals(Vector2.zero)){
				if(isWeapon){
					StatusManager.Show(DeckManager.userWeapons[uniqueId].userWeapon);
					tapFlg = false;
				}else{
					JobStatus.StatusManager.Show(DeckManager.userJobs[uniqueId].userJob);
					tapFlg = false;
				}
			}
		}

		private void OnDrag(Vector2 delta) {
			this.delta = delta;
		}
	}

}
