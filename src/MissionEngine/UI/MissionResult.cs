/*
 * Holds every part of the mission result screen, from the cut-in, banner, achievement and
 * character gauges to the weapon list, item rewards, tap area and curtain, and exposes them
 * through read-only properties, so other code drives each part directly while this class only
 * toggles the shared root. SetBasement puts a material on the background image, takes that image's
 * texture from the material's GetLuminanceTex extension and resizes the image to it.
 */
namespace MissionEngine.UI
{
	using Nordatro;
	using Model;
	using UnityEngine;
	using Material = UnityEngine.Material;
	using UnityEngine.UI;

	/// <summary>
	/// ミッションリザルト
	/// </summary>
	public class MissionResult : MonoBehaviour
	{
		[SerializeField]
		private GameObject root;

		[SerializeField]
		private CutinGirl cutinGirl;
		[SerializeField]
		private MissionRecord record;
		[SerializeField]
		private MissionAchieve achieve;
		[SerializeField]
		private MissionCharacter character;
		[SerializeField]
		private WeaponList weapons;
		[SerializeField]
		private RewardItem item;
		[SerializeField]
		private NextToucher toucher;
		[SerializeField]
		private ResultCurtain curtain;

		[SerializeField]
		private RawImage basement;

		public CutinGirl Girl
		{
			get
			{
				return this.cutinGirl;
			}
		}

		public MissionRecord Record
		{
			get
			{
				return this.record;
			}
		}

		public MissionAchieve Achieve
		{
			get
			{
				return this.achieve;
			}
		}

		public MissionCharacter Character
		{
			get
			{
				return this.character;
			}
		}

		public WeaponList Weapons
		{
			get
			{
				return this.weapons;
			}
		}

		public RewardItem Item
		{
			get
			{
				return this.item;
			}
		}

		public NextToucher Toucher
		{
			get
			{
				return this.toucher;
			}
		}

		public ResultCurtain Curtain
		{
			get
			{
				return this.curtain;
			}
		}

		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public void SetActive(bool value)
		{
			// Only root is toggled; the child panels keep their own active states.
			this.root.SetActive(value);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void SetBasement(Material material)
		{
			this.basement.material = material;
			this.basement.texture = material.GetLuminanceTex();
			this.basement.SetNativeSize();
		}
	}
}
