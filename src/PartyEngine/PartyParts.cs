/*
 * Shows one deck as a header (main or sub background, name sprite by sequence, mature value) above
 * its slot views, and passes the deck and the top scroll view to each slot. If fewer than two
 * PartyPair views are assigned, two copies of the pair prefab are added under the prefab's parent.
 * SetupParts then configures indices 0 to 2.
 */
using Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Menu;
using System;

namespace PartyEngine
{
    public class PartyParts : MonoBehaviour
    {
        [SerializeField]
        GameObject pairObj = null;

        [SerializeField]
        Image headerBg = null;
        [SerializeField]
        Image deckName = null;
        [SerializeField]
        Text karma = null;
        [SerializeField]
        List<PartyPair> pairs = null;

        [Space(5)]
        [SerializeField]
        Sprite mainDeckHeader = null;
        [SerializeField]
        Sprite subDeckHeader = null;
        [SerializeField]
        Sprite[] deckNames = null;

        UserDeck _deck;
        public List<PartyPair> Pairs
        {
            get
            {
                return pairs;
            }
        }

        public UserDeck Deck
        {
            get
            {
                return _deck;
            }
        }

        public void Setup( UserDeck deck )
        {
            _deck = deck;
            // deck_type 1 selects the main-deck header; any other value selects the sub header.
            headerBg.sprite = deck.deck_type == 1 ? mainDeckHeader : subDeckHeader;
            headerBg.SetNativeSize();

            // sequence is 1-based: sequence 1 uses deckNames[0].
            deckName.sprite = deckNames[ deck.sequence - 1 ];
            deckName.SetNativeSize();

            karma.text = deck.mature.ToString();

            if( pairs.Count < 2 )
            {
                for( int i = 0; i < 2; i++ )
                {
                    var obj = Instantiate( pairObj );
                    obj.transform.SetParent( pairObj.transform.parent );
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    pairs.Add( obj.GetComponent<PartyPair>() );
                }
            }

            SetupParts();
        }

        public void SetMature( int mature )
        {
            karma.text = mature.ToString();
        }

        void SetupParts()
        {
            for( int i = 0; i < 3; i++ )
            {
                // Each pair gets its 0-based index, which it compares with the deck's weapon
                // count.
                pairs[ i ].Setup( i, _deck );
                pairs[ i ].SetScroll( PartyScene.Instance.TopUI.ScrollView );
            }
        }
    }
}
