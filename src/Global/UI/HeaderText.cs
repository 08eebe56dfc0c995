/*
 * Controls the header's text areas: the player's own pub and area, another player's pub and area,
 * and a tips line. Each Show method first calls AllInactive, so only one of the three groups is
 * visible at a time. Each Set method shows its group and then writes the text. UpdatePubArea
 * changes the player's own labels without touching visibility.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
    public class HeaderText : MonoBehaviour
    {
        [SerializeField]
        Text myPubLabel;

        [SerializeField]
        Text myAreaLabel;

        [SerializeField]
        Text otherPubLabel;

        [SerializeField]
        Text otherAreaLabel;

        [SerializeField]
        Text tipsLabel;

        /// <summary>
        /// Reads the label's own active flag, so a tips line whose parent is hidden still counts as
        /// shown.
        /// </summary>
        public bool IsShowTips { get { return tipsLabel.gameObject.activeSelf; } }

        /// <summary>
        /// Returns the last tips text even while the label is hidden.
        /// </summary>
        public string TipsText { get { return tipsLabel.text; } }

        /// <summary>
        /// Only rewrites the text; the labels stay hidden if another group is showing.
        /// </summary>
        public void UpdatePubArea ( string pub, string area )
        {
            myPubLabel.text = pub;
            myAreaLabel.text = area;
        }

        public void SetPubArea ( string pub, string area )
        {
            ShowPubArea();
            UpdatePubArea( pub, area );
        }

        public void ShowPubArea ()
        {
            AllInactive();
            myPubLabel.gameObject.SetActive( true );
            myAreaLabel.gameObject.SetActive( true );
        }

        public void SetOtherPubArea ( string pub, string area )
        {
            ShowOtherPubArea();
            otherPubLabel.text = pub;
            otherAreaLabel.text = area;
        }

        public void ShowOtherPubArea ()
        {
            AllInactive();
            otherPubLabel.gameObject.SetActive( true );
            otherAreaLabel.gameObject.SetActive( true );
        }

        public void SetTips ( string text )
        {
            ShowTips();
            tipsLabel.text = text;
        }

        public void ShowTips ()
        {
            AllInactive();
            tipsLabel.gameObject.SetActive( true );
        }

        /// <summary>
        /// Hides all five labels. Every Show method starts here.
        /// </summary>
        public void AllInactive ()
        {
            myPubLabel.gameObject.SetActive( false );
            myAreaLabel.gameObject.SetActive( false );
            otherPubLabel.gameObject.SetActive( false );
            otherAreaLabel.gameObject.SetActive( false );
            tipsLabel.gameObject.SetActive( false );
        }
    }
}
