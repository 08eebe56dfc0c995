/*
 * Shows how well a job suits one weapon type from an integer rank. The special sprite marks the
 * level. The icon is grey for negative ranks and white otherwise. The effect object shows only for
 * positive ranks.
 */
using Nordatro.UI;
using Model;
using UnityEngine;
using Menu;

namespace JobDetailEngine
{
  public class JobDetailTypeIcon : MonoBehaviour
  {
    const string veryWeak = "icon_fit_weapontype_veryweak";
    const string weak = "icon_fit_weapontype_weak";
    const string good = "icon_fit_weapontype_good";
    const string veryGood = "icon_fit_weapontype_verygood";

    [SerializeField]
    UISprite special;

    [SerializeField]
    GameObject effect;


    void EffectEnable(bool value){
      effect.SetActive(value);
    }

		void EffectWeak(){
			GetComponent<UISprite>().color = Color.grey;
		}

		void EffectNormal(){
			GetComponent<UISprite>().color = Color.white;
		}

    public void SetTypeIcon(int rank)
    {
      // Ranges: below -2 is very weak, -1 and -2 are weak, 0 hides the mark, 1 and 2 are good, and
      // 3 or more is very good. For example, rank -3 shows the very weak sprite on a grey icon
      // with no effect.
      if(rank < -2)
      {
        special.gameObject.SetActive(true);
        special.spriteName = veryWeak;
				EffectWeak();
				EffectEnable(false);
      }
      else if(rank < 0  && rank > -3)
      {
        special.gameObject.SetActive(true);
        special.spriteName = weak;
				EffectWeak();
				EffectEnable(false);
      }
      else if(rank == 0)
      {
        special.gameObject.SetActive(false);
        EffectEnable(false);
				EffectNormal();
      }
      else if(rank > 0 && rank < 3)
      {
        special.gameObject.SetActive(true);
        special.spriteName = good;
        EffectEnable(true);
				EffectNormal();
      }
      else if(rank > 2)
      {
        special.gameObject.SetActive(true);
        special.spriteName = veryGood;
        EffectEnable(true);
				EffectNormal();
      }
    }
  }
}
