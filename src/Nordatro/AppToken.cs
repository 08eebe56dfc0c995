/*
 * Registers the device for push messages on Android and waits for the registration id. It then
 * sends the id to the server once TokenSend is set, and destroys its own object when finished or
 * timed out.
 */
using UnityEngine;
using System.Collections;

namespace Nordatro
{
	public class AppToken : MonoBehaviour
	{
		private const float TokenTimeout = 300f;
		public static bool TokenSend { get; set; }
		IEnumerator register;
		string token;

		void Awake()
		{
			DontDestroyOnLoad(this);
		}

		void Start()
		{
			register = Register();
		}

		/// <summary>
		/// Steps Register by hand, one MoveNext per frame, instead of using StartCoroutine. Once
		/// the enumerator ends, the object destroys itself.
		/// </summary>
		void Update()
		{
			if (register != null)
			{
				if (register.MoveNext() == false)
				{
					register = null;
				}
			}

			if (register == null)
			{
				Destroy(gameObject);
			}
		}

		IEnumerator Register()
		{
			token = null;
			AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = up.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass registrar = new AndroidJavaClass("codes.grimoire.unity_gcm.GcmRegistrar");
			bool available = registrar.CallStatic<bool>("checkPlayServices", activity);

			if (available)
			{
				AndroidJavaObject appContext = activity.Call<AndroidJavaObject>("getApplicationContext");
				registrar.CallStatic("registerInBackground", appContext, gameObject.name, "GCM_SENDER_ID");
			}

			// Waits up to 300 s of frame time for OnRegister to fill token. This wait also runs in
			// full when Play Services were unavailable and no registration was requested.
			float counter = TokenTimeout;
			while (string.IsNullOrEmpty(token))
			{
				counter -= Time.deltaTime;
				if (counter < 0f)
				{
					yield break;
				}

				yield return null;
			}

			while (TokenSend == false)
			{
				yield return null;
			}

			var isApi = true;
			ApiCall.UpdatePushToken(ApiCall.Platform.Android, token, (Model.EmptyResponse r) => isApi = false);

			while (isApi == true)
			{
				yield return null;
			}

			yield break;
		}

		/// <summary>
		/// The only place token is set; Register polls until it is non-empty.
		/// </summary>
		void OnRegister(string registerId)
		{
			Debug.LogFormat("Token Register : {0}", registerId);

			token = registerId;
		}
	}
}
