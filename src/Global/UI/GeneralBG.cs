/*
 * Shows a background picture on a RawImage. Its material is loaded when the object is turned on
 * and unloaded when it is turned off. SetActive is the only entry point: it stops any load still
 * running, toggles the GameObject and either starts the Setup coroutine or releases the material.
 * Setup loads the background bundle, maps the serialized Type to a texture name and assigns the
 * resulting material.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
    public class GeneralBG : MonoBehaviour
    {
        /// <summary>
        /// Picks which background texture Setup loads from the bundle.
        /// </summary>
        public enum Type
        {
            General = 0,
            Repair = 1,
            TacticsBar = 2,
            Fog = 3,
            UnderShop = 4,
            GuildTop = 5,
        }

        [SerializeField]
        private Type type;

        [SerializeField]
        RawImage rawImage;

        /// <summary>
        /// The running Setup iterator, kept so SetActive can stop it. Setup clears it when it
        /// finishes.
        /// </summary>
        IEnumerator setup = null;

        public void SetActive ( bool value )
        {
            // Setting the state the object already has does nothing, so it does not restart the
            // load or unload the material.
            if ( gameObject.activeSelf != value )
            {
                if ( setup != null )
                {
                    // Disposing the stopped iterator runs the disposal of Setup's using block, so
                    // the half-loaded asset is released.
                    StopCoroutine( setup );
                    ( (System.IDisposable)setup ).Dispose();
                    setup = null;
                }

                // The object is activated before StartCoroutine, because Unity cannot start a
                // coroutine on an inactive GameObject.
                gameObject.SetActive( value );

                if ( value )
                {
                    setup = Setup();
                    StartCoroutine( setup );
                }
                else
                {
                    if ( rawImage.material != null )
                    {
                        AssetLoad.Unloader.Material( rawImage.material );
                        rawImage.material = null;
                    }
                }
            }
        }

        IEnumerator Setup ()
        {
            // Loads the asset with argument 0 whatever the Type is. The Type only chooses the
            // texture name.
            using ( var asset = new AssetLoad.BackgroundParts( 0 ) )
            {
                var load = asset.LoadBundle();
                // Steps the bundle load once per frame until it reports it is done.
                while ( load.MoveNext() )
                {
                    yield return null;
                }

                string name = null;

                switch ( type )
                {
                    case Type.General:
                        name = "general";
                        break;

                    case Type.Repair:
                        name = "repair";
                        break;

                    case Type.TacticsBar:
                        name = "tactics_bar";
                        break;

                    case Type.Fog:
                        name = "fog";
                        break;

                    case Type.UnderShop:
                        name = "darkshop";
                        break;
                    case Type.GuildTop:
                        name = "bg_guild_top";
                        break;
                }

                // A Type value outside the six cases leaves the name null, and the material is
                // then left unchanged.
                if ( !string.IsNullOrEmpty( name ) )
                {
                    rawImage.material = asset.LoadYCgACo( name );
                }
            }

            // Clearing the field marks the load finished, so a later deactivation does not try to
            // stop it.
            setup = null;
        }
    }
}
