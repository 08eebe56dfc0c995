/*
 * Fills and animates the speed-repair confirmation popup from the player's emerald balance and,
 * for a dock, its remaining time and speed cost.
 */
using UnityEngine;
using Nordatro;
using Menu;
using UnityEngine.Serialization;

namespace RepairEngine
{
    public class RepairConfirm : MonoBehaviour
    {
        [SerializeField] private UILabel currentTimeLabel;
        [SerializeField] private UILabel emeraldCount;
        [SerializeField] private TweenScale tween;
        [SerializeField] private UILabel requireEmerald;

        public UILabel RequireEmerald
        {
            set { requireEmerald = value; }
            get { return requireEmerald; }
        }

        /// <summary>
        /// Copies the dock's displayed time text instead of recomputing it, so the popup matches
        /// the dock label. The scale tween is reset and replayed with a no-op finish callback.
        /// </summary>
        public void Setup(RepairDock dock)
        {
            tween.ResetToBeginning();
            emeraldCount.text = UserManager.emerald.ToString();
            currentTimeLabel.text = dock.timeLabel.text;
            requireEmerald.text = dock.Dock.speed_repair_emerald_cost.ToString();
            var om = new EventDelegate.Callback(() => { });
            tween.SetOnFinished(om);
            tween.PlayForward();
        }

        /// <summary>
        /// Lost-weapon variant: only the emerald balance is refreshed before the same tween plays.
        /// </summary>
        public void LostConfirmSetup()
        {
            tween.ResetToBeginning();
            emeraldCount.text = UserManager.emerald.ToString();
            var om = new EventDelegate.Callback(() => { });
            tween.SetOnFinished(om);
            tween.PlayForward();
        }
    }
}
