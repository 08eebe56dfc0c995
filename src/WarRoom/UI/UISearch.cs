/*
 * Collects a five-slot room number from a keypad. Input fills the first empty slot and LastClear
 * empties the last filled one, and both redraw through Refresh. Refresh shows each digit or its
 * placeholder, and lifts the taboo and grayscale on the button only when all five slots hold a
 * value. OnSubmit joins the slots into the room number only while none is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Global.UI;

namespace WarRoom.UI
{
	public class UISearch : MonoBehaviour
	{
		[SerializeField] private Text[] inputNumbers = null;
		[SerializeField] private GameObject[] noneNumbers = null;
		[SerializeField] private ButtonEvent buttonEvent = null;
		[SerializeField] private Material grayscale = null;

		string[] numbers = new string[5];

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);

			// Hiding the panel also wipes the entered digits.
			if(!value)
			{
				Clear();
			}
		}

		public void Input(string num)
		{
			// Once all five slots hold a value, further input changes nothing.
			for (int i = 0; i < numbers.Length; i++)
			{
				if (numbers[i] == null)
				{
					numbers[i] = num;
					break;
				}
			}

			Refresh();
		}

		public void LastClear()
		{
			for (int i = numbers.Length - 1; 0 <= i; i--)
			{
				if (numbers[i] != null)
				{
					numbers[i] = null;
					break;
				}
			}

			Refresh();
		}

		public void Clear()
		{
			for (int i = 0; i < numbers.Length; i++)
			{
				numbers[i] = null;
			}

			Refresh();
		}

		public void Refresh()
		{
			bool allClear = true;

			for (int i = 0; i < numbers.Length; i++)
			{
				if (numbers[i] == null)
				{
					noneNumbers[i].SetActive(true);

					inputNumbers[i].gameObject.SetActive(false);

					allClear = false;
				}
				else
				{
					noneNumbers[i].SetActive(false);
					inputNumbers[i].gameObject.SetActive(true);

					inputNumbers[i].text = numbers[i];
				}
			}

			buttonEvent.SetTaboo(!allClear);
			buttonEvent.SetMaterial(!allClear ? grayscale : null);
		}

		public void OnSubmit()
		{
			if (string.IsNullOrEmpty(WarRoomManager.State.RoomNumber))
			{
				WarRoomManager.State.RoomNumber = string.Concat(numbers);
			}
		}

	}
}
