/*
 * Moves the player sideways by Accelerator each frame while playing, wrapping across the screen
 * edges. It counts every 2D collision as a pickup; the count is saved, shown, and turned into a
 * capped second figure on the result popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mochicoptor
{
	public class Player : MonoBehaviour
	{
		[SerializeField]
		private Text counterText;

		private int counter;
		[SerializeField]
		private Popup popup;

		[SerializeField]
		private float accelerator;
		public float Accelerator {
			get {
				return accelerator;
			}
			set {
				accelerator = value;
			}
		}

		private bool flag = true;
		public bool Flag {
			get {
				return this.flag;
			}
			set {
				flag = value;
			}
		}

		private float screenOut = 350f;

		private void Start(){
			// A saved score of -1 means there is none yet, so the count starts at 0.
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.score = (Nordatro.GameData.MochicoptorScore == -1) ? 0 : Nordatro.GameData.MochicoptorScore;
			counter = Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.score;
			counterText.text = counter.ToString();
		}

		private void OnCollisionEnter2D(Collision2D collision){
			counter++;
			Nordatro.GameData.MochicoptorScore = counter;
			counterText.text = counter.ToString();
			popup.HeartCount.text = counter.ToString();
			// Every 5 pickups add one, capped at 5: a count of 14 gives 2, and 31 gives 6, which
			// shows as 5.
			int dia = counter / 5;
			popup.DiaCount.text = (dia > 5) ? 5.ToString() : dia.ToString();
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.MakenAcquisition);
			Destroy(collision.gameObject);
		}

		private void Update(){

			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.IsPlaying){

				transform.Translate(Accelerator, 0f, 0f);

				// Leaving one side reappears on the other: x 351 becomes -350.
				if(transform.localPosition.x > screenOut){
					transform.localPosition = new Vector3(-screenOut, transform.localPosition.y, transform.localPosition.z);
				}else if(transform.localPosition.x < -screenOut){
					transform.localPosition = new Vector3(screenOut, transform.localPosition.y, transform.localPosition.z);
				}
			}
		}
	}

}
