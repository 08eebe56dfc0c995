/*
 * Caches enemy GameObjects by integer id.
 */
namespace BattleEngine {
  using System.Collections.Generic;
  using UnityEngine;

  public class EnemyAssets {

    private Dictionary<int, GameObject> enemies = new Dictionary<int, GameObject>();
    
    public EnemyAssets() {}

    public bool ContainsEnemy( int id ) {
      return this.enemies.ContainsKey( id );
    }
    
    /// <summary>
    /// An unknown id returns null.
    /// </summary>
    public GameObject GetEnemy( int id ) {
      GameObject enemy = null;
      this.enemies.TryGetValue( id, out enemy );
      return enemy;
    }
    
    public void AddEnemy( int id, GameObject enemy ) {
      // Dictionary.Add throws on a duplicate id, so callers should check ContainsEnemy first.
      this.enemies.Add( id, enemy );
    }

  }
}
