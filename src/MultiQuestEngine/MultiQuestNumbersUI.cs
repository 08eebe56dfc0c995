/*
 * Collects a room number from a keypad and looks the room up. Digits append to CurrentNumber up to
 * five characters, clear removes the last one, and every change is shown through inputNumbers.
 * OnEntry sends the number to SearchRoom. "Entered" stores the room, quest and deck leader in
 * GameData and moves to the Matching state; every other result shows a message and then empties
 * the number.
 */
using Global.UI;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
	public class MultiQuestNumbersUI : MonoBehaviour
	{
		[SerializeField]
		private GameObject numbersRoot;
		[SerializeField]
		private InputNumbers inputNumbers;
		[SerializeField]
		private Image enterButton;
		private string currentNumber = string.Empty;
		public string CurrentNumber
		{
			get
			{
				return this.currentNumber;
			}
			set
			{
				this.currentNumber = value;
			}
		}
		public void RootEnable(bool value)
		{
			this.numbersRoot.SetActive(value);
			this.inputNumbers.Setup(this.CurrentNumber);
		}
		/// <summary>
		/// Appends only when the current length is 0 to 4, which caps the number at five
		/// characters. For example, "1234" plus 5 gives "12345", and a further 6 leaves it
		/// unchanged.
		/// </summary>
		public void OnNumber(int number)
		{
			switch (this.CurrentNumber.ToString().Length)
			{
			case 0:
				this.CurrentNumber += number.ToString();
				break;
			case 1:
				this.CurrentNumber += number.ToString();
				break;
			case 2:
				this.CurrentNumber += number.ToString();
				break;
			case 3:
				this.CurrentNumber += number.ToString();
				break;
			case 4:
				this.CurrentNumber += number.ToString();
				break;
			}
			this.inputNumbers.Setup(this.CurrentNumber);
		}
		/// <summary>
		/// A single character clears to empty, and lengths 2 to 5 drop the last character, so "123"
		/// becomes "12". An empty number is left unchanged.
		/// </summary>
		public void OnClear()
		{
			switch (this.CurrentNumber.ToString().Length)
			{
			case 1:
				this.CurrentNumber = string.Empty;
				break;
			case 2:
				this.CurrentNumber = this.Clear();
				break;
			case 3:
				this.CurrentNumber = this.Clear();
				break;
			case 4:
				this.CurrentNumber = this.Clear();
				break;
			case 5:
				this.CurrentNumber = this.Clear();
				break;
			}
			this.inputNumbers.Setup(this.CurrentNumber);
		}
		private string Clear()
		{
			return this.CurrentNumber.Substring(0, this.CurrentNumber.ToString().Length - 1);
		}
		public void ResetNumber()
		{
			this.CurrentNumber = string.Empty;
		}
		public void OnEntry()
		{
			// Sends the number as typed, at any length from 0 to 5.
			ApiCall.SearchRoom(this.CurrentNumber, new System.Action<global::Model.SearchRoomResult>(this.SearchCallback));
		}
		private void SearchCallback(global::Model.SearchRoomResult result)
		{
			string result2 = result.result;
			if (!(result2 == "Full"))
			{
				if (!(result2 == "NotFound"))
				{
					if (!(result2 == "Entered"))
					{
						if (!(result2 == "NotOpened"))
						{
							// "NotOpened" and any unrecognised result both show the server's
							// error_message, then reset the input once the message is closed.
							SceneFront.TryShowMessage(result.error_message, delegate
							{
								this.currentNumber = string.Empty;
								this.inputNumbers.Setup(this.currentNumber);
							});
						}
						else
						{
							SceneFront.TryShowMessage(result.error_message, delegate
							{
								this.currentNumber = string.Empty;
								this.inputNumbers.Setup(this.currentNumber);
							});
						}
					}
					else
					{
						GameData.SelectQuest = result.room.quest_id;
						GameData.QuestRoom = result.room.id;
						MultiQuestSceneManager.Data.SelectDeckSeq = MultiQuestSceneManager.Instance.ReadyUI.SelectDeckSeq;
						GameData.DungeonName = string.Empty;
						GameData.QuestName = result.room.quest.name;
						// The deck leader is taken from the first weapon of the selected user
						// deck.
						GameData.SelectDeckLeader = MultiQuestSceneManager.Data.SelectUserDeck.user_weapons[0].weapon_id;
						MultiQuestSceneManager.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.Matching);
					}
				}
				else
				{
					SceneFront.TryShowMessage("部屋が見つかりませんでした", delegate
					{
						this.currentNumber = string.Empty;
						this.inputNumbers.Setup(this.currentNumber);
					});
				}
			}
			else
			{
				SceneFront.TryShowMessage("人数オーバーです", delegate
				{
					this.currentNumber = string.Empty;
					this.inputNumbers.Setup(this.currentNumber);
				});
			}
		}
	}
}
