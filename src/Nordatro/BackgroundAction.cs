/*
 * Node-canvas action that picks one scene background and sets up its cameras. OnExecute sets the
 * background and global camera depths, restarts the global camera's UICamera across one frame,
 * then calls ChangeType and FogEnable and ends. ChangeType visits all six background helpers in
 * turn. Each helper turns its own background on only when it matches the requested type, so
 * Type.None turns all six off. Blur and UV position apply only to the basement background.
 */
using Global.UI;
using LegacyNodeCanvas;
using UnityEngine;
using System.Collections;

namespace Nordatro
{
	[Name("★ BackgroundSet")]
	public class BackgroundAction : SceneActionTask
	{
		public enum Type
		{
			None = 0
			, Basement
			, General
			, Repair
			, TacticsBar
			, UnderShop
			, GuildTop
		}

		public enum UvPosition
		{
			Left = 0
			, Center
			, Right
			, Scroll
		}

		public Type type;

		public bool isBlur;

		public bool isFog;

		public UvPosition uvPosition;

		public int backgroundCameraDepth = -100;
		public int globalCameraDepth = 60;

		protected override string info
		{
			get
			{
				// The label shows the UV position only for Basement, the only type that reads it.
				string result = type.ToString() + " BG";
				if(type==Type.Basement)
				{
					result += " [" + uvPosition.ToString() + "]";
				}
				return result;
			}
		}

		protected override void OnExecute()
		{
		        SingletonMonoBehaviour<Manager>.TryAction((Manager manager) => {
		        manager.Background.BackgroundCamera.depth = backgroundCameraDepth;
		        manager.Background.GlobalCamera.depth = globalCameraDepth;
				StartCoroutine(UICameraUpdate(manager.Background.GlobalCamera.GetComponent<UICamera>()));
		    });

			ChangeType(type, uvPosition, isBlur);
			FogEnable(isFog);
			EndAction();
		}

		/// <summary>
		/// Keeps the UICamera off for the rest of this frame and turns it back on once the frame
		/// has finished rendering, after the depth change made in OnExecute.
		/// </summary>
		private IEnumerator UICameraUpdate(UICamera uiCamera)
		{
			uiCamera.enabled = false;
			yield return new WaitForEndOfFrame();
			uiCamera.enabled = true;
		}

		/// <summary>
		/// The shorter overloads fill in Center and no blur.
		/// </summary>
		public static void ChangeType(Type type)
		{
			ChangeType(type, UvPosition.Center, false);
		}

		public static void ChangeType(Type type, bool blur)
		{
			ChangeType(type, UvPosition.Center, blur);
		}

		public static void ChangeType(Type type, UvPosition position)
		{
			ChangeType(type, position, false);
		}

		public static void ChangeType(Type type, UvPosition position, bool blur)
		{
			BasementExecute(type, position, blur);
			GeneralExecute(type);
			RepairExecute(type);
			TacticsBarExecute(type);
			UnderShopExecute(type);
			GuildTopExecute(type);
		}

		public static void FogEnable(bool value)
		{
			SingletonMonoBehaviour<Manager>.TryAction
			(
				(manager) =>
				{
					manager.Background.Fog.SetActive(value);
				}
			)
			;
		}

		private static void BasementExecute(Type type, UvPosition position, bool blur)
		{
			SingletonMonoBehaviour<Manager>.TryAction
			(
				(manager) =>
				{
					// Read before SetActive, so the code below can tell whether the basement was
					// already showing.
					var isActive = manager.Background.Basement.IsActive;
					var isEnable = Type.Basement==type;
					manager.Background.Basement.SetActive
					(
						isEnable
						, blur
					)
					;

					// When another type was chosen there is nothing more to set, and the basement
					// stays hidden.
					if(!isEnable)
					{
						return;
					}

					float uvPosX = 0f;
					// Maps the position to a horizontal UV offset: Left is 0, Center is 0.45 and
					// Right is 1. Scroll and any other value fall back to 0.
					switch(position)
					{
						case UvPosition.Center:	uvPosX = 0.45f;
							break;
						case UvPosition.Left:	uvPosX = 0f;
							break;
						case UvPosition.Right:	uvPosX = 1f;
							break;
						default:				uvPosX = 0f;
							break;
					}

					// An already visible basement slides to the new offset over 0.4, while a newly
					// shown one jumps there. For example, Basement Left followed by Basement Right
					// tweens from 0 to 1, but General followed by Basement Right snaps straight to
					// 1.
					if(isActive)
					{
						manager.Background.Basement.TweenUVRect
						(
							uvPosX
							, 0.4f
						)
						;
					}
					else
					{
						manager.Background.Basement.SetUVRect
						(
							uvPosX
						)
						;
					}
				}
			)
			;
		}

		private static void GeneralExecute(Type type)
		{
			SingletonMonoBehaviour<Manager>.TryAction
			(
				(manager) =>
				{
					manager.Background.General.SetActive(Type.General==type);
				}
			)
			;
		}

		private static void RepairExecute(Type type)
		{
			SingletonMonoBehaviour<Manager>.TryAction
			(
				(manager) =>
				{
					manager.Background.Repair.SetActive(Type.Repair==type);
				}
			)
			;
		}

		private static void TacticsBarExecute(Type type)
		{
			SingletonMonoBehaviour<Manager>.TryAction
			(
				(manager) =>
				{
					manager.Background.TacticsBar.SetActive(Type.TacticsBar==type);
				}
			)
			;
		}
		
		private static void UnderShopExecute(Type type)
		{
			SingletonMonoBehaviour<Manager>.TryAction
			(
				(manager) =>
				{
				    manager.Background.Under.SetActive(Type.UnderShop==type);
				}
			)
			;
		}

		private static void GuildTopExecute(Type type)
		{
			SingletonMonoBehaviour<Manager>.TryAction
			(
				(manager) =>
				{
				    manager.Background.GuildTop.SetActive(Type.GuildTop==type);
				}
			)
			;
		}
	}
}
