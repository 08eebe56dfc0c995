/*
 * Collects the area battle screen's UI panels, assigned in the Unity inspector, and exposes each
 * through a read-only property. It also steps the shared area battle state machine back and
 * toggles a receiver object, optionally together with a white mask at a chosen alpha. The
 * properties only return the serialized fields, so any field left unset in the inspector comes
 * back null.
 */
namespace AreaBattle.UI
{
    using UnityEngine;
    using QuestEngine.UI;

    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        private WorldMap worldMap;
        [SerializeField]
        private AreaImage areaImage;
        [SerializeField]
        private AreaTop areaTop;
        [SerializeField]
        private AreaMove areaMove;
        [SerializeField]
        private BattleMatch battleMatch;
        [SerializeField]
        private DefensePolicy defensePolicy;
        [SerializeField]
        private AreaRanking areaRanking;
        [SerializeField]
        private TotalRanking totalRanking;
        [SerializeField]
        private FirstRankers firstRankers;
        [SerializeField]
        private SelectArea selectArea;
        [SerializeField]
        private RankReward rankReward;
        /// <summary>
        /// Plain GameObject whose own active flag is what IsReceiver reports and SetReceiver
        /// changes.
        /// </summary>
        [SerializeField]
        private GameObject receiver;
        [SerializeField]
        private WhiteMask whiteMask;

        public WorldMap WorldMap
        {
            get
            {
                return this.worldMap;
            }
        }

        public AreaImage AreaImage
        {
            get
            {
                return this.areaImage;
            }
        }

        public AreaTop AreaTop
        {
            get
            {
                return this.areaTop;
            }
        }

        public AreaMove AreaMove
        {
            get
            {
                return this.areaMove;
            }
        }
        public BattleMatch BattleMatch
        {
            get
            {
                return this.battleMatch;
            }
        }

        public DefensePolicy DefensePolicy
        {
            get
            {
                return this.defensePolicy;
            }
        }

        public AreaRanking AreaRanking
        {
            get
            {
                return this.areaRanking;
            }
        }

        public TotalRanking TotalRanking
        {
            get
            {
                return this.totalRanking;
            }
        }

        public FirstRankers FirstRankers
        {
            get
            {
                return this.firstRankers;
            }
        }

        public SelectArea SelectArea
        {
            get
            {
                return this.selectArea;
            }
        }

        public RankReward RankReward
        {
            get
            {
                return this.rankReward;
            }
        }

        public WhiteMask WhiteMask
        {
            get
            {
                return this.whiteMask;
            }
        }

        public bool IsReceiver
        {
            get
            {
                // Uses activeSelf, so this reflects the receiver's own flag even when a parent
                // object is inactive.
                return this.receiver.activeSelf;
            }
        }

        public void OnBack()
        {
            // Moves the shared AreaBattleManager.FSM back through PreviousEvent; this component
            // keeps no screen state of its own.
            AreaBattleManager.FSM.PreviousEvent();
        }

        /// <summary>
        /// The default alpha of -1 means leave the mask alone. SetReceiver(true) activates only the
        /// receiver, while SetReceiver(true, 0.5f) also activates the white mask and sets its alpha
        /// to 0.5.
        /// </summary>
        public void SetReceiver(bool value, float alpha = -1)
        {
            this.receiver.SetActive(value);
            // The comparison is strict, so -1 or any lower value skips the mask entirely.
            if(-1 < alpha)
            {
                // The mask's visibility follows the value, so SetReceiver(false, 0) hides the mask
                // along with the receiver.
                this.whiteMask.SetActive(value);
                this.whiteMask.SetAlpha(alpha);
            }
        }
    }
}
