/*
 * Opens the weapon or job status screen when a deck slot is held still long enough. Update checks
 * every frame, while OnPress and OnDrag feed the press state and drag delta into the base class's
 * fields.
 */
using UnityEngine;
using Nordatro.Battle;

namespace Nordatro.UI
{
  public class DeckLongTap : FormationEngine.OpenWeaponDetail {

    [SerializeField]
    bool isWeapon;

    [SerializeField]
    Model.UserWeapon weapon;

    public Model.UserWeapon Weapon 
    {
      get { return weapon; }
      set { weapon = value; }
    }
    
    [SerializeField]
    Model.UserJob job;
    
    public Model.UserJob Job 
    {
      get { return job; }
      set { job = value; }
    }
    
    protected override void LongTap(bool isWeapon)
    {

      // For example, with longTapDuration 0.5 and a press at 10.0 seconds, the first frame after
      // 10.5 counts as a long tap.
      bool isLongTap = tapFlg && Time.realtimeSinceStartup - lastTap > longTapDuration;

      // Any drag leaves delta nonzero and cancels the long tap.
      if (isLongTap && delta.Equals(Vector2.zero)) 
      {
        if(isWeapon)
        {
          if(weapon.id > 0)
          {
            WeaponStatus.StatusManager.Show(weapon);
            // Clearing tapFlg stops the screen from reopening on every frame of the same hold.
            tapFlg = false;
          }
        }
        else
        {
          // The job branch is gated by uniqueId from the base class, not by a field of job.
          if(uniqueId > 0)
          {        
            JobStatus.StatusManager.Show(job);
            tapFlg = false;
          }
        }
      }

    }

    private void OnPress(bool isPress)
    {
      Press(isPress);
    }

    private void OnDrag(Vector2 delta)
    {
      this.delta = delta;
    }

    void Update()
    {
      LongTap(isWeapon);
    }

    
  }
}
