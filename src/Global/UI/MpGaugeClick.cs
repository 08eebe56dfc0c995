/*
 * Counts down to the next MP recovery on the header gauge. It ticks once per real-time second
 * while MP is below full and recovery has a positive unit time. Each tick shows the remaining time
 * as minutes and seconds and decrements the shared counter. When the shown value reaches zero it
 * adds one MP and restarts the counter. Clicking opens the MP recovery confirmation when MP is not
 * full.
 */
using UnityEngine;
using UnityEngine.UI;
using SupplyEngine;
using System;

namespace Global.UI
{
    public class MpGaugeClick : MonoBehaviour
    {
        [SerializeField]
        Text timeLabel;

        [SerializeField]
        Image gauge;

        /// <summary>
        /// Real-time start of the current one-second tick; 0 means no tick is running yet.
        /// </summary>
        private float timer;
        private float limit = 1f;

        private void OnClick()
        {
            if ( Menu.UserManager.MpRate < 1 )
            {
                Nordatro.SceneFront.Instance.ShowMpRecoveryConfirm(SupplyRecoveryConfirm.PopupType.Root);
                LogChatEngine.ChatManager.SetType( LogChatEngine.ChatType.Standby );
            }
        }

        void Update()
        {
            // A unit time of 0 or less turns the countdown off completely, leaving the label as it
            // was.
            if( Menu.UserManager.mpRecoveryUnitTime > 0 )
            {
                CountDown();
            }
        }
        
        private void CountDown()
        {
            if ( Menu.UserManager.MpRate < 1 )
            {
                if ( timer == 0 )
                {
                    timer = Time.realtimeSinceStartup;
                    timeLabel.enabled = true;
                }

                if ( Time.realtimeSinceStartup - timer >= limit )
                {
                    var time = new TimeSpan( 0, 0, Menu.UserManager.nextMpRecoveryTime );
                    // TimeSpan.ToString gives hh:mm:ss for under a day, and Substring(3) drops the
                    // hours: 125 s gives 00:02:05 and shows 02:05.
                    timeLabel.text = time.ToString().Substring(3);
                    Menu.UserManager.nextMpRecoveryTime--;

                    // The zero check uses the value from before the decrement. With a unit time of
                    // 300, the counter goes from 0 to -1 and is then reset to 299, which the next
                    // tick shows.
                    if ( time.TotalSeconds == 0 )
                    {
                        Menu.UserManager.mp++;
                        Menu.UserManager.nextMpRecoveryTime = Menu.UserManager.mpRecoveryUnitTime - 1;
                        gauge.fillAmount = Menu.UserManager.MpRate;
                    }
                    timer = 0;
                }
            }
            else
            {
                // At full MP the label is hidden, but the tick timer keeps its value.
                timeLabel.enabled = false;
            }
        }
    }
}
