/*
 * Spawns heart pickups under this transform while the minigame is playing, one every 1 to 2
 * seconds of real time, at a random x below the view, textured from the loaded parts.
 */
using UnityEngine;

namespace Mochicoptor
{
	public class HeartGenerator : MonoBehaviour
	{
		[SerializeField]
		private GameObject heartPrefab;

		private float timer;
		private float limit = 1.8f;

		private void FixedUpdate(){

			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.IsPlaying){

				// Each cycle starts here: record the time and draw its limit, which replaces the
				// initial 1.8.
				if(timer == 0f){
					timer = Time.realtimeSinceStartup;
					limit = Random.Range(1f, 2f);
				}

				if(Time.realtimeSinceStartup - timer >= limit){

					var newObj = Instantiate(heartPrefab);
					newObj.transform.SetParent(transform);
					newObj.transform.localPosition = new Vector3(Random.Range(-275f, 275f), -612f);
					newObj.transform.localScale = Vector3.one;
					newObj.name = "Heart";
					newObj.GetComponent<UnityEngine.UI.RawImage>().texture = Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.GetParts("icon_parasol_heart");

					timer = 0f;
				}
			}
		}
	}

}
