/*
 * Parses a texture URL's last two path segments once, in the constructor, into ids and names
 * exposed by read-only properties.
 */
using UnityEngine;
using System.IO;

namespace Utage {
	public class TexturePathSplitter {
		private int characterId;
		private string expression;
		private int backgroundId;
		private string backgroundName;

		public TexturePathSplitter(string url) {
			string[] splittedPath = url.Split ('/');
			// The URL needs at least two '/' segments; e.g.
			// ".../Texture/Character/3_smile/happy.png" gives characterId 3 and expression
			// "happy".
			string[] fileName = splittedPath [splittedPath.Length - 2].Split ('_');
			expression = Path.GetFileNameWithoutExtension (splittedPath [splittedPath.Length - 1]);

			if (url.Contains ("Texture/Character")) {
                characterId = int.Parse(fileName[0]);
				
			} else if (url.Contains ("Texture/BG")) {				
                // Here the whole folder segment must be an integer, e.g.
                // "Texture/BG/12/sunset.png" gives id 12 and name "sunset".
                backgroundId = int.Parse(splittedPath[splittedPath.Length - 2]);
                backgroundName = Path.GetFileNameWithoutExtension(splittedPath[splittedPath.Length - 1]);
			}
		}

        public int Character
        {
            get { return characterId; }
        }

        public string Expression
        {
            get { return expression; }
        }

        public int BackgroundId
        {
            get { return backgroundId; }
        }

        public string BackgroundName
        {
            get { return backgroundName; }
        }
    }
}
