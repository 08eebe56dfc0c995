/*
 * Spawns a particle effect from a pool at each left click or touch start while effectEnabled is
 * set, surviving scene loads; effect2 replaces effect1 when the hovered NGUI object has an
 * ITapEffectChange that accepts the last hit.
 */
using UnityEngine;
using PathologicalGames;

namespace Nordatro {
public class TapEffect : MonoBehaviour
{
	[SerializeField]
	SpawnPool pool;

	[Space (5)]

	[SerializeField]
	Camera effectCamera;

	[SerializeField]
	ParticleSystem effect1;

	[SerializeField]
	ParticleSystem effect2;

	public static bool effectEnabled = true;

	public static void SetActive(bool value) {
		effectEnabled = value;
	}

	void Awake() {
		DontDestroyOnLoad (gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
		if (effectEnabled && Input.GetMouseButtonDown (0) ) {

			ParticleSystem effect = effect1;
			GameObject hover = UICamera.hoveredObject;
			if( hover!=null ) {
				ITapEffectChange change = hover.GetComponent (typeof(ITapEffectChange)) as ITapEffectChange;
				if (change != null && change.IsEffectChange (UICamera.lastHit)) {
					effect = effect2;
				}
			}

			// A z of 5 places the effect five units in front of effectCamera.
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5f);
			Vector3 worldPos = effectCamera.ScreenToWorldPoint (mousePos);
			pool.Spawn (effect, worldPos, Quaternion.identity);
		}
	}
}
}
