/*
 * Bobs the assistant image in a ping-pong loop. It starts 30 units below its place and eases up to
 * zero and back, with each leg taking 4 seconds.
 */
using UnityEngine;

namespace StatusEngine
{
	public class StatusAssistant : MonoBehaviour 
	{
		[SerializeField] UITexture girlTexture;


		void Start()
		{
			var from = new Vector3 (0f, -30f, 0f);
			var to = Vector3.zero;
			var time = 4f;
			girlTexture.transform.localPosition = from;
			var tween = LeanTween.moveLocal (girlTexture.gameObject, to, time);
			tween.setEase (LeanTweenType.easeInOutQuad);
			tween.setLoopType (LeanTweenType.pingPong);
			tween.setLoopCount (0);
		}
	}
}
