/*
 * Cloud sprite that rises by a fixed step each frame while the minigame is playing and destroys
 * itself once above local y 700.
 */
using UnityEngine;

namespace Mochicoptor
{
	public class Cloud : MonoBehaviour
	{
		private float speed = 0.002f;

		private void Update ()
		{
			
			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.IsPlaying){
				transform.Translate(0f, speed, 0f);

				if(transform.localPosition.y > 700f){
					Destroy(this.gameObject);
				}
			}
		}
	}

}
