/*
 * Holds the gacha select screen's views and its camera and exposes them by property. SetActive
 * toggles the whole screen, while EnableReceiver toggles only the receiver object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaSelect : MonoBehaviour
	{
		[SerializeField]
		private GachaMaker gachaMaker;

		[SerializeField]
		private GachaResult gachaResult;

		[SerializeField]
		private GachaPlan gachaPlan;

		[SerializeField]
		private GachaPaginate gachaPaginate;

		[SerializeField]
		private TicketShow ticketShow;

		[SerializeField]
		private SlotMachine slotMachine;

		[SerializeField]
		private MateriaResult materiaResult;

		/// <summary>
		/// Receiver object, shown or hidden on its own through EnableReceiver, apart from the rest
		/// of the screen.
		/// </summary>
		[SerializeField]
		private GameObject receiver;

		[SerializeField]
		private Camera gachaCamera;

		public GachaMaker Maker { get { return this.gachaMaker; } }

		public GachaPlan Plan { get { return this.gachaPlan; } }

		public GachaResult Result { get { return this.gachaResult; } }

		public GachaPaginate Paginate { get { return this.gachaPaginate; } }

		public TicketShow TicketShow { get { return this.ticketShow; } }

		public Camera Camera { get { return this.gachaCamera; } }

		public SlotMachine SlotMachine { get { return this.slotMachine; } }

		public MateriaResult MateriaResult { get { return this.materiaResult; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void EnableReceiver(bool value)
		{
			this.receiver.SetActive(value);
		}
	}
}
