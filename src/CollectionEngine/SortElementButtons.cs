/*
 * Five button components share one click pattern: copy their configured title into a header label,
 * send the Top event to the collection scene manager, then ask the collection maker to filter by a
 * fixed number. The classes differ only in that number, 0 to 4, each used once. The event is sent
 * before filtering starts.
 */
using Model;
using CollectionEngine;
using UnityEngine;
using Nordatro;

namespace CollectionEngine
{
	/// <summary>
	/// 火ソートボタンクラス
	/// </summary>
	public class SortFlameButton : MonoBehaviour
	{
		[SerializeField] private UILabel headerLabel;
		[SerializeField] private string labelTitle;

		private void OnClick()
		{
			headerLabel.text = this.labelTitle;
			// ソート実行
			SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent( CollectionSceneManager.SceneSendKey.Top );
			// The header text comes from the inspector field, not from this number, so a new
			// button must have its title and number kept matching by hand.
			SingletonMonoBehaviour<CollectionMaker>.Instance.Filtering( 1 );
		}
	}

	/// <summary>
	/// 光ソートボタンクラス
	/// </summary>
	public class SortLightButton : MonoBehaviour
	{
		[SerializeField] private UILabel headerLabel;
		[SerializeField] private string labelTitle;

		private void OnClick()
		{
			headerLabel.text = this.labelTitle;
			// ソート実行
			SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent( CollectionSceneManager.SceneSendKey.Top );
			SingletonMonoBehaviour<CollectionMaker>.Instance.Filtering( 4 );
		}
	}

	/// <summary>
	/// 無ソートボタンクラス
	/// </summary>
	public class SortNeutralButton : MonoBehaviour
	{
		[SerializeField] private UILabel headerLabel;
		[SerializeField] private string labelTitle;

		private void OnClick()
		{
			headerLabel.text = this.labelTitle;
			// ソート実行
			SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent( CollectionSceneManager.SceneSendKey.Top );
			SingletonMonoBehaviour<CollectionMaker>.Instance.Filtering( 0 );
		}
	}

	/// <summary>
	/// 水ソートボタンクラス
	/// </summary>
	public class SortWaterButton : MonoBehaviour
	{
		[SerializeField] private UILabel headerLabel;
		[SerializeField] private string labelTitle;

		private void OnClick()
		{
			headerLabel.text = this.labelTitle;
			// ソート実行
			SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent( CollectionSceneManager.SceneSendKey.Top );
			SingletonMonoBehaviour<CollectionMaker>.Instance.Filtering( 2 );
		}
	}

	/// <summary>
	/// 風ソートボタンクラス
	/// </summary>
	public class SortWindButton : MonoBehaviour
	{
		[SerializeField] private UILabel headerLabel;
		[SerializeField] private string labelTitle;

		private void OnClick()
		{
			headerLabel.text = this.labelTitle;
			// ソート実行
			SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent( CollectionSceneManager.SceneSendKey.Top );
			SingletonMonoBehaviour<CollectionMaker>.Instance.Filtering( 3 );
		}
	}
}
