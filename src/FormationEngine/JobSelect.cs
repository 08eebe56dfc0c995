/*
 * A job slot on the formation screen, built on OpenWeaponDetail's press and long-tap handling:
 * clicking a slot records its position and unique id, then sends JobList, unless the slot's weapon
 * is on a hunt.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
public class JobSelect : OpenWeaponDetail 
{
  [SerializeField]
  private UIDragScrollView dragScrollView;

  void OnPress (bool isPress) 
  {
    Press (isPress);
  }

  /// <summary>
  /// The collider check runs every frame, so a slot whose id becomes positive later starts taking
  /// input.
  /// </summary>
  void Update()
  {
    LongTap(false);
    // ダミーの場合はのぞく
    if(this.uniqueId <= 0) {
      GetComponent<BoxCollider>().enabled = false;
    } else {
      GetComponent<BoxCollider>().enabled = true;
    }
  }

  void OnDrag(Vector2 delta)
  {
    this.delta = delta;
  }

  void OnClick() 
  {
    tapFlg = false; 
    if(DeckManager.UserDecks[new Menu.DeckKey(key)].weapons.ContainsKey(key) && DeckManager.UserDecks[new Menu.DeckKey(key)].weapons[key].IsHunt)
    {
      Nordatro.SceneFront.TryShowConfirm("任務中は編成できません",()=>{});
      return;
    }
    else 
    {
      ToNextState();
    }
  }

  private void ToNextState()
  {
    SingletonMonoBehaviour<PartyChange>.Instance.selectedPosition = new Menu.PositionKey(key);
    DeckManager.sourceId = this.uniqueId;
    SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.JobList);
  }

  public Menu.PositionKey key;
}
}
