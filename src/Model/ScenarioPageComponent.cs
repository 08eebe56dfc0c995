/*
 * Serializable component with three strings: tag, text and options.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ScenarioPageComponent
	{
		public string tag;

		public string text;

		public string options;
	}
}
