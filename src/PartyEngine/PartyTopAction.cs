/*
 * Entering the top state caps the frame rate at 30 and shows TopUI with header, footer and arrows.
 * It also hides the sort button, builds the deck scroll and sets up the soul sort panel. Leaving
 * only hides the arrows again.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using PartyEngine;
using UnityEngine;

namespace PartyEngine
{
    [Category("Party")]
    public class PartyTopAction : ActionTask
    {
        protected override void OnExecute()
        {
            Nordatro.Setting.SetFPS( 30 );

            PartyScene.Instance.GeneralUI.ArrowActive(true);
            PartyScene.Instance.TopUI.gameObject.SetActive( true );
            PartyScene.Instance.GeneralUI.SetHeaderText( "装備" );
            PartyScene.Instance.GeneralUI.HeaderActive(true);
            PartyScene.Instance.GeneralUI.FooterActive(true);
            PartyScene.Instance.GeneralUI.SortButtonActive(false);
            PartyScene.Instance.TopUI.MakeScroll();
            PartyScene.Instance.SoulSort.Setup();
        }

        protected override void OnStop()
        {
            PartyScene.Instance.GeneralUI.ArrowActive(false);
        }
    }
}
