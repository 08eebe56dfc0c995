/*
 * Plan-type picker popup. Show stores a callback, and OnPlan calls it once with the chosen type
 * and then starts hiding. Update deactivates the popup once the "Hide" state has run past its end.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Global.UI;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// ギルドプラン選択
		/// </summary>
		//----------------------------------------------------
		public class PlanSelect : MonoBehaviour
		{
			[SerializeField] Animator	animator	= null;

			AnimatorStateInfo	info;
			Action<int>			onClose	= null;


			public void SetActive( bool value )
			{
				this.gameObject.SetActive( value );
			}

			public void Show( Action<int> action )
			{
				this.onClose = action;
				this.SetActive( true );
			}

			public void OnPlan( int planType )
			{
				if ( onClose != null )
				{
					onClose( planType );
					// Clearing the callback makes a second tap during the hide animation do
					// nothing.
					onClose = null;
				}

				if ( !animator.GetBool( "IsHide" ) )
				{
					animator.SetBool( "IsHide", true );
				}
			}

			void Update()
			{
				// Unlike OnPlan's flag check, this reads the state every frame.
				info = animator.GetCurrentAnimatorStateInfo(0);
				if ( info.IsName("Hide") && 1f < info.normalizedTime )
				{
					this.SetActive(false);
				}
			}
		}
	}
}
