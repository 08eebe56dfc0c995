/*
 * Holds the textures, sprites and material for the Materia screens and loads them from asset
 * bundles as IEnumerators that the caller must step. LoadCharacter, LoadMateriaAsset and
 * LoadCreationMateria fetch single assets. Materia icons go through a queue that
 * UpdateLoadMateriaIcon pumps one load at a time, and girl faces and icons are delegated to a
 * GirlsTexture. Clear unloads everything but defers icon unloading until any in-flight icon load
 * has finished.
 */
namespace Materia {
  using System.Collections;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using AssetLoad;
  using Nordatro;
  using Model;
  using UnityEngine;

  public class MateriaAsset {
    public Texture2D CharacterTexture { get; private set; }

    public Texture2D MascotTexture { get; private set; }

    public Sprite CreationMateria { get; private set; }

    public UnityEngine.Material BackgroundMaterial { get; private set; }

    public Sprite BackgroundParticle { get; private set; }

    /// <summary>
    /// True while an icon load is in flight or ids are still waiting in the queue.
    /// </summary>
    public bool MateriaLoading {
      get {
        return this.loadMateria != null || 0 < this.materiaQueue.Count;
      }
    }

    private Sprite[] effectLabels;
    private Dictionary<int, Sprite> materiaIcons = new Dictionary<int, Sprite>();
    private Queue<int> materiaQueue = new Queue<int>();
    /// <summary>
    /// The single in-flight icon load; unloadMateria is the pending unload request that Clear sets
    /// and UpdateLoadMateriaIcon carries out.
    /// </summary>
    private IEnumerator loadMateria;
    private bool unloadMateria;

    private GirlsTexture girls = new GirlsTexture();

    public IEnumerator LoadCharacter(MaterialTopCharacter character) {
      // The character texture is swapped only when the requested name differs from the loaded one,
      // and the old texture is unloaded first.
      if (this.CharacterTexture == null || this.CharacterTexture.name != character.texture_name) {
        Unloader.Texture(this.CharacterTexture);

        using (var asset = new GuildParts()) {
          var bundle = asset.LoadBundle();

          while (bundle.MoveNext()) {
            yield return null;
          }

          var loadTex = asset.LoadTextureAsync(character.texture_name);

          while (loadTex.MoveNext()) {
            yield return null;
          }

          this.CharacterTexture = loadTex.Current;
        }
      }

      // The mascot is replaced on every call, even when the character is unchanged. For example,
      // with assets a, b and c and b current, the choice is made from a and c.
      using (var asset = new GedachtnisParts()) {
        var bundle = asset.LoadBundle();

        while (bundle.MoveNext()) {
          yield return null;
        }

        var names = asset.AllAssetNames()
                         .Select((name) => Path.GetFileNameWithoutExtension(name))
                         .ToList();

        // The current mascot is removed from the candidates so a new one differs from it. If it
        // is the only asset, it is kept so names is never empty.
        if (this.MascotTexture != null && 1 < names.Count) {
          names.Remove(this.MascotTexture.name);
        }

        Unloader.Texture(this.MascotTexture);
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count -
        // 1.
        this.MascotTexture = asset.LoadTexture(names[Random.Range(0, names.Count)]);
      }
    }

    public IEnumerator LoadMateriaAsset() {
      using (var asset = new MateriaParts()) {
        var bundle = asset.LoadBundle();

        while (bundle.MoveNext()) {
          yield return null;
        }

        // Each asset is fetched only while null, so repeated calls reload only what Clear has
        // released.
        if (this.BackgroundMaterial == null) {
          var load = asset.LoadYCgACoAsync("bg_material_top");

          while (load.MoveNext()) {
            yield return null;
          }

          this.BackgroundMaterial = load.Current;
        }

        if (this.BackgroundParticle == null) {
          var load = asset.FindSubAssetAsync<Sprite>("bg_material_top_particle");

          while (load.MoveNext()) {
            yield return null;
          }

          this.BackgroundParticle = load.Current;
        }

        if (this.effectLabels == null) {
          this.effectLabels = asset.LoadSubAsset<Sprite>("InfluenceAtlas");
        }
      }
    }

    public Sprite GetEffectLabel(string param) {
      // The third argument, true, makes the name comparison case-insensitive.
      return this.effectLabels.FindData(label => string.Compare(label.name, param, true) == 0);
    }

    public void UpdateLoadMateriaIcon() {
      // Steps the in-flight load and releases it once MoveNext returns false.
      if (this.loadMateria != null && this.loadMateria.MoveNext() == false) {
        this.loadMateria = null;
      }

      if (this.loadMateria == null) {
        // The pending unload runs only when no load is in flight, so a load started before Clear
        // finishes first and its icon is released along with the others.
        if (this.unloadMateria) {
          foreach (var icon in this.materiaIcons) {
            Unloader.Sprite(icon.Value);
          }

          this.materiaIcons.Clear();

          this.unloadMateria = false;
        }

        if (0 < this.materiaQueue.Count) {
          this.loadMateria = this.LoadMateriaIcon(this.materiaQueue.Dequeue());
        }
      }
    }

    public void LoadMateriaIconEnqueue(int id) {
      // Ids already loaded or already queued are skipped, so a duplicate request does not trigger
      // a second load.
      if (!this.materiaIcons.ContainsKey(id) && !this.materiaQueue.Contains(id)) {
        this.materiaQueue.Enqueue(id);
      }
    }

    private IEnumerator LoadMateriaIcon(int id) {
      // An id can be queued again while its own load is in flight, because it is then in neither
      // the dictionary nor the queue; by the time that second entry is dequeued, the first load
      // has stored the icon.
      if (this.materiaIcons.ContainsKey(id)) {
        yield break;
      }

      using (var asset = new MateriaIconParts(id)) {
        var bundle = asset.LoadBundle();

        while (bundle.MoveNext()) {
          yield return null;
        }

        var load = asset.FindSubAssetAsync<Sprite>("icon");

        while (load.MoveNext()) {
          yield return null;
        }

        this.materiaIcons[id] = load.Current;
      }
    }

    public Sprite GetMateriaIcon(int id) {
      return this.materiaIcons.TryGetValue(id);
    }

    public IEnumerator LoadCreationMateria(int id) {
      using (var asset = new MateriaLargeParts(id)) {
        var bundle = asset.LoadBundle();

        while (bundle.MoveNext()) {
          yield return null;
        }

        var load = asset.FindSubAssetAsync<Sprite>("large");

        while (load.MoveNext()) {
          yield return null;
        }

        this.CreationMateria = load.Current;
      }
    }

    public void LoadGirlsFace(UserWeapon userWeapon) {
      this.girls.LoadFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak(), true);
    }

    public Texture2D GetWeaponM1(UserWeapon userWeapon) {
      return this.girls.GetFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak()).TryGetTexture();
    }

    public void LoadGirlIconEnqueue(int id) {
      this.girls.LoadIconInfo(id, false, true);
    }

    public Texture2D GetGirlIcon(int id) {
      return this.girls.GetIconInfo(id, false).TryGetTexture();
    }

    public void Clear() {
      Unloader.Texture(this.CharacterTexture);
      this.CharacterTexture = null;

      Unloader.Texture(this.MascotTexture);
      this.MascotTexture = null;

      Unloader.Sprite(this.CreationMateria);
      this.CreationMateria = null;

      Unloader.Material(this.BackgroundMaterial);
      this.BackgroundMaterial = null;

      Unloader.Sprite(this.BackgroundParticle);
      this.BackgroundParticle = null;

      Unloader.Sprites(this.effectLabels);
      this.effectLabels = null;

      // Clearing the queue drops pending ids; the dictionary itself is unloaded later by
      // UpdateLoadMateriaIcon, which keeps a running load from being cut off.
      this.materiaQueue.Clear();
      this.unloadMateria = true;

      this.girls.AllRelease();
    }
  }
}
