/*
 * Caches one reference-counted MakenTexture per (Type, id) key and fills it from asset bundles
 * through coroutines run by Nordatro.Coroutine. Load* methods retain the shared entry and start a
 * load only while it is still empty; Download* methods retain it, run the load to the end, release
 * it and then call back. Each load checks for an old-format ".dat" file in the asset directory and
 * takes the matching path. Both paths pick a parts loader, then store either SmoothMoves atlases
 * or plain textures into the entry. MakenTexture.LoadFinish is called in a finally block at the
 * end of every load.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;

using Asset;

namespace Asset
{
  public class JobLoader
  {
    public enum Type
    {
      Thumbnail,      //menu
      Stand,          //menu
      StandM,         //menu
      StandLL,        //menu
      Battle,         //menu
      Circle,         //menu
      SmoothMovie,
      SMAtlas,
      SMEnemyAtlas,
    }
    
    /// <summary>
    /// Dictionary key for the texture cache; two keys match only when both type and id are equal.
    /// </summary>
    public struct Key : IEquatable<Key>
    {
      public Type type;
      public int  id;
      
      public Key( Type type, int id )
      {
        this.type = type;
        this.id   = id;
      }
      
      public override int GetHashCode()
      {
        // XOR of the two hashes; equal keys always give equal hashes, which the dictionary
        // requires.
        return type.GetHashCode() ^ id.GetHashCode();
      }
      
      public bool Equals( Key other )
      {
        return type == other.type && id == other.id;
      }
      
      public override bool Equals( System.Object obj )
      {
        return Equals( (Key)obj );
      }
    }
    
    /// <summary>
    /// Shared cache of entries by key; the methods shown only add to it, through GetMakenTexture.
    /// </summary>
    static Dictionary<Key,MakenTexture> textures = new Dictionary<Key,MakenTexture>();
    
    /// <summary>
    /// Holds ids whose old-format load is in progress, added at the start of LoadOldTextureAsset
    /// and removed in its finally block.
    /// </summary>
    static HashSet<int> loadOldAsset = new HashSet<int>();

    public static IMakenTexture LoadThumbnail( int id, bool async )
    {
      return LoadRetainMakenTexture( new Key(Type.Thumbnail,id), async );
    }
    public static void DownloadThumbnail( int id, System.Action onComplete )
    {
      Nordatro.Coroutine.Entry( DownloadAsset( new Key(Type.Thumbnail,id), onComplete ) );
    }
    
    
    public static IMakenTexture LoadStand( int id, bool async )
    {
      return LoadRetainMakenTexture( new Key(Type.Stand,id), async );
    }
    public static void DownloadStand( int id, System.Action onComplete )
    {
      Nordatro.Coroutine.Entry( DownloadAsset( new Key(Type.Stand,id), onComplete ) );
    }
    
    public static IMakenTexture LoadStandLL( int id, bool async )
    {
      return LoadRetainMakenTexture( new Key(Type.StandLL,id), async );
    }
    public static void DownloadStandLL( int id, System.Action onComplete )
    {
      Nordatro.Coroutine.Entry( DownloadAsset( new Key(Type.StandLL,id), onComplete ) );
    }
    
    public static IMakenTexture LoadStandM( int id, bool async )
    {
      return LoadRetainMakenTexture( new Key(Type.StandM,id), async );
    }
    public static void DownloadStandM( int id, System.Action onComplete )
    {
      Nordatro.Coroutine.Entry( DownloadAsset( new Key(Type.StandM,id), onComplete ) );
    }
    
    public static IMakenTexture LoadBattle( int id, bool async )
    {
      return LoadRetainMakenTexture( new Key(Type.Battle,id), async );
    }
    public static void DownloadBattle( int id, System.Action onComplete )
    {
      Nordatro.Coroutine.Entry( DownloadAsset( new Key(Type.Battle,id), onComplete ) );
    }
    
    public static IMakenTexture LoadCircle( int id, bool async )
    {
      return LoadRetainMakenTexture( new Key(Type.Circle,id), async );
    }
    public static void DownloadCircle( int id, System.Action onComplete )
    {
      Nordatro.Coroutine.Entry( DownloadAsset( new Key(Type.Circle,id), onComplete ) );
    }
    
    
    public static IMakenTexture LoadSMAtlas( int id, bool async )
    {
      return LoadRetainMakenTexture( new Key(Type.SMAtlas,id), async );
    }
    public static void DownloadSMAtlas( int id, System.Action onComplete )
    {
      Nordatro.Coroutine.Entry( DownloadAsset( new Key(Type.SMAtlas,id), onComplete ) );
    }
    
    /// <summary>
    /// Returns the cached entry for the key, creating and storing an empty one on first request so
    /// later callers share it.
    /// </summary>
    static MakenTexture GetMakenTexture( Key key )
    {
      MakenTexture texData;
      if( !textures.TryGetValue(key,out texData) ){
        texData = new MakenTexture();
        textures[key] = texData;
      }
      return texData;
    }
    
   
    /// <summary>
    /// Takes a reference before checking for content, so the caller owns one retain whether or not
    /// a load is started. The resource name comes from the type; for atlas types it includes the
    /// id, so SMAtlas id 12 gives "npc_12".
    /// </summary>
    public static MakenTexture LoadRetainMakenTexture( Key key, bool async )
    {
      MakenTexture texData = GetMakenTexture(key);
      texData.Retain();
      
      // A load is queued only while the entry has no content; otherwise the cached entry is
      // returned as it is.
      if( texData.empty ){
        IEnumerator coroutine = null;
        
        switch( key.type )
        {
          case Type.Thumbnail:
            coroutine = LoadMakenTexture( texData, key, "thumbnail", async );
            break;
          case Type.Stand:
            coroutine = LoadMakenTexture( texData, key, "stand", async );
            break;
          case Type.StandLL:
            {
              coroutine = LoadMakenTexture( texData, key, "stand_ll", async );
            }
            break;
          case Type.StandM:
            {
              coroutine = LoadMakenTexture( texData, key, "stand_m", async );
            }
            break;
          case Type.Battle:
            coroutine = LoadMakenTexture( texData, key, "battle", async );
            break;
          case Type.Circle:
            coroutine = LoadMakenTexture( texData, key, "circle", async );
            break;
          
          case Type.SMAtlas:
            coroutine = LoadMakenTexture( texData, key, "npc_"+key.id, async );
            break;
            
          case Type.SMEnemyAtlas:
            coroutine = LoadMakenTexture( texData, key, "enemy_npc_"+key.id, async );
            break;
        }
        
        // Stays null only if the type matches no case, and then no coroutine is queued.
        if( coroutine != null ){
          Nordatro.Coroutine.Entry( coroutine );
        }
      }
        
      return texData;
    }
    
    /// <summary>
    /// Holds a retain for the length of the load so the entry is kept while it is filled, then
    /// releases it before the callback runs.
    /// </summary>
    static IEnumerator DownloadAsset( Key key, Action onComplete )
    {
      MakenTexture tex = GetMakenTexture(key);
          
      tex.Retain();
      
      // Passes no resource name and forces a non-async load. The inner steps are advanced here,
      // and the outer coroutine yields null once per step.
      IEnumerator download = LoadMakenTexture( tex, key, null, false );
      while( download.MoveNext() ) yield return null;
      
      tex.Release();
      
      if( onComplete != null ) onComplete( );
    }
    
    /// <summary>
    /// Runs one full load and marks the entry finished even when the inner load throws or the
    /// coroutine is disposed early.
    /// </summary>
    static IEnumerator LoadMakenTexture( MakenTexture tex, Key key, string name, bool async )
    {
      try{
        

        // An old-format file on disk sends the load down the old path; otherwise the current path
        // is used.
        if(OldAssetExists(key)) //旧AssetBundleがダウンロードされてる
        {
          IEnumerator fix = LoadOldTextureAsset( tex, key, name, async );
          while( fix.MoveNext() )
            yield return null;
          
        }else{
          IEnumerator fix = LoadTextureAsset( tex, key, name, async );
          while( fix.MoveNext() )
            yield return null;
        }
        
      }finally{
        
        tex.LoadFinish();
      }
    }
    
    /// <summary>
    /// Loads the bundle named by name and stores its content into tex. The loader is disposed in
    /// the finally block whether or not the load succeeds.
    /// </summary>
    static IEnumerator LoadTextureAsset( MakenTexture tex, Key key, string name, bool async )
    {
      // Enemy atlases use the EnemyNPC loader; every other type uses PartnerParts with the same
      // id.
      AssetLoad.PartsLoader pl = key.type == Type.SMEnemyAtlas ? (AssetLoad.PartsLoader)new AssetLoad.EnemyNPC(key.id) : new AssetLoad.PartnerParts(key.id);
      
      try{
        int width = 0;
        
        switch( key.type ){
          case Type.SMAtlas:
          case Type.SMEnemyAtlas:
            // Only the nonzero value matters below: it permits the atlas branch for the two atlas
            // types.
            width = 1024;

            break;
          default:
            break;

        }
        
        pl.resourcePath = name;
        
        IEnumerator step = pl.LoadStep(async);
        
        while( step.MoveNext() ) yield return step.Current;
        // The atlas branch needs both an atlas type and a loaded file name ending in ":atlas";
        // anything else takes the plain-texture branch.
        if( width > 0 && pl.filename.EndsWith(":atlas") )
        {
          // Atlas assets are not fixed on loading
          foreach( var atlas in pl.resourceLoader.assetList<SmoothMoves.TextureAtlas>() )
          {
            atlas.texture.name = atlas.name;
          }
          
          tex.AddSMAtlas( pl.resourceLoader.assetList<SmoothMoves.TextureAtlas>() );
          
        }
        else
        {
          // Every texture is renamed to the resource path and stored in the slot for the key's
          // type. If there are several, the last one stays; atlas types store nothing here.
          foreach( var asset in pl.resourceLoader.assetList<UnityEngine.Texture2D>() )
          {
            asset.name = pl.resourcePath;
            
            switch( key.type ){
              case Type.Thumbnail:
                tex.thumbnail = asset;
                break;
              case Type.Stand:
              case Type.StandLL:
              case Type.StandM:
                tex.stand = asset;
                break;
              case Type.Battle:
                tex.battle = asset;
                break;
              case Type.Circle:
                tex.circle = asset;
                break;
              case Type.SMAtlas:
              case Type.SMEnemyAtlas:
                break;
            }
          }
        }
      }finally{
        pl.Dispose();
      }
    }
    
    /// <summary>
    /// Same steps as LoadTextureAsset, but it also tracks the id in loadOldAsset and logs each
    /// texture's resource path.
    /// </summary>
    static IEnumerator LoadOldTextureAsset( MakenTexture tex, Key key, string name, bool async )
    {
      AssetLoad.PartsLoader pl = key.type == Type.SMEnemyAtlas ? (AssetLoad.PartsLoader)new AssetLoad.EnemyNPC(key.id) : new AssetLoad.PartnerParts(key.id);
      
      try{
        // The set is keyed by id alone, so keys of different types with the same id share one
        // entry.
        loadOldAsset.Add(key.id);
        
        int width = 0;
          
        switch( key.type ){
          case Type.SMAtlas:
          case Type.SMEnemyAtlas:
            width = 1024;
            
            break;
            
          default:
            break;
        }
        
        pl.resourcePath = name;
       
        IEnumerator step = pl.LoadStep(async);
        while( step.MoveNext() ) yield return step.Current;
     
        if( width > 0 && pl.filename.EndsWith(":atlas") )
        {
          

          // Atlas assets are not fixed on loading
          foreach( var atlas in pl.resourceLoader.assetList<SmoothMoves.TextureAtlas>() )
            atlas.texture.name = atlas.name;
          
  
          tex.AddSMAtlas( pl.resourceLoader.assetList<SmoothMoves.TextureAtlas>() );
            
        }
        else
        {
          
          
          foreach( var asset in pl.resourceLoader.assetList<UnityEngine.Texture2D>() ){
            asset.name = pl.resourcePath;
            
            UnityEngine.Debug.Log(pl.resourcePath);
  
            switch( key.type ){
              case Type.Thumbnail:
                tex.thumbnail = asset;
                break;
              case Type.Stand:
              case Type.StandLL:
              case Type.StandM:
                tex.stand = asset;
                break;
              case Type.Battle:
                tex.battle = asset;
                break;
              case Type.Circle:
                tex.circle= asset;
                break;
              case Type.SMAtlas:
              case Type.SMEnemyAtlas:
                break;
            }
 
          }
        }    
      }finally{
        pl.Dispose();
        
        loadOldAsset.Remove(key.id);
      }
    }

    
    /// <summary>
    /// Enemy atlases look for the enemy-prefixed file; all other types share the npc-prefixed
    /// check.
    /// </summary>
    public static bool OldAssetExists( Key key )
    {
      if( key.type != Type.SMEnemyAtlas ){
        return OldAssetExists(key.id);
      }else{
        return OldEnemyAssetExists(key.id);
      }
    }
    
    public static bool OldAssetExists( int id )
    {
      try{
        // For id 7 this builds "npc-7.dat", which is then looked for in the configured asset
        // directory.
        string key = string.Format("npc-{0}{1}",id,".dat");
        
        string filepath = Path.Combine(MakenConfig.Asset.Directory,key);
        
        return File.Exists(filepath);
      }catch(Exception ex){
        MakenUtil.LogException( ex );
      }
      
      return false;
    }
    
    public static bool OldEnemyAssetExists( int id )
    {
      try{
        // For id 7 this builds "enemy-npc-7.dat"; errors are handled the same way as in the npc
        // check.
        string key = string.Format("enemy-npc-{0}{1}",id,".dat");
        
        string filepath = Path.Combine(MakenConfig.Asset.Directory,key);
        
        return File.Exists(filepath);
      }catch(Exception ex){
        MakenUtil.LogException( ex );
      }
      
      return false;
    }
  }
}
