/*
 * Scene root for the party screen. It holds the UI panels, the sort panels and the slot being
 * edited, and other classes reach it through Instance. SceneSendKey names the events that drive
 * the state machine, and PartySceneCondition matches events by these names. LoadStart clears
 * isReady and sets startFlag, LoadFinish ends the loading display and sets isReady, and
 * SetEnable(false) resets both flags. DeckConvertAll turns TopUI's cached decks into one update
 * request.
 */
using Menu.NC;
using ParadoxNotion;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Model;
using AssetLoad;
using Menu;

namespace PartyEngine
{
    public class PartyScene : Menu.NC.SceneManager<PartyScene>, Nordatro.ISceneRootEnable
    {
        public enum SceneSendKey
        {
            Standby,
            Load,
            Top,
            WeaponList,
            SoulList,
            WeaponSort,
        }

        [SerializeField]
        bool isReady;
        [SerializeField]
        bool isEnable;

        [SerializeField]
        GeneralUI generalUI;
        [SerializeField]
        TopUI topUI;
        [SerializeField]
        WeaponListUI wepaonlistUI;
        [SerializeField]
        SoulListUI soulListUI;
        /// <summary>
        /// Backing field of PartySelectPair: the slot tapped before a weapon or soul list event was
        /// sent.
        /// </summary>
        PartyPair selectedPosition;
        PartyPair targetPosition;
        [SerializeField]
        WeaponSort weaponSort;
        [SerializeField]
        SoulSort soulSort;

        /// <summary>
        /// Soul textures loaded by PartyPair, keyed by texture id; UnloadPartyTexture releases each
        /// one and empties the map.
        /// </summary>
        Dictionary<int, Texture2D> soulTextures = new Dictionary<int, Texture2D>();

        public PartyPair PartySelectPair
        {
            get
            {
                return this.selectedPosition;
            }
            set
            {
                this.selectedPosition = value;
            }
        }

        public PartyPair ListSelectPair
        {
            get
            {
                return this.targetPosition;
            }
            set
            {
                this.targetPosition = value;
            }
        }

        public GeneralUI GeneralUI
        {
            get
            {
                return generalUI;
            }
        }

        public TopUI TopUI
        {
            get
            {
                return topUI;
            }
        }

        public WeaponListUI WeaponUI
        {
            get
            {
                return wepaonlistUI;
            }
        }

        public SoulListUI SoulListUI
        {
            get
            {
                return soulListUI;
            }
        }

        public Dictionary<int, Texture2D> SoulTextures
        {
            get
            {
                return soulTextures;
            }
        }

        public WeaponSort WeaponSort
        {
            get
            {
                return weaponSort;
            }
        }

        public SoulSort SoulSort
        {
            get
            {
                return soulSort;
            }
        }

        public bool IsReady
        {
            get
            {
                return isReady;
            }
        }

        public bool IsEnable
        {
            get
            {
                return isEnable;
            }
        }

        public void LoadStart()
        {
            isReady = false;
            // PartyStandbyCheckAction watches startFlag and keeps sending Standby while it is
            // false.
            startFlag = true;
        }

        public void LoadFinish()
        {
            Nordatro.SceneManager.SetLoading( false );
            isReady = true;
        }

        /// <summary>
        /// Disabling also clears startFlag and isReady, while enabling leaves them for LoadStart
        /// and LoadFinish to set.
        /// </summary>
        public void SetEnable( bool value )
        {
            isEnable = value;
            if( !value )
            {
                startFlag = value;
                isReady = value;
            }
        }

        public void UnloadPartyTexture()
        {
            foreach( var tex in soulTextures.Values )
            {
                Unloader.Texture( tex );
            }

            soulTextures.Clear();
        }

        /// <summary>
        /// Builds one request entry per cached deck, keeping each deck's array index through
        /// Select((v, i)). Null decks, and decks that DeckConvert rejects, leave null entries.
        /// </summary>
        public ApiCall.UpdateUserDecksRequest DeckConvertAll()
        {
            var decks = new ApiCall.UpdateUserDeckRequest[ topUI.DeckCache.user_decks.Length ];
            foreach( var deck in topUI.DeckCache.user_decks.Select( ( v, i ) =>
            {
                return new { v, i };
            } ) )
            {
                if( deck.v != null )
                {
                    decks[ deck.i ] = DeckConvert( new ClientDeck( deck.v ) );
                }
            }

            var request = new ApiCall.UpdateUserDecksRequest()
            {
                user_decks = decks,
            };
            return request;
        }

        /// <summary>
        /// Returns null for a deck with no weapons; otherwise it copies type, sequence and the job
        /// and weapon ids at positions 1 to 3.
        /// </summary>
        ApiCall.UpdateUserDeckRequest DeckConvert( ClientDeck deck )
        {
            ApiCall.UpdateUserDeckRequest request = null;
            if( deck.userWeapons.Count() > 0 )
            {
                request = new ApiCall.UpdateUserDeckRequest()
                {
                    deck_type = deck.deckType,
                    sequence = deck.deckSequence,
                    user_job_id1 = deck.GetUserJobId( 1 ),
                    user_job_id2 = deck.GetUserJobId( 2 ),
                    user_job_id3 = deck.GetUserJobId( 3 ),
                    user_weapon_id1 = deck.GetUserWeaponId( 1 ),
                    user_weapon_id2 = deck.GetUserWeaponId( 2 ),
                    user_weapon_id3 = deck.GetUserWeaponId( 3 ),
                };
            }
            return request;
        }

        public string GetFSMStatus()
        {
            return owner.currentStateName;
        }
    }
}
