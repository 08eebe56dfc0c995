/*
 * Builds the book on entry. CalcWeaponList runs first because the texture load and the build both
 * read its result. The texture coroutine is started without waiting, so the entries are built
 * while textures load. The scroll camera is then turned on.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

using SharedData;
using FormationEngine;


namespace CollectionEngine
{
	[Category("Collection")]
	public class CollectionMakeAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<CollectionMaker>.Instance.CalcWeaponList();
			StartCoroutine(SingletonMonoBehaviour<CollectionMaker>.Instance.LoadWeaponTextures());
			SingletonMonoBehaviour<CollectionMaker>.Instance.MakeWeapons();
			SingletonMonoBehaviour<CollectionMaker>.Instance.ScrollCameraActive(true);
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnStop()
		{
		}
	}
}
