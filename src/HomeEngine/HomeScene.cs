/*
 * Singleton root of the home scene that tracks load and enable flags and exposes its state,
 * canvases and current page type statically. LoadStart sets isLoad and clears isReady, and
 * LoadFinish sets isReady, which HomeAction polls before switching scenes. SetEnable(false) clears
 * both load flags, so the next entry has to load again.
 */
using UnityEngine;
using Nordatro;
using Menu;
using System;
using HomeEngine.UI;

namespace HomeEngine
{
    public class HomeScene : SingletonMonoBehaviour<HomeScene>, ISceneRootEnable
    {
        public enum Type
        {
            HomeTop,
            QuestMenu,
            QuestSelect,
            MultiEntry,
            MultiRecruit,
        }

        /// <summary>
        /// Page to show; read as HomeTop when no instance exists and written only when one does.
        /// </summary>
        [SerializeField]
        Type pageType;

        [SerializeField]
        bool isLoad;

        [SerializeField]
        bool isReady;

        [SerializeField]
        bool isEnable;

        [SerializeField]
        HomeState homeState;

#pragma warning disable 0414

        [SerializeField]
        HomeCanvas canvas;

        [SerializeField]
        BonusCanvas bonus;

#pragma warning restore 0414

        public bool IsLoad
        {
            get { return isLoad; }
        }

        public bool IsReady
        {
            get { return isReady; }
        }

        public bool IsEnable
        {
            get { return isEnable; }
        }

        /// <summary>
        /// These static accessors read Instance without checking HasInstance, unlike PageType.
        /// </summary>
        public static HomeState State
        {
            get
            {
                return Instance.homeState;
            }
        }

        public static HomeCanvas Canvas
        {
            get
            {
                return Instance.canvas;
            }
        }

        public static BonusCanvas Bonus
        {
            get
            {
                return Instance.bonus;
            }
        }

        public static Type PageType
        {
            get
            {
                return HasInstance ? Instance.pageType : Type.HomeTop;
            }
            set
            {
                TryAction(ins => { ins.pageType = value; });
            }
        }

        public static void GirlVoiceEnable(bool value)
        {
            // Does nothing without an instance; otherwise sets the top girl's auto voice flag.
            if (HasInstance)
            {
                Canvas.Top.Girl.PlayAutoVoice = value;
            }
        }

        public void LoadStart()
        {
            isLoad = true;
            isReady = false;
        }

        public void LoadFinish()
        {
            isReady = true;
        }

        public void SetEnable(bool value)
        {
            isEnable = value;

            // Only disabling resets the load flags; enabling leaves them as they are.
            if (!value)
            {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
