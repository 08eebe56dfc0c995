/*
 * Carries the login key and chosen voice asset id between title actions.
 */
namespace TitleEngine
{
    using UnityEngine;

    public class LoginState : MonoBehaviour
    {
        public string UniqueKey { get; set; }
        public int VoiceAssetId { get; set; }
    }
}
