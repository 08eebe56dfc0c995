/*
 * Shifts a RectTransform with the device gyroscope when the game's gyro setting is on. Each frame,
 * PingPong folds the x and y attitude into 0..0.5, doubling gives 0..1, the sign is reapplied and
 * moveDelta scales the result; for example, x = 0.3 with moveDelta 20 gives 12.
 */
using UnityEngine;

namespace HomeEngine.UI {
	public class GirlGyro : MonoBehaviour
	{
		[SerializeField]
		RectTransform trans = null;
		[SerializeField]
		float moveDelta = 0;
		Quaternion gyro;
		Vector2 pos = Vector2.zero;

		void Start()
		{
			Input.gyro.enabled = Nordatro.GameData.InputGyro;
		}

		void Update()
		{
			if (!Input.gyro.enabled)
				return;

			gyro = Input.gyro.attitude;
			pos.x = Mathf.PingPong(gyro.x, 0.5f) * 2f * (gyro.x < 0 ? -1 : 1);
			pos.y = Mathf.PingPong(gyro.y, 0.5f) * 2f * (gyro.y < 0 ? -1 : 1);
			pos *= moveDelta;
			trans.anchoredPosition = pos;
		}
	}
}
