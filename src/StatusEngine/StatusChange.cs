/*
 * Holds the player's name and comment for the edit dialogs and sets the two prompt labels.
 * Status.Setup fills the pair, and StatusEdit reads it through the properties.
 */
using UnityEngine;

namespace StatusEngine
{
	/// <summary>
	/// Status change.
	/// ステータス変更時にラベル更新しか行わないクラス
	/// </summary>
	public class StatusChange : MonoBehaviour 
	{
		[SerializeField] string playerName;
		[SerializeField] string comment;
		[SerializeField] UILabel text1;
		[SerializeField] UILabel text2;

		public void SetupPair(string playerName, string comment)
		{
			this.comment = comment;
			this.playerName = playerName;
		}

		public void SetupText(string t1, string t2)
		{
			text1.text = t1;
			text2.text = t2;
		}

		public string PlayerComment{get{return comment;}}
		public string PlayerName{get{return playerName;}}

	}
}
