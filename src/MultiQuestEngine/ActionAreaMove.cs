/*
 * Plays a two-phase area transition as a node-canvas action, with the type field choosing the
 * Start or End coroutine. Start shows the receiver with its white mask hidden and transparent,
 * runs the area-list particle setup and the select playback to completion, then hides the area
 * list. End resets the select, clears the particles, shows the blurred world map, and waits on a
 * 0.4-second white-mask fade before hiding the receiver.
 */
namespace MultiQuestEngine
{
	using DG.Tweening;
	using Nordatro;

	public class ActionAreaMove : LegacyNodeCanvas.ActionTask
	{
		public enum Type
		{
			Start,
			End,
		}

		public Type type = Type.Start;

		/// <summary>
		/// Null means nothing is left to run, and OnUpdate treats it as finished.
		/// </summary>
		private System.Collections.IEnumerator enumerator = null;

		protected override string info
		{
			get { return "AreaMove [" + this.type + "]"; }
		}

		protected override void OnExecute ()
		{
			switch (type)
			{
				case Type.Start: this.enumerator = this.MoveStart(); break;
				case Type.End: this.enumerator = this.MoveEnd(); break;
				// An unknown type leaves the enumerator null, so the first OnUpdate ends the
				// action at once.
				default: this.enumerator = null; break;
			}
		}

		protected override void OnUpdate ()
		{
			// Steps the coroutine once per tick; when MoveNext returns false, the action ends on
			// that same tick.
			if (this.enumerator != null && !this.enumerator.MoveNext()) this.enumerator = null;
			if (this.enumerator == null)
			{
				EndAction();
			}
		}


		private System.Collections.IEnumerator MoveStart ()
		{
			var receiver = MultiQuestSceneManager.Instance.Receiver;
			receiver.SetActive(true);
			receiver.WhiteMask.SetActive(false);
			receiver.WhiteMask.SetAlpha(0.0f);

			var setup = MultiQuestSceneManager.Instance.AreaListUI.Particle.Setup();
			while (setup.MoveNext()) yield return null;

			var select = MultiQuestSceneManager.Instance.Select.Play();
			while (select.IsPlaying()) yield return null;

			MultiQuestSceneManager.Instance.AreaListUI.SetActive(false);
		}

		private System.Collections.IEnumerator MoveEnd ()
		{
			MultiQuestSceneManager.Instance.Select.Reset();
			var areaList = MultiQuestSceneManager.Instance.AreaListUI;
			var clear = areaList.Particle.Clear();
			while (clear.MoveNext()) yield return null;

			var receiver = MultiQuestSceneManager.Instance.Receiver;
			var isFade = true;

			MultiQuestSceneManager.Instance.WorldMap.SetActive(true);
			MultiQuestSceneManager.Instance.WorldMap.SetBlur(true);
			MultiQuestSceneManager.Instance.EventBG.SetActive(false);

			receiver.WhiteMask.FadeOut(0.4f, () =>
			{
				isFade = false;
			});
			while (isFade) yield return null;
			receiver.SetActive(false);
		}
	}
}
