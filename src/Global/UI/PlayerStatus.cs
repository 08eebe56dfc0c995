/*
 * Shows the player's rank, experience, MP and currencies in the header. It also shows the
 * unread-topics badges. Awake subscribes a setter to each observable value on Menu.UserManager and
 * calls Notice on every value once a user id above 0 exists. OnDestroy removes the same handlers.
 * MP arrives as two separate values, which are cached here and combined into one label and gauge.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
    public class PlayerStatus : MonoBehaviour
    {
        [SerializeField]
        Text rankValue;

        [SerializeField]
        Text expValue;

        [SerializeField]
        Text mpValue;

        [SerializeField]
        Text rubyValue;

        [SerializeField]
        Text diamondValue;

        [SerializeField]
        Text medalValue;

        [SerializeField]
        Text emeraldValue;

        [SerializeField]
        Image expGauge;

        [SerializeField]
        Image mpGauge;

        [SerializeField]
        GameObject menuAttention;

        [SerializeField]
        GameObject topicsAttention;

        /// <summary>
        /// Both start at 1 so the gauge has a defined fraction before either MP value arrives.
        /// </summary>
        int currentMp = 1;
        int maximumMp = 1;

        void Awake()
        {
            Menu.UserManager.Rank.action += SetRank;
            Menu.UserManager.ExpRate.action += SetExpRate;
            Menu.UserManager.Mp.action += SetMpCurrent;
            Menu.UserManager.MaxMp.action += SetMpMaximum;
            Menu.UserManager.Ruby.action += SetRuby;
            Menu.UserManager.Diamond.action += SetDiamond;
            Menu.UserManager.Medal.action += SetMedal;
            Menu.UserManager.Emerald.action += SetEmerald;
            Menu.UserManager.UnreadTopics.action += SetMenuAttention;
            // With no user id yet, only the subscriptions are made and the labels keep their
            // defaults.
            if( 0 < Menu.UserManager.userId )
            {
                Menu.UserManager.Rank.Notice();
                Menu.UserManager.ExpRate.Notice();
                Menu.UserManager.Mp.Notice();
                Menu.UserManager.MaxMp.Notice();
                Menu.UserManager.Ruby.Notice();
                Menu.UserManager.Diamond.Notice();
                Menu.UserManager.Medal.Notice();
                Menu.UserManager.Emerald.Notice();
                Menu.UserManager.UnreadTopics.Notice();
            }
        }

        /// <summary>
        /// Removes every handler Awake added, so the user values stop calling into a destroyed
        /// component.
        /// </summary>
        void OnDestroy()
        {
            Menu.UserManager.Rank.action -= SetRank;
            Menu.UserManager.ExpRate.action -= SetExpRate;
            Menu.UserManager.Mp.action -= SetMpCurrent;
            Menu.UserManager.MaxMp.action -= SetMpMaximum;
            Menu.UserManager.Ruby.action -= SetRuby;
            Menu.UserManager.Diamond.action -= SetDiamond;
            Menu.UserManager.Medal.action -= SetMedal;
            Menu.UserManager.Emerald.action -= SetEmerald;
            Menu.UserManager.UnreadTopics.action -= SetMenuAttention;
        }

        /// <summary>
        /// One unread flag drives both the topics badge and the menu badge.
        /// </summary>
        public void SetMenuAttention( bool value )
        {
            topicsAttention.SetActive( value );
            menuAttention.SetActive( value );
        }

        public void SetRank( int value )
        {
            rankValue.text = value.ToString();
        }

        public void SetExpRate( float rate )
        {
            // The rate is a 0 to 1 fraction: 0.456 shows 45 (floored) and fills the gauge to
            // 0.456.
            expValue.text = Mathf.FloorToInt( rate*100 ).ToString();
            expGauge.fillAmount = rate;
        }

        public void SetRuby(int value)
        {
            rubyValue.text = value.ToString();
        }

        public void SetDiamond(int value)
        {
            diamondValue.text = value.ToString();
        }

        public void SetMedal(int value)
        {
            medalValue.text = value.ToString();
        }

        public void SetEmerald(int value)
        {
            emeraldValue.text = value.ToString();
        }

        public void SetMpCurrent( int value )
        {
            currentMp = value;
            UpdateMp();
        }
        public void SetMpMaximum( int value )
        {
            maximumMp = value;
            UpdateMp();
        }
        /// <summary>
        /// Current 30 and maximum 50 show 30/50 and a fill of 0.6. The casts make the division
        /// floating point, not integer.
        /// </summary>
        public void UpdateMp()
        {
            mpValue.text = currentMp + "/" + maximumMp;
            mpGauge.fillAmount = ( float )currentMp / ( float )maximumMp;
        }
    }
}
