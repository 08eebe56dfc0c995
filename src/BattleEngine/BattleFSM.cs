/*
 * Builds battle state objects by cloning the player or enemy prefab under this object's transform
 * and binding the given player or enemy to the clone's state component, and removes an
 * inspector-only object once play starts.
 */
using UnityEngine;

namespace BattleEngine
{
    public class BattleFSM : MonoBehaviour
    {
        [SerializeField]
        private GameObject editorOnly;
        [SerializeField, Space(5)]
        private Prefab playerFSM;
        [SerializeField]
        private Prefab enemyFSM;

        private void Awake()
        {
            // Runs on wake, so the editor-only object is gone before any other battle code runs.
            Destroy(editorOnly);
        }

        public PlayerState CreatePlayer(Player player)
        {
            var ps = playerFSM.CloneAsChildren(transform, CloneMode.FollowParent);
            var playerState = ps.GetComponent<PlayerState>();
            playerState.Player = player;
            return playerState;
        }

        public EnemyState CreateEnemy(Enemy enemy)
        {
            var es = enemyFSM.CloneAsChildren(transform, CloneMode.FollowParent);
            var enemyState = es.GetComponent<EnemyState>();
            enemyState.Enemy = enemy;
            return enemyState;
        }
    }
}
