/*
 * One filter option in the picker; a click closes the select box, and JobMaker then takes the
 * filter from the centered option, which may not be this one.
 */
using UnityEngine;
using Menu;
using Nordatro;

namespace FormationEngine
{
  public class JobListFilter : MonoBehaviour 
  {
    [SerializeField]
    private UISprite selectedLabel;

    [SerializeField]
    private JobSort.FilterType type;

    public JobSort.FilterType FilterType
    {
      get
      {
        return type;
      }
    }

    void OnClick() 
    {
      SingletonMonoBehaviour<JobMaker>.Instance.SelectBoxEnable(false);
      SingletonMonoBehaviour<JobMaker>.Instance.SelectCenter();
    }
  }
}
