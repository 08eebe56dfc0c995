/*
 * Drives the evolve view's layout: it exposes the requirements panel, toggles the ruby and mature
 * sections, and animates the requirement widget in. Initialize places the widget at local y 45,
 * fully transparent. FadeIn then moves it to y 0.723 and raises alpha from 0 to 1 over 0.3
 * seconds, so Initialize should run before each FadeIn.
 */
using UnityEngine;

namespace ReinforceEngine
{
	public class EvolveRoot : MonoBehaviour
	{
		[SerializeField]
		private EvolveRequireItems evolveRequireItems;
		
		[SerializeField]
		private GameObject evolveRubyRoot;
		
		[SerializeField]
		private UILabel evolveRubyLabel;
		
		[SerializeField]
		private UIWidget requireItemWidget;
		
		[SerializeField]
		private GameObject matureRoot;
		
		public EvolveRequireItems EvolveRequireItems
		{
			get
			{
				return this.evolveRequireItems;
			}
		}
		
		public void EvolveRubyActive( bool value )
		{
			evolveRubyRoot.SetActive( value );
			
			if ( ! value )
			{
				// Hiding also blanks the ruby count, so showing the section again needs a fresh
				// value written to the label.
				evolveRubyLabel.text = string.Empty;
			}
		}
		
		public void MatureRootActive( bool value )
		{
			matureRoot.SetActive( value );
		}
		
		public void Initialize()
		{
			requireItemWidget.transform.localPosition = new Vector3( 0, 45.0f, 0 );
			requireItemWidget.alpha = 0;
		}
		
		public void FadeIn()
		{
			var moveDuration = 0.3f;
			
			var moveTo = 0.723f;
			
			LeanTween.moveLocalY( requireItemWidget.gameObject, moveTo, moveDuration );
			
			
			// LeanTween passes the interpolated 0-to-1 value to this delegate over the same
			// duration as the move, so fade and slide finish together.
			LeanTween.value( requireItemWidget.gameObject, delegate( float v ) {
				
				requireItemWidget.alpha = v;
				
			}, 0, 1, moveDuration );
		}
	}
}
