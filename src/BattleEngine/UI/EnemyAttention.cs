/*
 * Shows pooled attention popups by type and stacks them, so the newest sits at the base and
 * earlier visible ones move up.
 */
using Nordatro;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class EnemyAttention : MonoBehaviour
	{
		[SerializeField]
		private RectTransform selfRect;

		[SerializeField]
		private List<Attention> pool;

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		public void MezCancel()
		{
			this.Spawn(Attention.Type.MezCancel);
		}

		public void TheWorldCancel()
		{
			this.Spawn(Attention.Type.TheWorldCancel);
		}

		public void ComboGuard()
		{
			this.Spawn(Attention.Type.ComboGuard);
		}

		private void Spawn(Attention.Type type)
		{
			Attention attention = null;
			Attention attention2 = null;
			int i = this.pool.Count;
			// The first pool entry of the requested type serves as the clone template, and the
			// first inactive one is reused; if no entry has the type, nothing is shown.
			for (int j = 0; j < i; j++)
			{
				if (this.pool[j].type == type)
				{
					if (attention == null)
					{
						attention = this.pool[j];
					}
					if (attention2 == null && !this.pool[j].gameObject.activeSelf)
					{
						attention2 = this.pool[j];
					}
				}
			}
			if (attention == null)
			{
				return;
			}
			if (attention2 == null)
			{
				// Every matching entry is already in use, so the pool grows by a clone placed
				// under this rect.
				attention2 = UnityEngine.Object.Instantiate<Attention>(attention);
				attention2.SetParent(this.selfRect);
				this.pool.Add(attention2);
			}
			attention2.SetActive(true);
			attention2.InitPosition();
			i = this.pool.Count;
			// Every other active popup, of any type, is pushed up by the new popup's height.
			for (int k = 0; k < i; k++)
			{
				if (this.pool[k].gameObject.activeSelf && this.pool[k] != attention2)
				{
					this.pool[k].PositionUP(attention2.height);
				}
			}
		}
	}
}
