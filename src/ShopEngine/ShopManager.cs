/*
 * A scene-wide singleton owns the shop's model, view and working objects and exposes each through
 * a static property, so tasks and UI reach them without references. Data and Asset are plain
 * objects created with the manager; the scene, state machine and canvases are assigned in the
 * inspector. SetType records which shop to open, and the wait task reads it once the scene starts
 * loading.
 */
using UnityEngine;
using Nordatro;
using ShopEngine.UI;
using Menu;
using ShopEngine.Task;

namespace ShopEngine
{
	public class ShopManager : SingletonMonoBehaviour<ShopManager>
	{
		//Model
		[SerializeField] private ShopScene shopScene;
		[SerializeField] private ShopState shopState;

		//View
		[SerializeField] private UICanvas uiCanvas;
		[SerializeField] private DragCanvas dragCanvas;
		[SerializeField] private ScrollCanvas scrollCanvas;

		//Working space
		[Space(10f)]
		[SerializeField] private ShopType shopType;
		private ShopData shopData = new ShopData();
		private ShopAsset shopAsset = new ShopAsset();

		/// <summary>
		/// These getters read Instance directly; only SetType checks HasInstance first.
		/// </summary>
		public static ShopData Data { get { return SingletonMonoBehaviour<ShopManager>.Instance.shopData; } }
		public static ShopAsset Asset { get { return SingletonMonoBehaviour<ShopManager>.Instance.shopAsset; } }

		public static ShopScene Scene { get { return SingletonMonoBehaviour<ShopManager>.Instance.shopScene; } }
		public static ShopState State { get { return SingletonMonoBehaviour<ShopManager>.Instance.shopState; } }

		public static UICanvas UI { get { return SingletonMonoBehaviour<ShopManager>.Instance.uiCanvas; } }
		public static DragCanvas Drag { get { return SingletonMonoBehaviour<ShopManager>.Instance.dragCanvas; } }
		public static ScrollCanvas Scroll { get { return SingletonMonoBehaviour<ShopManager>.Instance.scrollCanvas; } }
		public static ShopType ShopType { get { return SingletonMonoBehaviour<ShopManager>.Instance.shopType; } }

		/// <summary>
		/// This is the title used in the path bar and in trade popups. Secret and Photo share one
		/// title, and any other type yields an empty string.
		/// </summary>
		public string PathName
		{
			get
			{
				switch(shopType)
				{
				case ShopType.Secret:
				case ShopType.Photo: return "裏ショップ";
				case ShopType.Medal: return "メダル交換";
				case ShopType.Item: return "アイテム交換";
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// The call is ignored when no manager exists yet, so the type takes effect only once the
		/// shop's manager has been created.
		/// </summary>
		public static void SetType(ShopType type)
		{
			if(SingletonMonoBehaviour<ShopManager>.HasInstance)
			{
				SingletonMonoBehaviour<ShopManager>.Instance.shopType = type;
			}
		}
	}
}
