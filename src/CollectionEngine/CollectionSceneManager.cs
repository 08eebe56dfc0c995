/*
 * Names of the collection scene's events; conditions match received strings against these member
 * names.
 */
using UnityEngine;
using Nordatro;
using SharedData;
using FormationEngine;

namespace CollectionEngine
{
	public class CollectionSceneManager : Menu.SceneManager<CollectionSceneManager>
	{
		public enum SceneSendKey
		{
			Standby,
			Dataload,
			Make,
			Top,
			Sort,
		}
	}
}
