/*
 * Tap catcher for the Cranberry cut-in: a tap restores the character face, hides this receiver and
 * the cut-in texture, runs the cut-in's stop animation and stops both cut-in voice lines.
 */
using Nordatro;
using UnityEngine;

namespace RepairEngine
{
    public class CranReceiver : MonoBehaviour
    {
        [SerializeField] private UITexture cran;
        private int voiceAssetId = 2016;
        private int voiceId1 = 11;
        private int voiceId2 = 12;

        private void OnClick()
        {
            SingletonMonoBehaviour<RepairMaker>.Instance.CranberryFaceChange(true);

            gameObject.SetActive(false);
            cran.gameObject.SetActive(false);
            cran.GetComponent<Cranberry>().StopEffect();
            SoundController.StopVoice(voiceAssetId, voiceId1);
            SoundController.StopVoice(voiceAssetId, voiceId2);
        }
    }
}
