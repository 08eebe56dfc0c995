/*
 * Keeps one instance of each derived component type: Instance finds the first scene object of that
 * type when none is cached, Awake keeps the first instance and destroys the GameObject of any
 * later one, and OnDestroy clears the cache so the next access searches again.
 */
using UnityEngine;
using System;

namespace Nordatro {
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	[SerializeField]
	bool dontDestroyOnLoad = false;

	protected static T _instance;
	public static T Instance
	{
		get
		{
			if( _instance == null ) {
				_instance = FindObjectOfType<T>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The instance when one exists, else null.
	/// </summary>
	public static T DoesInstanceExist() {
		return Instance;
	}

	public static bool HasInstance {
		get {
			return Instance != null;
		}
	}

	protected virtual void Awake() {
		if( CheckInstance() && dontDestroyOnLoad ) {
			DontDestroyOnLoad(gameObject);
		}
	}

	protected virtual void OnDestroy() {
		if( _instance==this ) {
			_instance = null;
		}
	}

	/// <summary>
	/// Returns false, after scheduling its own GameObject for destruction, when another instance is
	/// already cached.
	/// </summary>
	protected bool CheckInstance() {
		if( _instance == null ) {
			_instance = (T)this;
			return true;
		} else if( Instance == this ) {
			return true;
		}
		Destroy(gameObject);
		return false;
	}

	public void EnableDontDestroyOnLoad() {
		dontDestroyOnLoad = true;
		DontDestroyOnLoad (gameObject);
	}

	public static bool TryAction(Action<T> action) {
		if( HasInstance ) {
			action (_instance);
			return true;
		}
		return false;
	}
}
}
