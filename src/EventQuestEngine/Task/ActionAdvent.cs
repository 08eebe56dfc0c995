/*
 * Runs the advent schedule load. For the Setup type, it raises the frame rate to 30, shows the
 * loading indicator, and steps LoadSetup once per update until it finishes, then ends. OnStop
 * restores 20 FPS and hides the indicator for Setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Nordatro;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionAdvent : EventQuestActionTask
	{
		public enum Type
		{
			Setup,
			List
		}
		protected override string info
		{
			get { return "Advent" + type; }
		}
		public Type type;
		private IEnumerator enumerator;
		protected override void OnExecute()
		{
			if (type == Type.Setup)
			{
				Setting.SetFPS(30);
				SceneFront.TryShowLoading(true);
				enumerator = LoadSetup();
			}
		}
		protected override void OnUpdate ()
		{
			if (type == Type.Setup)
			{
				if (enumerator != null && !enumerator.MoveNext())
				{
					enumerator = null;
				}
				if (enumerator == null)
				{
					EndAction();
				}
			}
		}
		protected override void OnStop()
		{
			if (type == Type.Setup)
			{
				Setting.SetFPS(20);
				SceneFront.TryShowLoading(false);
			}
		}
		/// <summary>
		/// Waits for the schedule API callback and stores the schedules in Data. It then loads
		/// their banners, activates the advent view and rebuilds the list after the banners are in
		/// the asset cache.
		/// </summary>
		private IEnumerator LoadSetup()
		{
			Model.AdventScheduleList list = null;
			ApiCall.GetEventAdventSchedules(data => { list = data; });
			while (list == null) { yield return null; }
			EventQuestScene.Data.SetAdvents(list.advent_schedules);
			var load = EventQuestScene.Asset.LoadAdventSchedule(list.advent_schedules);
			while (load.MoveNext()) { yield return null; }
			ActiveAdvent();
			EventQuestScene.UI.AdventList.Clear();
			EventQuestScene.UI.AdventList.Setup(list.advent_schedules);
		}
	}
}
