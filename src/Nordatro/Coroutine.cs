/*
 * Runs enumerators on one object that survives scene loads. Entry steps an enumerator once right
 * away and, if it is not done, stores it in an array; Update then advances each stored one a step
 * per frame, clears those that finish or throw, and compacts the array. Start and Stop instead
 * hand enumerators to Unity's own coroutine scheduler on the same object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// 常駐コルーチン
	/// </summary>
	public class Coroutine : MonoBehaviour
	{
		private const int InitialSize = 16;
		private static Coroutine _instance;
		/// <summary>
		/// Slots 0 to tail-1 hold live entries or null holes left by finished ones; slots from tail
		/// on are unused.
		/// </summary>
		IEnumerator[] coroutines = new IEnumerator[InitialSize];
		private int tail = 0;
		private bool needsRefresh = false;

		private static Coroutine Instance
		{
			get
			{
				return _instance != null ? _instance : Init();
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private static Coroutine Init()
		{
			_instance = FindObjectOfType<Coroutine>();
			if (_instance == null)
			{
				_instance = new GameObject().AddComponent<Coroutine>();
			}
			_instance.gameObject.name = "~CoroutineController";
			return _instance;
		}

		/// <summary>
		/// Singletonで作成する
		/// </summary>
		private void Singleton()
		{
			if (_instance == null || _instance == this)
			{
				_instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}

		// Use this for initialization
		private void Awake()
		{
			Singleton();
		}

		// Update is called once per frame
		private void Update()
		{
			UpdateCoroutine();
		}

		private void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
			}
		}

		/// <summary>
		/// コルーチンを追加
		/// 使用は下記の静的関数を使用
		/// </summary>
		private void AddCoroutine(IEnumerator enumerator)
		{
			if (coroutines.Length == tail)
			{
				// Doubles capacity, e.g. 16 to 32 when the 17th entry arrives; tail is never zero
				// here.
				Array.Resize(ref coroutines, tail * 2);
			}
			coroutines[tail++] = enumerator;
		}

		/// <summary>
		/// コルーチンの更新
		/// 戻り値がfalseの場合、配列は後で整理する
		/// </summary>
		private void UpdateCoroutine()
		{
			// tail is read again on each pass, so an entry added through Entry during this loop is
			// also stepped this frame.
			for (int i = 0; i < tail; i++)
			{
				if (coroutines[i] != null)
				{
					try
					{
						if (!coroutines[i].MoveNext())
						{
							coroutines[i] = null;
							needsRefresh = true;
						}
					}
					catch (Exception ex)
					{
						MakenUtil.LogException(ex);
						coroutines[i] = null;
						continue;
					}
				}
			}
			if (needsRefresh)
			{
				RefreshArray();
				needsRefresh = false;
			}
		}

		/// <summary>
		/// 配列を整形
		/// </summary>
		private void RefreshArray()
		{
			// Fills each null hole with the last live entry, so order is not kept: [A, null, C, D]
			// with tail 4 becomes [A, D, C] with tail 3.
			int t = tail - 1;
			for (int i = 0, max = coroutines.Length; i < max; i++)
			{
				if (coroutines[i] == null)
				{
					for (; i < t; t--)
					{
						if (coroutines[t] != null)
						{
							coroutines[i] = coroutines[t];
							coroutines[t] = null;
							t--;
							break;
						}
					}
					if (coroutines[i] != null)
					{
						continue;
					}
					tail = i;
					break;
				}
			}
		}

		/// <summary>
		/// コルーチンスタート
		/// </summary>
		public static void Start(IEnumerator enumerator)
		{
			Instance.StartCoroutine(enumerator);
		}

		/// <summary>
		/// コルーチンストップ
		/// </summary>
		public static void Stop(IEnumerator enumerator)
		{
			Instance.StopCoroutine(enumerator);
		}

		/// <summary>
		/// コルーチンエントリー
		/// ループ処理はBreakを用いられる
		/// </summary>
		public static void Entry(IEnumerator enumerator)
		{
			try
			{
				if (enumerator.MoveNext())
				{
					Instance.AddCoroutine(enumerator);
				}
			}
			catch (System.Exception e)
			{
				MakenUtil.LogException(e);
			}
		}
	}
}
