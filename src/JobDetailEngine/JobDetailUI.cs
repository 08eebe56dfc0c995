using System.Collections;
using System.Collections.Generic;
using Menu;
using Model;
using UnityEngine;

namespace JobDetailEngine
{
  /// <summary>
  /// ジョブ詳細: one page of the job detail, with the job's name, level, rarity, description, art,
  /// arts, skills and the fitness for each weapon type. The scene's own copy loads the art of every
  /// owned job (PartsLoad) and keeps the job to open on; each page made from the prefab shows one job.
  /// </summary>
  public class JobDetailUI : MonoBehaviour
  {
    [SerializeField]
    UILabel nameLabel;

    [SerializeField]
    UILabel levelLabel;

    [SerializeField]
    UISprite raritySprite;

    [SerializeField]
    UILabel descriptionLabel;

    [SerializeField]
    UILabel artsNameLabel;

    [SerializeField]
    UILabel artsDescriptionLabel;

    [SerializeField]
    UITexture jobTexture;

    [SerializeField]
    JobDetailIconParent iconParent;

    /// <summary>
    /// A row with a UILabel for a skill's name and a child "Description" UILabel for its text.
    /// </summary>
    [SerializeField]
    GameObject skillPrefab;

    [SerializeField]
    UIGrid skillGrid;

    /// <summary>
    /// The job the scene opens on; null once ShowUI has centred it.
    /// </summary>
    public ClientJob SelectedJob { get; set; }

    /// <summary>
    /// Set when PartsLoad has loaded every owned job's art; the load action resets it.
    /// </summary>
    public bool jobLoadFinish;

    /// <summary>
    /// Art of each job by texture_id, shared by every page.
    /// </summary>
    static Dictionary<int, Texture> jobTextures = new Dictionary<int, Texture>();

    List<GameObject> skillRows = new List<GameObject>();

    /// <summary>
    /// Loads the "stand_m" art of each owned job not loaded yet, then sets jobLoadFinish.
    /// </summary>
    public IEnumerator PartsLoad()
    {
      foreach (ClientJob job in DeckManager.userJobs.Values)
      {
        var textureId = job.userJob.job.texture_id;
        if (jobTextures.ContainsKey(textureId))
        {
          continue;
        }
        using (var asset = new AssetLoad.PartnerParts(textureId))
        {
          var load = asset.LoadBundle();
          while (load.MoveNext())
          {
            yield return null;
          }
          jobTextures[textureId] = asset.LoadTexture(AssetLoad.PartnerParts.StandM);
        }
      }
      jobLoadFinish = true;
    }

    /// <summary>
    /// Unloads the art that PartsLoad loaded.
    /// </summary>
    public void Unload()
    {
      foreach (var texture in jobTextures.Values)
      {
        if (texture != null)
        {
          AssetLoad.Unloader.Texture(texture);
        }
      }
      jobTextures.Clear();
    }

    public void Setup(ClientJob job)
    {
      var data = job.userJob.job;
      nameLabel.text = data.name;
      levelLabel.text = job.LevelString;
      raritySprite.spriteName = job.DetailRarityString;
      descriptionLabel.text = data.description;
      if (data.job_arts != null)
      {
        artsNameLabel.text = data.job_arts.name;
        artsDescriptionLabel.text = data.job_arts.description;
      }
      else
      {
        artsNameLabel.text = string.Empty;
        artsDescriptionLabel.text = string.Empty;
      }

      Texture texture;
      jobTexture.mainTexture = jobTextures.TryGetValue(data.texture_id, out texture) ? texture : null;

      DestroySkill();
      if (data.job_skills != null)
      {
        foreach (JobSkill skill in data.job_skills)
        {
          var row = Object.Instantiate(skillPrefab) as GameObject;
          row.transform.parent = skillGrid.transform;
          row.transform.localPosition = Vector3.zero;
          row.transform.localScale = Vector3.one;
          row.GetComponent<UILabel>().text = skill.name;
          row.transform.FindChild("Description").GetComponent<UILabel>().text = skill.description;
          skillRows.Add(row);
        }
      }
      skillGrid.repositionNow = true;
    }

    /// <summary>
    /// Weapon type ids 1 to 12, in the order of JobDetailIconParent's icons; a type the job has no
    /// ability for shows no badge (rank 0).
    /// </summary>
    public void IconSetup(ClientJob job)
    {
      var icons = new JobDetailTypeIcon[] {
        iconParent.longSword, iconParent.largeSword, iconParent.sword, iconParent.staff,
        iconParent.bow, iconParent.longBow, iconParent.axe, iconParent.spear,
        iconParent.throwing, iconParent.wrestling, iconParent.grimoire, iconParent.scythe,
      };
      for (int i = 0; i < icons.Length; i++)
      {
        int typeId = i + 1;
        bool has = System.Array.Exists(job.userJob.job.job_abilities, a => a.data_type == "WeaponType" && a.data_id == typeId);
        icons[i].SetTypeIcon(has ? job.GetWeaponTypeAbilityRank(typeId) : 0);
      }
    }

    /// <summary>
    /// Takes the art off the page; the art itself stays loaded until Unload.
    /// </summary>
    public void DestroyTexture()
    {
      if (jobTexture != null)
      {
        jobTexture.mainTexture = null;
      }
    }

    public void DestroySkill()
    {
      foreach (var row in skillRows)
      {
        Destroy(row);
      }
      skillRows.Clear();
    }
  }
}
