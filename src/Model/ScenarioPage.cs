/*
 * Serializable page made of a background id and an array of components.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ScenarioPage
	{
		public int background_id;

		public ScenarioPageComponent[] scenario_page_components;
	}
}
