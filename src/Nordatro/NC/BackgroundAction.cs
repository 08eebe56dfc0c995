/*
 * NodeCanvas action that sets the scene background. It applies the chosen camera depths, toggles
 * the global camera's UICamera component off until end of frame, switches which background object
 * is active, sets the fog, and then ends at once. The static ChangeType overloads each forward to
 * the four-argument form, which asks every background executor in turn, so only the one matching
 * the type is active.
 */
using Global.UI;
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections;
using UnityEngine;

namespace Nordatro.NC
{
    [Name("★ BackgroundSet")]
    public class BackgroundAction : SceneActionTask
    {
        public enum Type
        {
            None,
            Basement,
            General,
            Repair,
            TacticsBar,
            UnderShop,
            GuildTop,
        }

        public enum UvPosition
        {
            Left,
            Center,
            Right,
            Scroll,
        }

        public Type type;

        public bool isBlur;

        public bool isFog;

        public UvPosition uvPosition;

        /// <summary>
        /// Written to the background camera's depth on every execute; with the defaults it is -100,
        /// so it renders before the global camera at 60.
        /// </summary>
        public int backgroundCameraDepth = -100;

        public int globalCameraDepth = 60;

        /// <summary>
        /// Label shown for the task, e.g. "Basement BG [Center]" for Basement and "General BG" for
        /// General; the UV position is listed only for Basement, the only background that uses it.
        /// </summary>
        protected override string info
        {
            get
            {
                string result = type.ToString() + " BG";
                if (type == Type.Basement)
                {
                    result += " [" + uvPosition.ToString() + "]";
                }
                return result;
            }
        }
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<Manager>.TryAction((manager) =>
            {
                manager.Background.BackgroundCamera.depth = backgroundCameraDepth;
                manager.Background.GlobalCamera.depth = globalCameraDepth;

                // EndAction is called without waiting for this coroutine, which re-enables the
                // component at the end of the frame.
                StartCoroutine(UICameraUpdate(manager.Background.GlobalCamera.GetComponent<UICamera>()));
            });

            ChangeType(type, uvPosition, isBlur);
            FogEnable(isFog);

            EndAction();
        }

        /// <summary>
        /// Turns the component off for the rest of this frame and back on after the frame has been
        /// rendered.
        /// </summary>
        private IEnumerator UICameraUpdate(UICamera uiCamera)
        {
            uiCamera.enabled = false;
            yield return new WaitForEndOfFrame();
            uiCamera.enabled = true;
        }

        #region Static Functions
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

        /// <summary>
        /// Type.None matches no executor, so every background is switched off; blur and position
        /// reach only the basement. Example: (Repair, Right, true) activates Repair and deactivates
        /// the rest, and Right and true are ignored.
        /// </summary>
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
            SingletonMonoBehaviour<Manager>.TryAction(manager => manager.Background.Fog.SetActive(value));
        }
        #endregion

        #region Private Functions
        private static void BasementExecute(Type type, UvPosition position, bool blur)
        {
            SingletonMonoBehaviour<Manager>.TryAction(manager =>
            {
                // Read before SetActive, so it tells whether the basement was already showing.
                var last = manager.Background.Basement.IsActive;
                var current = (Type.Basement == type);

                manager.Background.Basement.SetActive(current, blur);

                if (current == false) return;

                // UV target: Left 0, Center 0.45, Right 1; Scroll falls to the default and gets 0,
                // the same as Left.
                var posture = 0f;

                switch (position)
                {
                    case UvPosition.Center:
                        posture = 0.45f;
                        break;
                    case UvPosition.Left:
                        posture = 0f;
                        break;
                    case UvPosition.Right:
                        posture = 1f;
                        break;
                    default:
                        posture = 0f;
                        break;
                }

                // A basement that was already visible tweens to the new position, with 0.4 as the
                // tween argument; a freshly shown one jumps there.
                if (last)
                {
                    manager.Background.Basement.TweenUVRect(posture, 0.4f);
                }
                else
                {
                    manager.Background.Basement.SetUVRect(posture);
                }
            });
        }

        /// <summary>
        /// Each of these executors switches its own background on only when the type matches, and
        /// off otherwise.
        /// </summary>
        private static void GeneralExecute(Type type)
        {
            SingletonMonoBehaviour<Manager>.TryAction(manager => manager.Background.General.SetActive(Type.General == type));
        }

        private static void RepairExecute(Type type)
        {
            SingletonMonoBehaviour<Manager>.TryAction(manager => manager.Background.Repair.SetActive(Type.Repair == type));
        }

        private static void TacticsBarExecute(Type type)
        {
            SingletonMonoBehaviour<Manager>.TryAction(manager => manager.Background.TacticsBar.SetActive(Type.TacticsBar == type));
        }

        private static void UnderShopExecute(Type type)
        {
            SingletonMonoBehaviour<Manager>.TryAction(manager => manager.Background.Under.SetActive(Type.UnderShop == type));
        }

        private static void GuildTopExecute(Type type)
        {
            SingletonMonoBehaviour<Manager>.TryAction(manager => manager.Background.GuildTop.SetActive(Type.GuildTop == type));
        }
        #endregion
    }
}
