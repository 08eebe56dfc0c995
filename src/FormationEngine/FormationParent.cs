/*
 * Click, press and drag handler for a formation list entry, built on OpenWeaponDetail. In the
 * Weapon state a click swaps the weapon at DeckManager.sourceId for this one, or adds this weapon
 * to the party when sourceId is not above 0. Both paths run PartyChange coroutines with loading
 * shown. In JobList a click swaps jobs when sourceId is above 0, then refreshes JobMaker.
 */
using UnityEngine;
using BattleEngine;
using Menu;
using Global.UI;
using Nordatro;

namespace FormationEngine
{
  public class FormationParent : OpenWeaponDetail
  {
    [SerializeField] UIDraggableCamera draggableCamera;

    void OnClick()
    {
      SelectCharacter();
    }

    void OnPress(bool isPress)
    {
      Press(isPress);
    }

    void CheckHunt()
    {
    }

    /// <summary>
    /// Long-tap is turned on in Weapon and off in JobList; other states leave it unchanged.
    /// </summary>
    void Update()
    {
      switch(Nordatro.SingletonMonoBehaviour<FormationSceneManager>.Instance.GetFSMStatus())
      {
        case "Weapon":
          LongTap(true);
          break;
        case "JobList":
          LongTap(false);
          break;
      }
    }

    void OnDrag(Vector2 delta)
    {
      this.delta = delta;
    }

    void SelectCharacter()
    {
      //ここに武器装着処理
      switch(Nordatro.SingletonMonoBehaviour<FormationSceneManager>.Instance.GetFSMStatus())
      {
        case "Weapon":
          if(DeckManager.sourceId > 0)
          {
            // This return also skips the Top event at the end, so clicking such a weapon leaves
            // the state as it was.
            if(DeckManager.userWeapons[uniqueId].IsHunt)
              return;
            // Clicking the entry that is already sourceId changes nothing but still falls through
            // to the Top event.
            if(DeckManager.sourceId != uniqueId)
            {
              SceneFront.TryShowLoading(true, true);
              Nordatro.SingletonMonoBehaviour<WeaponMaker>.Instance.StopMake();
              StartCoroutine(Nordatro.SingletonMonoBehaviour<PartyChange>.Instance.ChangeWeapon(DeckManager.userWeapons[DeckManager.sourceId],DeckManager.userWeapons[uniqueId]));
            }
          }
          else
          {
            SceneFront.TryShowLoading(true, true);
            StartCoroutine(Nordatro.SingletonMonoBehaviour<PartyChange>.Instance.AddPartyPair(DeckManager.userWeapons[uniqueId]));
          }
          break;
        case "JobList":
          if(DeckManager.sourceId > 0)
          {
            SceneFront.TryShowLoading(true, true);
            Nordatro.SingletonMonoBehaviour<WeaponMaker>.Instance.StopMake();
            ClientJob swapJob = DeckManager.userJobs[DeckManager.sourceId];
            ClientJob baseJob = DeckManager.userJobs[uniqueId];
            // JobChange is called directly here, not started as a coroutine as on the weapon
            // paths.
            Nordatro.SingletonMonoBehaviour<PartyChange>.Instance.JobChange(swapJob,baseJob);
          }
          Nordatro.SingletonMonoBehaviour<JobMaker>.Instance.Refresh();
          break;
      }
      Nordatro.SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.Top);
    }
  }
}
