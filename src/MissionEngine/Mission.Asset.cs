/*
 * Caches textures, effect objects and a material taken from asset bundles for a mission, keyed by
 * id. Each weapon or partner loader opens one bundle per distinct id and waits frame by frame for
 * it to load. It copies the needed texture into a per-variant dictionary only when that id is not
 * cached yet, then disposes the bundles. The getters read those dictionaries and return null for
 * ids never loaded. Effect bundles stay open in effectAssets instead. Unload releases every cached
 * texture and the material, waits until each effect bundle reports it has closed, then empties
 * every cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;

namespace MissionEngine
{
  public class MissionAsset
  {
    /// <summary>
    /// Effect bundles are kept open across calls so LoadEffect can reuse them; Unload closes them
    /// and waits for each close to report back.
    /// </summary>
    private Dictionary<int, AssetLoad.EffectAnimation> effectAssets = new Dictionary<int, AssetLoad.EffectAnimation>();
    /// <summary>
    /// Weapon textures, one dictionary per variant. Stand dictionaries hold textures for weapons
    /// not flagged isBreak and Damage dictionaries hold those for flagged ones. M is filled by
    /// LoadStartWeaponAsset and LoadResultWeaponAsset, M1 and LL by LoadResultWeaponAsset, and SB
    /// by LoadWeaponAsset.
    /// </summary>
    private Dictionary<int, Texture2D> weaponStandM = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> weaponStandM1 = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> weaponStandLL = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> weaponStandSB = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> weaponDamageM = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> weaponDamageM1 = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> weaponDamageLL = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> weaponDamageSB = new Dictionary<int, Texture2D>();
    /// <summary>
    /// Partner textures: battle images come from LoadPartnerAsset and stand images from
    /// LoadEffectPartnerAsset; one id can sit in both.
    /// </summary>
    private Dictionary<int, Texture2D> partnerBattle = new Dictionary<int, Texture2D>();
    private Dictionary<int, Texture2D> partnerStand = new Dictionary<int, Texture2D>();
    /// <summary>
    /// GameObjects taken by LoadEffect from the open effect bundles, keyed by effect id.
    /// </summary>
    private Dictionary<int, GameObject> missionEffects = new Dictionary<int, GameObject>();

    /// <summary>
    /// Loaded once by LoadBasement; Unload releases it and resets it to null, so a later
    /// LoadBasement loads it again.
    /// </summary>
    public Material Basement { get; private set; }

    /// <summary>
    /// Does nothing when Basement is already set. Otherwise it steps the bundle load once per frame
    /// and takes the material before the using block disposes the bundle.
    /// </summary>
    public IEnumerator LoadBasement()
    {
      if (Basement == null)
      {
        using (AssetLoad.HomebaseParts asset = new AssetLoad.HomebaseParts(0))
        {
          IEnumerator load = asset.LoadBundle();
          while (load.MoveNext()) yield return null;
          Basement = asset.LoadYCgACo("ordinary");
        }
      }
    }

    /// <summary>
    /// The local assets dictionary lets repeated ids share one bundle within a call; ids {5, 5, 7}
    /// open two bundles. The cache check comes after the bundle load, so a bundle is still opened
    /// for an id whose texture is already cached.
    /// </summary>
    public IEnumerator LoadPartnerAsset(IList<int> ids)
    {
      Dictionary<int, AssetLoad.PartnerParts> assets = new Dictionary<int, AssetLoad.PartnerParts>();
      foreach (int id in ids)
      {
        AssetLoad.PartnerParts asset;
        if (!assets.TryGetValue(id, out asset))
        {
          asset = new AssetLoad.PartnerParts(id);
          IEnumerator load = asset.LoadBundle();
          while (load.MoveNext()) yield return null;
          assets.Add(id, asset);
        }
        // The ContainsKey guard keeps the first texture stored for an id, so Add does not throw
        // when a later call or a repeated id in the list reaches the same id.
        if (!partnerBattle.ContainsKey(id))
        {
          partnerBattle.Add(id, asset.LoadTexture("battle"));
        }
      }
      // Bundles are disposed only after the loop, once every texture has been taken from them; the
      // textures themselves stay in partnerBattle.
      foreach (var item in assets) item.Value.Dispose();
      assets.Clear();
    }

    /// <summary>
    /// Same flow as LoadPartnerAsset but fills partnerStand with the stand texture; the two caches
    /// are separate.
    /// </summary>
    public IEnumerator LoadEffectPartnerAsset(IList<int> ids)
    {
      Dictionary<int, AssetLoad.PartnerParts> assets = new Dictionary<int, AssetLoad.PartnerParts>();
      foreach (int id in ids)
      {
        AssetLoad.PartnerParts asset;
        if (!assets.TryGetValue(id, out asset))
        {
          asset = new AssetLoad.PartnerParts(id);
          IEnumerator load = asset.LoadBundle();
          while (load.MoveNext()) yield return null;
          assets.Add(id, asset);
        }
        if (!partnerStand.ContainsKey(id))
        {
          partnerStand.Add(id, asset.LoadTexture("stand_m"));
        }
      }
      foreach (var item in assets) item.Value.Dispose();
      assets.Clear();
    }

    /// <summary>
    /// TryGetValue leaves the out value at null when the id is missing, so this returns null for
    /// ids never loaded or already cleared by Unload.
    /// </summary>
    public Texture2D PartnerStand(int id)
    {
      Texture2D texture;
      partnerStand.TryGetValue(id, out texture);
      return texture;
    }

    public Texture2D PartnerBattle(int id)
    {
      Texture2D texture;
      partnerBattle.TryGetValue(id, out texture);
      return texture;
    }

    /// <summary>
    /// Loads only the SB variant. Broken weapons get the damage texture and others the stand
    /// texture, so the other SB getter returns null for that id unless the list also holds the same
    /// id with the opposite flag.
    /// </summary>
    public IEnumerator LoadWeaponAsset(IList<WeaponLoad> weapons)
    {
      Dictionary<int, AssetLoad.WeaponParts> assets = new Dictionary<int, AssetLoad.WeaponParts>();
      foreach (WeaponLoad weapon in weapons)
      {
        AssetLoad.WeaponParts asset;
        if (!assets.TryGetValue(weapon.id, out asset))
        {
          asset = new AssetLoad.WeaponParts(weapon.id);
          IEnumerator load = asset.LoadBundle();
          while (load.MoveNext()) yield return null;
          assets.Add(weapon.id, asset);
        }

        if (weapon.isBreak)
        {
          if (!weaponDamageSB.ContainsKey(weapon.id))
          {
            weaponDamageSB.Add(weapon.id, asset.LoadTexture("damage_battle"));
          }
        }
        else
        {
          if (!weaponStandSB.ContainsKey(weapon.id))
          {
            weaponStandSB.Add(weapon.id, asset.LoadTexture("stand_battle"));
          }
        }
      }
      foreach (var item in assets) item.Value.Dispose();
      assets.Clear();
    }

    /// <summary>
    /// Same flow as LoadWeaponAsset, but it fills the M variant, so it shares weaponStandM and
    /// weaponDamageM with LoadResultWeaponAsset and skips ids that either loader already cached.
    /// </summary>
    public IEnumerator LoadStartWeaponAsset(IList<WeaponLoad> weapons)
    {
      Dictionary<int, AssetLoad.WeaponParts> assets = new Dictionary<int, AssetLoad.WeaponParts>();
      foreach (WeaponLoad weapon in weapons)
      {
        AssetLoad.WeaponParts asset;
        if (!assets.TryGetValue(weapon.id, out asset))
        {
          asset = new AssetLoad.WeaponParts(weapon.id);
          IEnumerator load = asset.LoadBundle();
          while (load.MoveNext()) yield return null;
          assets.Add(weapon.id, asset);
        }

        if (weapon.isBreak)
        {
          if (!weaponDamageM.ContainsKey(weapon.id))
          {
            weaponDamageM.Add(weapon.id, asset.LoadTexture("damage_m"));
          }
        }
        else
        {
          if (!weaponStandM.ContainsKey(weapon.id))
          {
            weaponStandM.Add(weapon.id, asset.LoadTexture("stand_m"));
          }
        }
      }
      foreach (var item in assets) item.Value.Dispose();
      assets.Clear();
    }

    /// <summary>
    /// Loads LL, M and M1 for each weapon. LL comes from an asynchronous loader that is stepped
    /// every frame. M and M1 are loaded synchronously from the same open bundle.
    /// </summary>
    public IEnumerator LoadResultWeaponAsset(IList<WeaponLoad> weapons)
    {
      Dictionary<int, AssetLoad.WeaponParts> assets = new Dictionary<int, AssetLoad.WeaponParts>();
      foreach (WeaponLoad weapon in weapons)
      {
        AssetLoad.WeaponParts asset;
        if (!assets.TryGetValue(weapon.id, out asset))
        {
          asset = new AssetLoad.WeaponParts(weapon.id);
          IEnumerator load = asset.LoadBundle();
          while (load.MoveNext()) yield return null;
          assets.Add(weapon.id, asset);
        }

        if (weapon.isBreak)
        {
          if (!weaponDamageLL.ContainsKey(weapon.id))
          {
            // The texture is read from Current after MoveNext returns false, so the value cached
            // is whatever the loader left there when it finished.
            IEnumerator<Texture2D> load = asset.LoadTextureAsync("damage_ll");
            while (load.MoveNext()) yield return null;
            weaponDamageLL.Add(weapon.id, load.Current);
          }
          if (!weaponDamageM.ContainsKey(weapon.id))
          {
            weaponDamageM.Add(weapon.id, asset.LoadTexture("damage_m"));
          }
          if (!weaponDamageM1.ContainsKey(weapon.id))
          {
            weaponDamageM1.Add(weapon.id, asset.LoadTexture("damage_m1"));
          }
        }
        else
        {
          if (!weaponStandLL.ContainsKey(weapon.id))
          {
            IEnumerator<Texture2D> load = asset.LoadTextureAsync("stand_ll");
            while (load.MoveNext()) yield return null;
            weaponStandLL.Add(weapon.id, load.Current);
          }
          if (!weaponStandM.ContainsKey(weapon.id))
          {
            weaponStandM.Add(weapon.id, asset.LoadTexture("stand_m"));
          }
          if (!weaponStandM1.ContainsKey(weapon.id))
          {
            weaponStandM1.Add(weapon.id, asset.LoadTexture("stand_m1"));
          }
        }
      }
      foreach (var item in assets) item.Value.Dispose();
      assets.Clear();
    }

    public Texture2D WeaponStandLL(int id)
    {
      Texture2D texture;
      weaponStandLL.TryGetValue(id, out texture);
      return texture;
    }

    public Texture2D WeaponStandM(int id)
    {
      Texture2D texture;
      weaponStandM.TryGetValue(id, out texture);
      return texture;
    }

    public Texture2D WeaponStandM1(int id)
    {
      Texture2D texture;
      weaponStandM1.TryGetValue(id, out texture);
      return texture;
    }
    public Texture2D WeaponStandSB(int id)
    {
      Texture2D texture;
      weaponStandSB.TryGetValue(id, out texture);
      return texture;
    }
    public Texture2D WeaponDamageLL(int id)
    {
      Texture2D texture;
      weaponDamageLL.TryGetValue(id, out texture);
      return texture;
    }
    public Texture2D WeaponDamageM(int id)
    {
      Texture2D texture;
      weaponDamageM.TryGetValue(id, out texture);
      return texture;
    }

    public Texture2D WeaponDamageM1(int id)
    {
      Texture2D texture;
      weaponDamageM1.TryGetValue(id, out texture);
      return texture;
    }

    public Texture2D WeaponDamageSB(int id)
    {
      Texture2D texture;
      weaponDamageSB.TryGetValue(id, out texture);
      return texture;
    }

    /// <summary>
    /// Unlike the other loaders, the bundle is kept in effectAssets rather than disposed. A second
    /// call for the same id reloads neither the bundle nor the object.
    /// </summary>
    public IEnumerator LoadEffect(int id)
    {
      AssetLoad.EffectAnimation asset;
      if (!effectAssets.TryGetValue(id, out asset))
      {
        asset = new AssetLoad.EffectAnimation(id);
        IEnumerator load = asset.LoadBundle();
        while (load.MoveNext()) yield return null;
        effectAssets.Add(id, asset);
      }
      if (!missionEffects.ContainsKey(id))
      {
        missionEffects.Add(id, asset.LoadObject("effect_l"));
      }
    }

    /// <summary>
    /// Returns null when LoadEffect has not run for the id since the last Unload.
    /// </summary>
    public GameObject MissionEffect(int id)
    {
      GameObject cutin;
      missionEffects.TryGetValue(id, out cutin);
      return cutin;
    }

    /// <summary>
    /// Textures are released before the first yield; the coroutine then waits for every effect
    /// bundle's Close callback before clearing anything.
    /// </summary>
    public IEnumerator Unload()
    {
      foreach (var texture in weaponStandM) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in weaponStandM1) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in weaponStandLL) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in weaponStandSB) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in weaponDamageM) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in weaponDamageM1) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in weaponDamageLL) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in weaponDamageSB) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in partnerBattle) AssetLoad.Unloader.Texture(texture.Value);
      foreach (var texture in partnerStand) AssetLoad.Unloader.Texture(texture.Value);
      // Unload EffectAnimation
      int unloadCount = 0;
      foreach (var effect in effectAssets)
      {
        effect.Value.Close(() => unloadCount++);
      }
      while (unloadCount < effectAssets.Count) yield return null;
      // The caches are cleared only after the wait, so effectAssets.Count stays fixed while the
      // loop above compares against it.
      weaponStandM.Clear();
      weaponStandM1.Clear();
      weaponStandLL.Clear();
      weaponStandSB.Clear();
      weaponDamageM.Clear();
      weaponDamageM1.Clear();
      weaponDamageLL.Clear();
      weaponDamageSB.Clear();
      partnerBattle.Clear();
      partnerStand.Clear();
      missionEffects.Clear();
      effectAssets.Clear();
      if (Basement != null)
      {
        AssetLoad.Unloader.Material(Basement);
        Basement = null;
      }
    }
  }
}
