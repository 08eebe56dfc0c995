/*
 * Drives one area entry in the event list. Setup copies the banner, medal price, remaining run
 * count and timer data from a user area, and Update recomputes the countdown every frame. The lock
 * flag set through ActiveLock gates both the countdown and the click. A locked medal area that
 * still has runs opens the unlock confirmation, and any other locked area only plays a sound. An
 * unlocked area records itself as the selection and moves the scene to the quest list.
 * ActiveScroll switches off dragging for a copy that must not move the list, such as the one
 * QuestList shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Global.UI;
using Nordatro;
using Sound = Nordatro.Sound;

namespace EventQuestEngine.UI
{
    public class EventParts : MonoBehaviour
    {
        [SerializeField]
        UIDragScrollView dragView = default;
        /// <summary>
        /// FormerlySerializedAs lets data serialized under the name collider load into this field.
        /// </summary>
        [FormerlySerializedAs("collider")]
        [SerializeField]
        BoxCollider boxCollider  = default;
        [SerializeField]
        GameObject lockFlame     = default;
        [SerializeField]
        GameObject itemFlame     = default;
        [SerializeField]
        GameObject timerFlame    = default;
        [SerializeField]
        GameObject timerIcon     = default;
        [SerializeField]
        Text restCount           = default;
        [SerializeField]
        Text itemCount           = default;
        [SerializeField]
        Text counter             = default;
        [SerializeField]
        RawImage banner          = default;

        /// <summary>
        /// While true, UpdateCounter does nothing and OnClick takes the locked branch.
        /// </summary>
        bool isLock      = default;
        bool isMedal     = default;
        /// <summary>
        /// True only when the area has a count limit and no runs remain; such a locked area cannot
        /// be sent to the unlock confirmation.
        /// </summary>
        bool isLimit     = default;
        /// <summary>
        /// Unlock length in minutes; zero or less means the area has no timer.
        /// </summary>
        int duration     = default;
        /// <summary>
        /// Remaining time in seconds as given at load; UpdateCounter subtracts DeltaLoadTime from
        /// it each frame.
        /// </summary>
        int timeLeft     = default;
        /// <summary>
        /// Last value written to the counter text, used to skip rewriting the same value.
        /// </summary>
        int showTime     = default;

        public UIDragScrollView DragView => dragView;

        public int AreaId { get; private set; }

        public void ActiveScroll(bool value)
        {
            dragView.enabled = value;
            boxCollider.enabled = value;
        }

        public void Setup(Model.UserArea userArea)
        {
            AreaId = userArea.area_id;
            int textureId = userArea.area.texture_id;

            banner.enabled = true;
            banner.texture = EventQuestScene.Asset.AreaBanner(textureId);
            banner.SetNativeSize();

            isMedal = 0 < userArea.area.medal_price;
            itemFlame.SetActive(isMedal);
            if(isMedal) itemCount.text = userArea.area.medal_price.ToString();

            duration = userArea.area.duration_min;
            timeLeft = userArea.time_left;
            // UpdateCounter clamps its value to zero or more, so -1 never matches it and the first
            // call always writes the text.
            showTime = -1;

            isLimit = userArea.area.has_count_limit && userArea.rest_count == 0;

            restCount.enabled = userArea.area.has_count_limit;
            restCount.text = userArea.rest_count.ToString();

            // ActiveLock runs first and writes the full duration text. For an unlocked timed area,
            // UpdateCounter then overwrites it with the remaining time.
            ActiveLock(userArea.locked);
            UpdateCounter();
        }

        void Update()
        {
            UpdateCounter();
        }

        void UpdateCounter()
        {
            if(isLock) return;
            if(0 < duration)
            {
                // Remaining seconds are time_left minus DeltaLoadTime, clamped at zero; for
                // example, 3600 left minus 100 shows 3500.
                int rest = Mathf.Max(0, timeLeft - EventQuestScene.Data.DeltaLoadTime());
                if(showTime != rest)
                {
                    showTime = rest;
                    counter.text = System.TimeSpan.FromSeconds(showTime).ToStringView();
                }
                // At zero the part locks itself, so later frames return early and the text goes
                // back to the full duration.
                if(showTime == 0) ActiveLock(true);
            }
        }

        void ActiveLock(bool value)
        {
            isLock = value;
            lockFlame.SetActive(value);
            // Any timed area shows its timer frame, locked or not; for example, 90 minutes is
            // written through ToStringView.
            if(0 < duration)
            {
                ActiveTimer(true);
                counter.text = System.TimeSpan.FromMinutes(duration).ToStringView();
            }
            else
            {
                ActiveTimer(false);
            }
        }

        void ActiveTimer(bool value)
        {
            timerFlame.SetActive(value);
            timerIcon.SetActive(value);
        }

        public void OnClick()
        {
            if(isLock)
            {
                if(!isLimit && isMedal)
                {
                    EventQuestScene.Data.SelectAreaId = AreaId;
                    EventQuestScene.State.SendEvent(EventQuestEngine.Task.StateEventKey.UnlockConfirm);
                    SoundController.PlaySE(Sound.SE.TapNext);
                }
                else
                {
                    SoundController.PlaySE(Sound.SE.KeyOpen);
                }
            }
            else
            {
                EventQuestScene.Data.SelectAreaId = AreaId;
                var rect = transform as RectTransform;
                EventQuestScene.UI.EventList.SetSelectEvent(rect);
                EventQuestScene.State.SendEvent(EventQuestEngine.Task.StateEventKey.QuestList);
                SoundController.PlaySE(Sound.SE.TapNext);
            }
        }
    }
}
