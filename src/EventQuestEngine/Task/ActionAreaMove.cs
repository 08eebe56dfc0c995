/*
 * Plays the move into or out of an area, chosen by type. OnUpdate steps the chosen coroutine on
 * each update and ends the task when it completes, so a type with no coroutine ends on the first
 * update.
 */
using System;
using System.Collections;
using DG.Tweening;
using Nordatro;
using Menu;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionAreaMove : EventQuestActionTask
	{
		public enum Type
		{
			Start,
			End
		}
		protected override string info
		{
			get { return "AreaMove [" + type + "]"; }
		}
		public Type type;
		private IEnumerator enumerator;
		protected override void OnExecute()
		{
			switch (type)
			{
				case Type.Start:
					enumerator = MoveStart();
					break;
				case Type.End:
					enumerator = MoveEnd();
					break;
				default:
					enumerator = null;
					break;
			}
		}
		protected override void OnUpdate () {
			if (enumerator != null && !enumerator.MoveNext())
			{
				enumerator = null;
			}
			if (enumerator == null)
			{
				EndAction();
			}
		}
		/// <summary>
		/// Shows the input receiver with its white mask hidden at alpha 0, then sends the MoveArea
		/// request. The particle setup and the selection tween run while the request is pending,
		/// and the result is awaited only after both. The callback also sets GameData.ChatArea;
		/// once the result arrives, area chat is cleared and the area's color becomes the
		/// background color.
		/// </summary>
		private IEnumerator MoveStart()
		{
			EventQuestScene.UI.Receiver.SetActive(true);
			EventQuestScene.UI.Receiver.WhiteMask.SetActive(false);
			EventQuestScene.UI.Receiver.WhiteMask.SetAlpha(0f);
			int areaId = EventQuestScene.Data.SelectAreaId;
			Model.MoveAreaResult result = null;
			ApiCall.MoveArea(areaId, call => { GameData.ChatArea = areaId; result = call; });
			var setup = EventQuestScene.UI.EventList.Particle.Setup();
			while (setup.MoveNext()) { yield return null; }
			var tween = EventQuestScene.Select.Play();
			while (tween.IsPlaying()) { yield return null; }
			while (result == null) { yield return null; }
			SingletonMonoBehaviour<LogChatEngine.ChatManager>.TryAction(chat => chat.ClearType(LogChatEngine.ChatType.Area));
			UserManager.bgColor = result.area.color_code.ToColor32();
		}
		/// <summary>
		/// Reverses MoveStart: resets the selection, clears the particles, fades the white mask out
		/// over 0.4 seconds, and hides the receiver once the fade callback fires.
		/// </summary>
		private IEnumerator MoveEnd()
		{
			EventQuestScene.Select.Reset();
			var eventList = EventQuestScene.UI.EventList;
			var clear = eventList.Particle.Clear();
			while (clear.MoveNext()) { yield return null; }
			var receiver = EventQuestScene.UI.Receiver;
			bool isFade = true;
			receiver.WhiteMask.FadeOut(0.4f, () => isFade = false);
			while (isFade) { yield return null; }
			receiver.SetActive(false);
		}
	}
}
