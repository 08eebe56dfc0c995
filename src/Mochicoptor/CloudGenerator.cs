/*
 * Spawns cloud objects under this transform while the minigame is playing, at a random x and a
 * fixed y below the view, each with one of three cloud textures.
 */
using UnityEngine;

namespace Mochicoptor
{
	public class CloudGenerator : MonoBehaviour
	{
		[SerializeField]
		private GameObject cloudPrefab;

		private float timer;

		private void FixedUpdate(){

			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.IsPlaying){

				// Zero marks that no cycle has started; the first playing tick records the start
				// time.
				if(timer == 0f){
					timer = Time.realtimeSinceStartup;
				}

				// A new 5 to 15 second limit is drawn on every check, so a cloud appears at the
				// first tick where elapsed time beats that draw: never before 5 s, and at the
				// latest on the first tick after 15 s.
				if(Time.realtimeSinceStartup - timer >= RandomTime()){

					var newObj = Instantiate(cloudPrefab);
					newObj.transform.SetParent(transform);
					newObj.transform.localPosition = new Vector3(RandomSpawnPoint(), -660f);
					// SetParent keeps world scale by default, so the local scale is reset to one.
					newObj.transform.localScale = Vector3.one;
					newObj.name = "Cloud";

					RandomCloud(newObj);

					timer = 0f;
				}
			}
		}

		private float RandomTime(){
			return Random.Range(5f, 15f);
		}

		private float RandomSpawnPoint(){
			return Random.Range(-275f, 275f);
		}

		private void RandomCloud(GameObject newObj){
			
			// The int overload excludes 4, giving 1, 2 or 3, one for each case.
			switch(Random.Range(1, 4)){
			
			case 1:
				newObj.GetComponent<UnityEngine.UI.RawImage>().texture = Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.GetParts("object_parasol_cloud_1");
				break;

			case 2:
				newObj.GetComponent<UnityEngine.UI.RawImage>().texture = Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.GetParts("object_parasol_cloud_2");
				break;

			case 3:
				newObj.GetComponent<UnityEngine.UI.RawImage>().texture = Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.GetParts("object_parasol_cloud_3");
				break;
			}
		}
	}

}
