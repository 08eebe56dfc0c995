using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	/// <summary>
	/// 喪失する武器少女の消滅表現: Desintegration runs from 0 (whole) to 1 (gone) and is handed to
	/// the dissolve material of the girl image (WeaponLost).
	/// </summary>
	public class LostGirl : MonoBehaviour
	{
		[SerializeField]
		private Graphic graphic;

		[SerializeField]
		private string propertyName = "_Desintegration";

		private float desintegration;

		public float Desintegration
		{
			get { return desintegration; }
			set
			{
				desintegration = Mathf.Clamp01(value);
				if (graphic != null && graphic.material != null)
				{
					graphic.material.SetFloat(propertyName, desintegration);
				}
			}
		}
	}
}
