/*
 * Displays one weapon-and-soul slot of a deck and routes taps on it into the party scene. Setup
 * and UpdatePair use the deck's weapon count to decide whether the slot is filled, the next free
 * slot (focused empty frame) or disabled. Filled slots copy the weapon's state into icons, gauges
 * and effects through a ClientWeapon. Face and soul textures load over several frames through two
 * enumerators that Update advances by hand. Soul textures are recorded in jobTextures and in the
 * scene's SoulTextures, which UnloadPartyTexture later releases.
 */
using Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Menu;
using Global.UI;
using AssetLoad;

namespace PartyEngine
{
    public class PartyPair : MonoBehaviour
    {
        [SerializeField]
        GameObject rootObject = null;
        [SerializeField]
        GameObject emptyObject = null;

        [SerializeField]
        UIDragScrollView dragScrollView = null;

        [Space(5)]
        [SerializeField]
        RawImage face = null;
        [SerializeField]
        RawImage soulImage = null;
        [SerializeField]
        Text soulLevel = null;
        [SerializeField]
        Image soulRank = null;
        [SerializeField]
        Image frame = null;
        [SerializeField]
        Text weaponName = null;
        [SerializeField]
        Image rarityIcon = null;
        [SerializeField]
        Image hpGauge = null;
        [SerializeField]
        Image mpGauge = null;
        [SerializeField]
        Image heart = null;
        [SerializeField]
        Image attackRank = null;
        [SerializeField]
        Image defenseRank = null;
        [SerializeField]
        Image mpIcon = null;
        [SerializeField]
        Text weaponLevel = null;
        [SerializeField]
        Image assistantMark = null;
        [SerializeField]
        ButtonEvent button = null;
        [SerializeField]
        GameObject damagedObject = null;

        [Space(5)]
        [SerializeField]
        Image statusIcon = null;
        [SerializeField]
        Image lpIcon = null;
        [SerializeField]
        Image hpIcon = null;

        [Space(5)]
        [SerializeField]
        Sprite frameEnable = null;
        [SerializeField]
        Sprite frameDisable = null;
        [SerializeField]
        Sprite frameFocus = null;
        [Space(5)]
        [SerializeField]
        Sprite lostSprite = null;
        [SerializeField]
        Sprite emptySprite = null;
        [SerializeField]
        Sprite missionSprite = null;
        [SerializeField]
        Sprite repairSprite = null;
        [Space(5)]
        [SerializeField]
        Sprite hpWarning = null;
        [SerializeField]
        Sprite hpDanger = null;
        [Space(5)]
        [SerializeField]
        Sprite lpWarning = null;
        [SerializeField]
        Sprite lpDanger = null;
        [Space(5)]
        [SerializeField]
        Sprite emptyHeart = null;
        [SerializeField]
        Sprite heartSprite = null;
        [SerializeField]
        Sprite burningHeart = null;

        [Space(5)]
        [SerializeField]
        Sprite[] soulRankSprites = null;

        /// <summary>
        /// Per-slot texture cache keyed by user job id. A null value marks a load in progress, and
        /// SetupJob removes such placeholders when it abandons a load.
        /// </summary>
        Dictionary<int, Texture2D> jobTextures = new Dictionary<int, Texture2D>();

        UserDeck _deck;
        /// <summary>
        /// Deck type, deck sequence and 1-based slot position, built in Setup and read back by
        /// UpdatePair and the deck lookups.
        /// </summary>
        Menu.PositionKey key;

        public UserDeck Deck { get { return _deck; } }
        public Menu.PositionKey Position { get { return key; } }

        [SerializeField]
        UserWeapon _weapon;
        ClientWeapon _clientWeapon;
        public UserWeapon Weapon { get { return _weapon; } }
        [SerializeField]
        UserJob _job;
        public UserJob Job { get { return _job; } }

        bool isEmpty;
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
        }
        
        public void OnSoulClick()
        {
            // A weapon that is out hunting blocks editing: a confirm dialog is shown, its callback
            // calls TryShowLoading, and nothing is sent.
            if( _weapon.hunting )
            {
                Nordatro.SceneFront.TryAction( ( manager ) =>
                {
                    manager.ShowConfirm( "遠征中は編成出来ません。", ( () => { Nordatro.SceneFront.TryShowLoading( false, true ); } ) );
                } );
                return;
            }

            // The selected slot is stored first, so it is already in place when the SoulList event
            // is sent.
            PartyScene.Instance.PartySelectPair = this;
            PartyScene.Instance.SendEvent( PartyScene.SceneSendKey.SoulList );
        }

        /// <summary>
        /// Same hunting guard and hand-off as OnSoulClick, but it sends the WeaponList event.
        /// </summary>
        public void OnWeaponClick()
        {
            if( _weapon.hunting )
            {
                Nordatro.SceneFront.TryAction( ( manager ) =>
                {
                    manager.ShowConfirm( "遠征中は編成出来ません。", ( () => { Nordatro.SceneFront.TryShowLoading( false, true ); } ) );
                } );
                return;
            }

            PartyScene.Instance.PartySelectPair = this;
            PartyScene.Instance.SendEvent( PartyScene.SceneSendKey.WeaponList );
        }

        /// <summary>
        /// i is the 0-based slot index, and the position key stores i + 1. Slots below the deck's
        /// weapon count are filled from the same index of user_weapons and user_jobs, and the rest
        /// are cleared. For example, with two weapons, i = 0 and 1 are filled, and i = 2 is empty
        /// and shown by SetBg as the focused next slot.
        /// </summary>
        public void Setup( int i, UserDeck deck )
        {
            _deck = deck;
            key = new Menu.PositionKey( deck.deck_type, deck.sequence, i + 1 );
            // SetBg reads _deck.user_weapons, so _deck must be assigned above first.
            SetBg( i );

            if( i < _deck.user_weapons.Length )
            {
                isEmpty = false;
                SetPair( _deck.user_weapons[ i ], _deck.user_jobs[ i ] );
            }
            else
            {
                isEmpty = true;
                SetEmpty();
            }
        }

        /// <summary>
        /// Loaders for the face and soul textures; each is null when none is running.
        /// </summary>
        IEnumerator weaponLoad;
        IEnumerator jobLoad;

        /// <summary>
        /// Steps each loader once per frame instead of running it as a coroutine, and drops a
        /// loader once MoveNext returns false. Steps only happen while Unity calls Update, i.e.
        /// while the component is enabled and active.
        /// </summary>
        void Update()
        {
            if( weaponLoad != null &&
                !weaponLoad.MoveNext() )
            {
                weaponLoad = null;
            }

            if( jobLoad != null &&
                !jobLoad.MoveNext() )
            {
                jobLoad = null;
            }
        }

        /// <summary>
        /// Hides the face, then polls GirlsFace.Fetch once per frame with the weapon id and its
        /// break flag until a texture comes back, and shows it at native size. The loop only runs
        /// while face.texture is null, so UpdatePair clears the texture before reloading.
        /// </summary>
        IEnumerator SetupWeaponTexture( UserWeapon weapon )
        {
            face.enabled = false;
            while( face.texture == null )
            {
                yield return null;
                face.texture = Nordatro.Cache.GirlsFace.Fetch( weapon.weapon_id, weapon.IsBreak() );
            }
            face.enabled = true;
            face.SetNativeSize();
        }

        /// <summary>
        /// Same polling shape for the soul image. The first request for a job id loads the asset
        /// bundle one step per frame, takes the "stand_m" texture and records it in jobTextures and
        /// in the scene's SoulTextures under the job's texture id. A request for an id already
        /// present waits until its entry is non-null. The PartnerParts asset is disposed at the end
        /// of each loop pass, or when the enumerator is disposed mid-load.
        /// </summary>
        IEnumerator SetupJobTexture( UserJob job )
        {
            soulImage.enabled = false;
            while( soulImage.texture == null )
            {
                yield return null;

                var path = job.job.texture_id;
                using( var asset = new PartnerParts( path ) )
                {
                    if( !jobTextures.ContainsKey( job.id ) )
                    {
                        // A null placeholder marks this id as loading before the bundle work
                        // starts.
                        jobTextures[ job.id ] = null;
                        var load = asset.LoadBundle();
                        while( load.MoveNext() )
                        {
                            yield return null;
                        }

                        var tex = asset.LoadTexture( "stand_m" );
                        jobTextures[ job.id ] = tex;
                        PartyScene.Instance.SoulTextures[ path ] = tex;

                        soulImage.texture = tex;
                        soulImage.SetNativeSize();
                        soulImage.enabled = true;
                    }
                    else
                    {
                        while( jobTextures[ job.id ] == null )
                        {
                            yield return null;
                        }

                        soulImage.texture = jobTextures[ job.id ];
                        soulImage.SetNativeSize();
                        soulImage.enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes this slot from a new DeckCache after a list selection, branching on the
        /// scene's current state name. "WeaponList" reloads weapon and soul, "SoulList" reloads
        /// only the soul, and other states only update the deck, background, _weapon and _job. With
        /// no weapon, the slot is a focused empty slot unless user_weapons.Length &lt; position -
        /// 1. For example, at position 3 one weapon gives 1 &lt; 2, an unfocused empty slot, while
        /// two weapons give 2 &lt; 2, false, a focused one.
        /// </summary>
        public void UpdatePair()
        {

            var deckCache = new DeckCache();
            _deck = deckCache.GetDeck( key.deckSequence );
            var index = ( key.deckSequence - 1 );

            SetBg( index );
            _weapon = deckCache.GetDeckWeapon( key.deckSequence, key.position );
            _job = deckCache.GetDeckSoul( key.deckSequence, key.position );
            switch( PartyScene.Instance.CurrentStateName )
            {
                case "WeaponList":
                    // Cleared so SetupWeaponTexture's wait loop runs and fetches the new face.
                    face.texture = null;
                    if( _weapon != null )
                    {
                        SetDeckWeapon();
                        SetupWeapon( _weapon );
                        // Cleared for the same reason, so the soul loader's wait loop runs again.
                        soulImage.texture = null;
                        SetupJob( deckCache.GetDeckSoul( key.deckSequence, key.position ) );
                        PairActive();
                    }
                    else if( _deck.user_weapons.Length < key.position - 1 )
                    {
                        SetEmpty( false );
                    }
                    else
                    {
                        SetEmpty( true );
                    }
                    break;

                case "SoulList":
                    if( _weapon != null )
                    {
                        SetDeckJob();
                        soulImage.texture = null;
                        SetupJob( _job );
                        PairActive();
                    }
                    else if( _deck.user_weapons.Length < key.position - 1 )
                    {
                        SetEmpty( false );
                    }
                    else
                    {
                        SetEmpty( true );
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows an empty slot. focus true means the next slot that can take a weapon (empty object
        /// shown, focus frame), and false means a disabled frame. Both clear weapon, soul and name
        /// through the parameterless SetEmpty.
        /// </summary>
        public void SetEmpty( bool focus )
        {
            isEmpty = true;
            rootObject.SetActive( false );
            emptyObject.SetActive( focus );
            frame.sprite = focus ? frameFocus : frameDisable;

            SetEmpty();
        }

        /// <summary>
        /// Like SetEmpty(true), but it keeps _weapon, _job and the name text.
        /// </summary>
        public void EmptyFocus()
        {
            isEmpty = true;
            rootObject.SetActive( false );
            emptyObject.SetActive( true );
            frame.sprite = frameFocus;
        }

        public void SetScroll( UIScrollView scrollView )
        {
            dragScrollView.scrollView = scrollView;
        }

        /// <summary>
        /// Reads this slot's weapon from TopUI's deck cache, where sequence and position are
        /// 1-based, hence the -1. _weapon is left unchanged when the position is past the deck's
        /// weapons.
        /// </summary>
        void SetDeckWeapon()
        {
            var decks = PartyScene.Instance.TopUI.DeckCache.user_decks;
            var deck = decks[ key.deckSequence - 1 ];
            if( key.position - 1 < deck.user_weapons.Length )
            {
                _weapon = deck.user_weapons[ key.position - 1 ];
            }
        }

        /// <summary>
        /// Same 1-based lookup for the soul, in the deck's user_jobs.
        /// </summary>
        void SetDeckJob()
        {
            _job = PartyScene.Instance.TopUI.DeckCache.user_decks[ key.deckSequence - 1 ].user_jobs[ key.position - 1 ];
        }

        /// <summary>
        /// Marks the slot filled and shows its contents. When a weapon or soul is selected in the
        /// list UIs, it first re-reads this slot's entry from TopUI's deck cache.
        /// </summary>
        void PairActive()
        {
            if( PartyScene.Instance.WeaponUI.SelectedWeapon != null )
            {
                SetDeckWeapon();
            }

            if( PartyScene.Instance.SoulListUI.SelectedSoul != null )
            {
                SetDeckJob();
            }

            isEmpty = false;
            rootObject.SetActive( true );
            emptyObject.SetActive( false );
            frame.sprite = frameEnable;
        }

        /// <summary>
        /// Compares the slot index with the weapon count. An index equal to the count is the next
        /// free slot (focused empty), a lower one is filled, and a higher one is disabled. With two
        /// weapons, 0 and 1 are filled and 2 is focused; with one weapon, 2 is disabled.
        /// </summary>
        void SetBg( int i )
        {
            if( i == _deck.user_weapons.Length )
            {
                EmptyFocus();
            }
            else if( i < _deck.user_weapons.Length )
            {
                PairActive();
            }
            else
            {
                rootObject.SetActive( false );
                emptyObject.SetActive( false );
                frame.sprite = frameDisable;
            }
        }

        void SetPair( UserWeapon weapon, UserJob job )
        {
            SetupWeapon( weapon );
            SetupJob( job );

        }

        /// <summary>
        /// Wraps the weapon in a ClientWeapon, attaches master data by weapon_id, fills the icons,
        /// gauges and texts, then starts the face loader.
        /// </summary>
        void SetupWeapon( UserWeapon weapon )
        {
            _clientWeapon = new ClientWeapon( weapon );
            _weapon = weapon;
            _weapon.weapon = Nordatro.MasterData.GetWeapon( _weapon.weapon_id );
            rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityIcon( _weapon.weapon.rarity_code );
            rarityIcon.SetNativeSize();
            attackRank.sprite = Nordatro.UI.IconAtlas.ParameterRank( _weapon.attack_rank );
            attackRank.SetNativeSize();
            // Rank icons are drawn at 80% of their native size.
            attackRank.transform.localScale = Vector3.one * 0.8f;
            defenseRank.sprite = Nordatro.UI.IconAtlas.ParameterRank( _weapon.defense_rank );
            defenseRank.SetNativeSize();
            defenseRank.transform.localScale = Vector3.one * 0.8f;

            // The MP icon shows only when MpRate is below 1.0.
            mpIcon.enabled = ( _weapon.MpRate() < 1.0f );
            // The assistant mark appears when this weapon's id matches the game's assistant weapon
            // id.
            assistantMark.gameObject.SetActive( ( Nordatro.GameData.AssistantWeaponId == _weapon.weapon_id ) );

            hpGauge.fillAmount = _weapon.HpRate();

            weaponName.text = _weapon.weapon.name;
            weaponLevel.text = _weapon.level.ToString();

            SetHeart( _weapon );

            // These helpers read _clientWeapon, which must already be set above.
            SetHpIcon();
            SetStatusIcon();
            SetLpIcon();

            SetDamagedEffect();

            // Assigning replaces any running face loader; Update drives the new one from the next
            // frame.
            weaponLoad = SetupWeaponTexture( _weapon );
        }

        public void OnSoulLongTap()
        {
            JobStatus.StatusManager.Show( _job );
        }

        public void OnWeaponLongTap()
        {
            WeaponStatus.StatusManager.Show( _weapon );
        }

        /// <summary>
        /// Acts only on a slot whose name text was cleared by SetEmpty and that is the next free
        /// position, i.e. user_weapons.Length equals position - 1. With two weapons, only position
        /// 3 opens the weapon list.
        /// </summary>
        public void OnEmptyClick()
        {
            if( string.IsNullOrEmpty( weaponName.text ) )
            {
                if( _deck.user_weapons.Length == key.position - 1 )
                {
                    PartyScene.Instance.PartySelectPair = this;
                    PartyScene.Instance.SendEvent( PartyScene.SceneSendKey.WeaponList );
                }
            }
        }

        /// <summary>
        /// Before a new soul load, disposes the running loader and removes every null placeholder
        /// from jobTextures, so those ids load afresh. It then attaches master data and shows the
        /// level and a rank sprite chosen by rarity (rarity 1 uses soulRankSprites[0]).
        /// </summary>
        void SetupJob( UserJob job )
        {
            if( jobLoad != null )
            {
                ( ( System.IDisposable )jobLoad ).Dispose();
                // Ids are collected first because a Dictionary cannot be changed while it is being
                // enumerated.
                var pending = new List<int>();
                foreach( var pair in jobTextures )
                {
                    if( pair.Value == null )
                    {
                        pending.Add( pair.Key );
                    }
                }
                foreach( var id in pending )
                {
                    jobTextures.Remove( id );
                }
            }

            _job = job;
            _job.job = Nordatro.MasterData.GetJob( _job.job_id );
            soulLevel.text = _job.level.ToString();
            soulRank.sprite = soulRankSprites[ _job.job.rarity - 1 ];

            jobLoad = SetupJobTexture( job );
        }

        /// <summary>
        /// Clears the slot's data; the empty name text is what OnEmptyClick checks.
        /// </summary>
        void SetEmpty()
        {
            _weapon = null;
            _job = null;
            _clientWeapon = null;
            weaponName.text = string.Empty;
        }

        void SetHeart( UserWeapon weapon )
        {
            // A burning heart takes precedence over a plain heart.
            if( weapon.burning_heart )
            {
                heart.sprite = burningHeart;
            }
            else if( weapon.heart )
            {
                heart.sprite = heartSprite;
            }
            else
            {
                heart.sprite = emptyHeart;
            }
            heart.SetNativeSize();
        }

        /// <summary>
        /// Checks in fixed priority: in dock, lost, broken, hunting. The first match shows its
        /// sprite and calls SetTaboo(true); with no match the icon is hidden and SetTaboo(false) is
        /// called.
        /// </summary>
        void SetStatusIcon()
        {
            statusIcon.enabled = true;
            if( _clientWeapon.userWeapon.in_dock )
            {
                button.SetTaboo( true );
                statusIcon.sprite = repairSprite;
            }
            else if( _clientWeapon.IsLost )
            {
                button.SetTaboo( true );
                statusIcon.sprite = lostSprite;
            }
            else if( _clientWeapon.IsBreak )
            {
                button.SetTaboo( true );
                statusIcon.sprite = emptySprite;
            }
            else if( _clientWeapon.IsHunt )
            {
                button.SetTaboo( true );
                statusIcon.sprite = missionSprite;
            }
            else
            {
                button.SetTaboo( false );
                statusIcon.enabled = false;
            }
            statusIcon.SetNativeSize();
        }

        /// <summary>
        /// Danger takes precedence over warning; with neither, the icon is hidden.
        /// </summary>
        void SetHpIcon()
        {
            hpIcon.enabled = true;
            if( _clientWeapon.HpDanger )
            {
                hpIcon.sprite = hpDanger;
            }
            else if( _clientWeapon.HpWarning )
            {
                hpIcon.sprite = hpWarning;
            }
            else
            {
                hpIcon.enabled = false;
            }
            hpIcon.SetNativeSize();
        }

        /// <summary>
        /// Same precedence as SetHpIcon, applied to the LP flags.
        /// </summary>
        void SetLpIcon()
        {
            lpIcon.enabled = true;
            if( _clientWeapon.LpDanger )
            {
                lpIcon.sprite = lpDanger;
            }
            else if( _clientWeapon.LpWarning )
            {
                lpIcon.sprite = lpWarning;
            }
            else
            {
                lpIcon.enabled = false;
            }
            lpIcon.SetNativeSize();
        }

        /// <summary>
        /// HpWarning is tested first, so a weapon with both flags gets the warning settings (2
        /// effects, 0.4 span, 1.7 total) unless it is lost. In that case the danger settings (3,
        /// 0.4, 1.0) apply instead. isRepair turns the effect off in both branches.
        /// </summary>
        void SetDamagedEffect()
        {
            if( _clientWeapon.HpWarning && !_clientWeapon.IsLost && !_clientWeapon.isRepair )
            {
                var effect = damagedObject.GetComponent<DamagedEffect>();
                effect.effectCount = 2;
                effect.effectSpan = 0.4f;
                effect.totalSpan = 1.7f;
                damagedObject.SetActive( true );
            }
            else if( _clientWeapon.HpDanger && !_clientWeapon.isRepair )
            {
                var effect = damagedObject.GetComponent<DamagedEffect>();
                effect.effectCount = 3;
                effect.effectSpan = 0.4f;
                effect.totalSpan = 1.0f;
                damagedObject.SetActive( true );
            }
            else
            {
                damagedObject.SetActive( false );
            }
        }
    }
}
