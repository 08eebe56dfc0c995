/*
 * Drives the multiplayer room list screen. It picks a beginner or senior room category, toggles an
 * event filter, and asks RoomScrollView to fetch and lay out rooms, wrapping each fetch in the
 * loading overlay. The category lives in GameData.MultiSelectType. RoomScrollView reads isEvent
 * back to choose the limited-area request, and it writes isClear from the fetched list. Each fetch
 * shows loading first and gives RoomScrollView a callback that hides it once rooms are built. A
 * re-search clears before it fetches: Destroy removes the old rows, then OnSearch requests new
 * ones.
 */
using Nordatro;
using Nordatro.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
    public class RoomListUI : MonoBehaviour
    {
        [SerializeField]
        GameObject roomPrefab;
        [SerializeField]
        GameObject roomParent;
        [SerializeField]
        GameObject roomRoot;
        [SerializeField]
        RoomScrollView roomScrollView;
        [SerializeField]
        Image balloon;
        [SerializeField]
        Image beginnerButton;
        [SerializeField]
        Image seniorButton;
        [SerializeField]
        Image sword;
        [SerializeField]
        GameObject typeSelectRoot;
        [SerializeField]
        Image eventButton;

        [SerializeField, Space(10)]
        Sprite beginnerOnButton;
        [SerializeField]
        Sprite beginnerOffButton;
        [SerializeField]
        Sprite beginnerOnSword;

        [SerializeField, Space(5)]
        Sprite seniorOnButton;
        [SerializeField]
        Sprite seniorOffButton;
        [SerializeField]
        Sprite seniorOnSword;

        [SerializeField, Space(5)]
        Sprite specialOn;
        [SerializeField]
        Sprite specialOff;

        bool isEvent;
        /// <summary>
        /// Written by RoomScrollView after every fetch; while false, OnEventButton ignores taps.
        /// </summary>
        bool isClear;
        bool isBeginner;

        public bool IsEvent
        {
            get { return this.isEvent; }
            set { this.isEvent = value; }
        }
        public bool IsClear
        {
            get { return this.isClear; }
            set { this.isClear = value; }
        }

        public void RootEnable(bool value)
        {
            this.roomRoot.SetActive(value);
        }

        public void Setup(string type)
        {
            // The event button is shown only while the event is open, and the type selector slides
            // from local x 10 to x -60 to make room for it.
            if (Menu.UserManager.EventOpen)
            {
                typeSelectRoot.transform.localPosition = new Vector3(-60, -295, 0);
                eventButton.gameObject.SetActive(true);
            }
            else
            {
                typeSelectRoot.transform.localPosition = new Vector3(10, -295, 0);
                eventButton.gameObject.SetActive(false);
            }

            this.balloon.gameObject.SetActive(false);

            SceneFront.TryShowLoading(true, true);

            roomScrollView.Init();

            // The event filter is reset before the fetch below, because SetupNormal and
            // SetupHigher read IsEvent to choose between the limited-area and the regular room
            // request.
            SetupEventButton(false);
            // Button art follows GameData.MultiSelectType, not the type argument passed to Setup.
            SetupTypeSelectButton();

            switch (type)
            {
                case "Normal":
                    roomScrollView.SetupNormal(delegate
                    {
                        SceneFront.TryShowLoading(false, true);
                    });
                    break;
                case "Higher":
                    roomScrollView.SetupHigher(delegate
                    {
                        SceneFront.TryShowLoading(false, true);
                    });
                    break;
            }
        }

        public void Destroy()
        {
            // Destroy(t.gameObject) resolves to UnityEngine.Object.Destroy because of its
            // argument, not to this parameterless method. Unity defers the actual destruction
            // until after the current update, so the children stay in place while this loop
            // enumerates them.
            foreach (Transform t in roomParent.transform)
            {
                Destroy(t.gameObject);
            }
        }

        /// <summary>
        /// 再検索ボタンを押したときの処理
        /// </summary>
        public void OnSearch()
        {
            SceneFront.TryShowLoading(true, true);

            Destroy();
            // Re-runs the fetch for the current category; the event filter is whatever Setup or
            // OnEventButton last left in isEvent.
            switch (GameData.MultiSelectType)
            {
                case "Normal":
                    GameData.MultiSelectType = "Normal";
                    roomScrollView.SetupNormal(delegate
                    {
                        SceneFront.TryShowLoading(false, true);
                    });
                    break;
                case "Higher":
                    GameData.MultiSelectType = "Higher";
                    roomScrollView.SetupHigher(delegate
                    {
                        SceneFront.TryShowLoading(false, true);
                    });
                    break;
            }
        }

        public void OnEventButton()
        {
            // A tap flips the filter only if the last fetch reported the limited area open
            // (IsClear); otherwise it does nothing. The flip happens before OnSearch so the new
            // fetch sees the new flag.
            if (this.isClear)
            {
                if (this.isEvent)
                {
                    SetupEventButton(false);
                }
                else
                {
                    SetupEventButton(true);
                }

                OnSearch();
            }
        }

        void SetupEventButton(bool eventOn)
        {
            if (eventOn)
            {
                eventButton.sprite = specialOn;
                this.isEvent = true;
            }
            else
            {
                eventButton.sprite = specialOff;
                this.isEvent = false;
            }
        }

        void SetupTypeSelectButton()
        {
            // A 0.01-second tween moves the sword almost at once: to local x -29 under the
            // beginner button, or to 19 under the senior button.
            var time = 0.01f;

            switch (GameData.MultiSelectType)
            {
                case "Normal":
                    beginnerButton.sprite = beginnerOnButton;
                    seniorButton.sprite = seniorOffButton;
                    sword.sprite = beginnerOnSword;
                    LeanTween.moveLocalX(sword.gameObject, -29f, time);
                    break;
                case "Higher":
                    beginnerButton.sprite = beginnerOffButton;
                    seniorButton.sprite = seniorOnButton;
                    sword.sprite = seniorOnSword;
                    LeanTween.moveLocalX(sword.gameObject, 19f, time);
                    break;
            }
        }

        /// <summary>
        /// ビギナー<->シニアをタップ
        /// </summary>
        public void OnTypeSelect()
        {
            SceneFront.TryShowLoading(true, true);
        }

        public void OnBeginner()
        {
            // The category is stored first because SetupTypeSelectButton and OnSearch both read it
            // from GameData.
            GameData.MultiSelectType = "Normal";
            SetupTypeSelectButton();
            OnSearch();
        }

        public void OnSenior()
        {
            GameData.MultiSelectType = "Higher";
            SetupTypeSelectButton();
            OnSearch();
        }
    }
}
