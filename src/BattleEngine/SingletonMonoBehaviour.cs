/*
 * Gives each MonoBehaviour subclass T one shared instance. Instance finds it in the scene on first
 * use and caches it. Awake destroys any other object of the type and can keep the survivor across
 * scene loads. OnDestroy clears the cache unless dontDestroyOnLoad is set.
 */
using UnityEngine;

namespace BattleEngine
{

	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{


		/// <summary>
		/// シーンをまたいで存在
		/// </summary>
		[SerializeField] private bool dontDestroyOnLoad;

		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					// Only a non-null result is cached, so while no object exists every access
					// searches the scene again.
					instance = GameObject.FindObjectOfType<T>() as T;
				}
				return instance;
			}
		}

		protected virtual void Awake()
		{
			if (this == SingletonMonoBehaviour<T>.Instance)
			{
				// シーン推移に影響しないように
				if (dontDestroyOnLoad)
				{
					DontDestroyOnLoad(gameObject);
				}
			}

			else
			{
				Destroy(gameObject);
			}
		}

		protected virtual void OnDestroy()
		{
			if (!dontDestroyOnLoad)
			{
				instance = null;
			}
		}
	}
}
