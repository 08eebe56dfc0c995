/*
 * Loader for the "scene-label" bundle. LoadLabel reads texture "btn_text_header_" plus the label's
 * lower-cased name, so texture names are all lower case.
 */
namespace AssetLoad
{
    using Global.UI;
    using Nordatro;
    using UnityEngine;

    public class SceneLabel : PartsLoader
    {
        public SceneLabel() {}

        public override string FileName { get { return "scene-label"; } }

        // helper

        public Texture2D LoadLabel(HeaderLabel label)
        {
            return this.LoadTexture("btn_text_header_" + label.ToString().ToLower());
        }
    }
}
