/*
 * Root of the drop screen that exposes its toucher, animator, info and materia parts to the graph
 * actions and sets the basement image from a material and its luminance texture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaDrop : MonoBehaviour
	{
		[SerializeField]
		DropToucher toucher;
		[SerializeField]
		DropAnimator animator;
		[SerializeField]
		DropInfo info;
		[SerializeField]
		DropMateria materia;
		[SerializeField]
		RawImage basement;

		public DropToucher Toucher { get { return toucher; } }
		public DropAnimator Animator { get { return animator; } }
		public DropInfo Info { get { return info; } }
		public DropMateria Materia { get { return materia; } }

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void SetBasement(Material material)
		{
			basement.material = material;
			basement.texture = material.GetLuminanceTex();
			basement.SetNativeSize();
		}
	}
}
