/*
 * Runs the header's title and menu buttons, a label texture that cross-fades when the scene label
 * changes, and a blinking sprite. Its two loaders are plain IEnumerators that Update advances one
 * step per frame, not Unity coroutines. LoadAsset fills labelAsset; LabelSetter waits for it,
 * fades out and unloads the old texture, then fades in the new one. Both button handlers honour
 * Manager.IsButtonLock and finish by returning the status scene and chat to Standby.
 */
using Nordatro;
using StatusEngine;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
    public class HeaderButton : MonoBehaviour
    {
        [SerializeField]
        RawImage labelTexture;

        [SerializeField]
        Image blinkSprite;

        /// <summary>
        /// Hand-driven iterators: Update calls MoveNext on each one every frame and sets it to null
        /// once it ends.
        /// </summary>
        IEnumerator loadAsset = null;
        IEnumerator labelSetter = null;
        /// <summary>
        /// The loaded label bundle. It stays null until LoadAsset finishes and is closed in
        /// OnDestroy.
        /// </summary>
        AssetLoad.SceneLabel labelAsset = null;

        void Start ()
        {
            // The label stays hidden until the first ActiveLabel call fades one in.
            if ( loadAsset == null ) {
                loadAsset = LoadAsset();
            }
            labelTexture.enabled = false;
        }

        void Update ()
        {
            if ( loadAsset != null && !loadAsset.MoveNext() ) {
                loadAsset = null;
            }

            if ( labelSetter != null && !labelSetter.MoveNext() ) {
                labelSetter = null;
            }

            Blink();
        }

        /// <summary>
        /// Dropping the iterators stops them being advanced; closing the bundle releases the
        /// labels.
        /// </summary>
        void OnDestroy ()
        {
            loadAsset = null;
            labelSetter = null;
            if ( labelAsset != null ) {
                labelAsset.Close();
                labelAsset = null;
            }
        }

        IEnumerator LoadAsset ()
        {
            var asset = new AssetLoad.SceneLabel();
            var load = asset.LoadBundle();
            while ( load.MoveNext() ) {
                yield return null;
            }

            labelAsset = asset;
        }

        /// <summary>
        /// Waits for the bundle, fades the current texture to alpha 0 over 0.2 s and unloads it,
        /// then fades the new label in from alpha 0.
        /// </summary>
        IEnumerator LabelSetter ( HeaderLabel label )
        {
            // Lets ActiveLabel be called before the bundle has loaded; the change simply happens
            // later.
            while ( labelAsset == null ) {
                yield return null;
            }

            bool isTween = true;
            if ( labelTexture.texture != null ) {
                LeanTween.alpha( labelTexture, 0f, 0.2f ).setOnComplete( () => {
                    isTween = false;
                } );

                while ( isTween ) {
                    yield return null;
                }

                AssetLoad.Unloader.Texture( labelTexture.texture );
                labelTexture.texture = null;
            }

            Color color = Color.white;
            color.a = 0f;

            labelTexture.enabled = true;
            labelTexture.color = color;
            // SetNativeSize runs after the new texture is assigned, so the RawImage matches each
            // label's pixel size.
            labelTexture.texture = labelAsset.LoadLabel( label );
            labelTexture.SetNativeSize();

            isTween = true;
            LeanTween.alpha( labelTexture, 1f, 0.2f ).setOnComplete( () => {
                isTween = false;
            } );

            while ( isTween ) {
                yield return null;
            }
        }

        private void Blink ()
        {
            // Half of the scene time goes through PingPong over 1, so the alpha rises from 0 to 1
            // over 2 s and falls back, a 4 s cycle. At 3 s the time is 1.5 and the alpha is 0.5.
            float time = Time.timeSinceLevelLoad * 0.5f;
            Color color = blinkSprite.color;
            color.a = Mathf.PingPong( time, 1f );
            blinkSprite.color = color;
        }

        public void OnTitleClick ()
        {
            if ( Manager.IsButtonLock ) {
                return;
            }

            SceneManager manager = Nordatro.SingletonMonoBehaviour<SceneManager>.Instance;

            // On the home top screen this sends Layoff to the home state in place of the
            // scene-level Home event.
            bool isSend = false;
            if ( HomeEngine.HomeScene.HasInstance &&
                HomeEngine.HomeScene.State.IsHomeTop ) {
                HomeEngine.HomeScene.State.SendEvent( HomeEngine.Task.HomeSendKey.Layoff );
                isSend = true;
            }

            if ( !isSend ) {
                manager.SendEvent( SceneSendKey.Home );
            }

            StatusEnd();
        }

        public void OnMenuClick ()
        {
            if ( Manager.IsButtonLock ) {
                return;
            }

            // Toggles the global game menu open or shut.
            if ( Nordatro.SingletonMonoBehaviour<Manager>.Instance.GameMenu.IsShow ) {
                Nordatro.SingletonMonoBehaviour<Manager>.Instance.GameMenu.FadeOut();
            } else {
                Nordatro.SingletonMonoBehaviour<Manager>.Instance.GameMenu.FadeIn();
            }

            StatusEnd();
        }

        /// <summary>
        /// Replaces any running label change; the old sequence is no longer advanced, even if it is
        /// partway through a fade.
        /// </summary>
        public void ActiveLabel ( HeaderLabel label )
        {
            labelSetter = LabelSetter( label );
        }

        /// <summary>
        /// Like the game menu's version, but it also sets the chat back to Standby.
        /// </summary>
        void StatusEnd ()
        {
            Nordatro.SingletonMonoBehaviour<StatusSceneManager>.TryAction( ( StatusSceneManager manager ) => {
                manager.startFlag = false;
                manager.SendEvent( StatusSceneManager.SceneSendKey.Standby );
            } );

            LogChatEngine.ChatManager.SetType( LogChatEngine.ChatType.Standby );
        }
    }
}
