/*
 * Fills one job list frame from a ClientJob: labels for name, level and an experience figure, one
 * deck mark per DeckIconList entry laid out by a grid, five element rank sprites and a class star
 * picked by rarity. The one-argument Setup keeps the serialized deck mark prefab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FormationEngine
{
public class JobFrame : MonoBehaviour {

  [SerializeField]
  private UILabel jobName, jobLevel, jobExp;

  [SerializeField]
  private GameObject classParent;

  [SerializeField]
  private UISprite fireRank, waterRank, windRank, lightRank, darkRank;
  
  [SerializeField]
  private GameObject deckMarkPrefab, starPrefab, deckParent;

  [SerializeField]
  private UI2DSprite classStar;

  [Space(5)]
  [SerializeField]
  private Sprite jobClass1, jobClass2, jobClass3, jobClass4, jobClass5;

  private ClientJob job;

  /// <summary>
  /// A frame made by a list that holds its own deck mark prefab and its frames by job id (the job list's maker):
  /// the deck marks are made from the list's prefab; with addToList the frame also puts itself in the list.
  /// </summary>
  public void Setup(ClientJob job, GameObject deckMarkPrefab, Dictionary<int, GameObject> frameList, bool addToList)
  {
    this.deckMarkPrefab = deckMarkPrefab;
    // Indexer assignment overwrites any earlier frame stored under the same user job id instead of
    // throwing.
    if (addToList) frameList[job.userJob.id] = gameObject;
    Setup(job);
  }

  public void Setup(ClientJob job) 
  {
    this.job = job;
    SetupJobTitle();
    SetupRank();
    SetupStar();
  }

  private void SetupJobTitle() 
  {
    jobName.text = job.userJob.job.name;
    jobLevel.text = job.LevelString;
    // Example: current_level_max_exp 500 and exp 480 show 21.
    jobExp.text = (job.userJob.current_level_max_exp - job.userJob.exp + 1).ToString();
    foreach (var item in job.DeckIconList) {
      GameObject deckMark = Instantiate(deckMarkPrefab);
      deckMark.transform.parent = deckParent.transform;
      deckMark.transform.localScale = Vector3.one;
      deckMark.transform.localPosition = Vector3.zero;
      deckMark.GetComponent<UISprite>().spriteName = item;
      deckMark.GetComponent<UISprite>().MakePixelPerfect();
    }
    // The grid is repositioned once, after all new marks are parented.
    deckParent.GetComponent<UIGrid>().Reposition();
  }

  private void SetupStar() 
  {
    switch (job.userJob.job.rarity) 
    {
      case 1:
        classStar.sprite2D = jobClass1;
        break;
      case 2:
        classStar.sprite2D = jobClass2;
        break;
      case 3:
        classStar.sprite2D = jobClass3;
        break;
      case 4:
        classStar.sprite2D = jobClass4;
        break;
      case 5:
        classStar.sprite2D = jobClass5;
        break;
      // A rarity outside 1 to 5 hides the star object; nothing here turns it back on.
      default:
        classStar.gameObject.SetActive(false);
        break;
    }
  }

  private void SetupRank() 
  {
    // ElementRank is called with 1 to 5 in the order fire, water, wind, light, dark.
    fireRank.spriteName = job.ElementRank(1);
    waterRank.spriteName = job.ElementRank(2);
    windRank.spriteName = job.ElementRank(3);
    lightRank.spriteName = job.ElementRank(4);
    darkRank.spriteName = job.ElementRank(5);

    fireRank.MakePixelPerfect();
    waterRank.MakePixelPerfect();
    windRank.MakePixelPerfect();
    lightRank.MakePixelPerfect();
    darkRank.MakePixelPerfect();
  }
}
}
