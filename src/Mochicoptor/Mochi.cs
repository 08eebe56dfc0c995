/*
 * Wobbles the character while playing by rotating it around z by sin(frameCount × 0.1) degrees
 * each frame. The step swings between -1° and +1° with a period of about 63 frames.
 */
using UnityEngine;

namespace Mochicoptor
{
	public class Mochi : MonoBehaviour
	{
		private float coef = 1f;
		public float Coef {
			get {
				return coef;
			}
			set {
				coef = value;
			}
		}

		private void Update ()
		{
			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.IsPlaying){
				transform.Rotate(new Vector3(0f, 0f, Mathf.Sin(Time.frameCount * 0.1f)));
			}
		}
	}

}
