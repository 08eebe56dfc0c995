using UnityEngine;

namespace AreaBattle.UI
{
    /// <summary>
    /// バックグラウンドで更新されるランキングリストのアイテム.
    /// </summary>
    public class RankingParts : MonoBehaviour
    {

        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
            
        }
    }
}
