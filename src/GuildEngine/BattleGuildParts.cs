/*
 * Shows one guild's id and name in two uGUI text labels. When the row is clicked for a guild other
 * than the player's own, it opens a selection dialog that names that guild by its id and name.
 */
using DG.Tweening;
using Global;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace GuildEngine
{
	public class BattleGuildParts : MonoBehaviour
	{
		[SerializeField]
		private Text idLabel;
		[SerializeField]
		private Text nameLabel;

		private Model.Guild _guild;

		/// <summary>
		/// Stores the guild so that OnClick can compare its id later, so Setup has to run before
		/// the first click.
		/// </summary>
		public void Setup(Model.Guild guild, Vector3 position)
		{
			_guild = guild;
			idLabel.text = _guild.id.ToString();
			nameLabel.text = _guild.name.ToString();
		}

		private IEnumerator LoadCharacter()
		{
			yield return null;
		}

		private void OnClick()
		{
			if (Menu.UserManager.Guild.id == _guild.id)
			{
			}
			else
			{
				Nordatro.SceneFront.TryShowSelect(_guild.id + ":" + _guild.name + "を攻撃しますか？",
											   (v) =>
											   {
									           });
			}
		}
	}
}
