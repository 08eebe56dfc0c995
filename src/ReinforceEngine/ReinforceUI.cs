/*
 * Assigns textures to the reinforce, remodel and evolve screens' widgets by asking
 * ReinforceMaker.Instance for named parts. Setup textures every serialized widget once.
 * Afterwards, one shared cut-in set (enL_, enR_, ja_, lineL_, lineR_) is re-textured between its
 * remodel and evolve art by SetupRemodel and SetupEvolve. SetupEvolveUI and SetupRemodelUI reuse
 * the single remodelBg widget with a different texture and position, and toggle lithographBg.
 * RidyFaceChagne swaps the ridy texture between two variants.
 */
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class ReinforceUI : MonoBehaviour
	{
		/// <summary>
		/// Status arrows for the reinforce screen; all five get the same "arrow_status" part.
		/// </summary>
		[SerializeField]
		private	UITexture	lvArrow;
		
		[SerializeField]
		private	UITexture	lpArrow;
		
		[SerializeField]
		private	UITexture	hpArrow;
		
		[SerializeField]
		private	UITexture	atkArrow;
		
		[SerializeField]
		private	UITexture	defArrow;
		
		/// <summary>
		/// Second set of status arrows, also textured with "arrow_status".
		/// </summary>
		[SerializeField]
		private	UITexture	evolve2LvArrow;
		
		[SerializeField]
		private	UITexture	evolve2LpArrow;
		
		[SerializeField]
		private	UITexture	evolve2HpArrow;
		
		[SerializeField]
		private	UITexture	evolve2AtkArrow;
		
		[SerializeField]
		private	UITexture	evolve2DefArrow;
		

		/// <summary>
		/// Reinforce screen frame, buttons and level-up cut-in widgets follow.
		/// </summary>
		[SerializeField]
		private	UITexture	reinforceBg;

		[SerializeField]
		private	UITexture	statusFrame;
		
		[SerializeField]
		private	UITexture	changeButton;
		
		[SerializeField]
		private	UITexture	remodelChangeButton;

		[SerializeField]
		private	UITexture	reinforceButton;
		
		[SerializeField]
		private	UITexture	plusButton;
		
		[SerializeField]
		private	UITexture	minusButton;
		
		[SerializeField]
		private	UITexture	toRemodelButton;

		
		[SerializeField]
		private	UITexture	ridy;

		
		/// <summary>
		/// Level-up cut-in pieces, each given its own named part in Setup.
		/// </summary>
		[SerializeField]
		private	UITexture	enL;
		
		[SerializeField]
		private	UITexture	enR;

		[SerializeField]
		private	UITexture	ja;
		
		[SerializeField]
		private	UITexture	lineL;
		
		[SerializeField]
		private	UITexture	lineR;
		
		[SerializeField]
		private	UITexture	circleEffect;
		
		[SerializeField]
		private	UITexture	rubyBalloon;
		
		
		/// <summary>
		/// Remodel screen widgets; remodelBg is also reused as the bottom frame of the evolve
		/// screen.
		/// </summary>
		[SerializeField]
		[Space(5.0f)]
		private	UITexture	remodelBg;
		
		[SerializeField]
		private	UITexture 	remodelStatusFrame;
		
		[SerializeField]
		private	UITexture	remodelButton;
		
		
		[SerializeField]
		private	UITexture	currentLevel;
		
		/// <summary>
		/// The three owned-count labels share one part, as do the x1 to x3 and filter1 to filter3
		/// groups.
		/// </summary>
		[SerializeField]
		private	UITexture	possession1;
		
		[SerializeField]
		private	UITexture	possession2;
		
		[SerializeField]
		private	UITexture	possession3;
		
		[SerializeField]
		private UITexture	x1;
		
		[SerializeField]
		private UITexture	x2;
		
		[SerializeField]
		private UITexture	x3;
		
		
		[SerializeField]
		private UITexture	filter1;
		
		[SerializeField]
		private UITexture	filter2;
		
		[SerializeField]
		private UITexture	filter3;
		
		/// <summary>
		/// Shared cut-in set: Setup gives it the remodel art, and SetupRemodel or SetupEvolve later
		/// swaps it between remodel and evolve art.
		/// </summary>
		[SerializeField]
		private UITexture	enL_;
		
		[SerializeField]
		private UITexture	enR_;
		
		[SerializeField]
		private UITexture	ja_;

		[SerializeField]
		private	UITexture	lineL_;

		[SerializeField]
		private	UITexture	lineR_;
		
		/// <summary>
		/// Evolve screen widgets; lithographBg is shown only by SetupEvolveUI.
		/// </summary>
		[SerializeField]
		[Space(5.0f)]
		private	UITexture	lithographBg;

		[SerializeField]
		private	UITexture	evolveRuby;
		
		[SerializeField]
		private	UITexture	matureBg;

		/// <summary>
		/// Needs ReinforceMaker.Instance to be ready. Each assignment fetches its part by name, so
		/// a part used by several widgets is requested once per widget.
		/// </summary>
		public void Setup()
		{
			this.lvArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.lpArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.hpArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.atkArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.defArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			
			this.evolve2LvArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.evolve2LpArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.evolve2HpArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.evolve2AtkArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );
			this.evolve2DefArrow.mainTexture = ReinforceMaker.Instance.GetParts( "arrow_status" );

			this.reinforceBg.mainTexture = ReinforceMaker.Instance.GetParts( "bg_enhance_frame" );
			
			this.statusFrame.mainTexture = ReinforceMaker.Instance.GetParts( "bg_enhance_status" );
		
			this.changeButton.mainTexture = ReinforceMaker.Instance.GetParts( "btn_change_mini" );
			this.remodelChangeButton.mainTexture = ReinforceMaker.Instance.GetParts( "btn_change_mini" );
			
			this.reinforceButton.mainTexture = ReinforceMaker.Instance.GetParts( "btn_enhance_enter" );
			
			this.plusButton.mainTexture = ReinforceMaker.Instance.GetParts( "btn_enhance_ruby_plus" );
			
			this.minusButton.mainTexture = ReinforceMaker.Instance.GetParts( "btn_enhance_ruby_minus" );
			
			this.toRemodelButton.mainTexture = ReinforceMaker.Instance.GetParts( "btn_tomodify" );
			
			
			this.ridy.mainTexture = ReinforceMaker.Instance.GetParts( "chara_ridy_no_mochi" );


			this.enL.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_enhance_lvup_en_l" );
			
			this.enR.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_enhance_lvup_en_r" );
			
			this.ja.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_enhance_lvup_ja" );

			this.lineL.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_enhance_lvup_line_l" );
			
			this.lineR.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_enhance_lvup_line_r" );
			
			this.circleEffect.mainTexture = ReinforceMaker.Instance.GetParts( "effect_3_all" );
			
			this.rubyBalloon.mainTexture = ReinforceMaker.Instance.GetParts( "label_enhance_ruby" );
		
			
			this.remodelBg.mainTexture = ReinforceMaker.Instance.GetParts( "bg_modify_frame" );
			
			this.remodelStatusFrame.mainTexture = ReinforceMaker.Instance.GetParts( "bg_modify_status" );
			
			this.remodelButton.mainTexture = ReinforceMaker.Instance.GetParts( "btn_modify_enter" );
			
			this.currentLevel.mainTexture = ReinforceMaker.Instance.GetParts( "label_status_lv_current" );
			
			this.possession1.mainTexture = ReinforceMaker.Instance.GetParts( "label_stock" );
			this.possession2.mainTexture = ReinforceMaker.Instance.GetParts( "label_stock" );
			this.possession3.mainTexture = ReinforceMaker.Instance.GetParts( "label_stock" );
			
			this.x1.mainTexture = ReinforceMaker.Instance.GetParts( "unit_item_number_brown_14" );
			this.x2.mainTexture = ReinforceMaker.Instance.GetParts( "unit_item_number_brown_14" );
			this.x3.mainTexture = ReinforceMaker.Instance.GetParts( "unit_item_number_brown_14" );
			
			
			this.filter1.mainTexture = ReinforceMaker.Instance.GetParts( "mask_modify" );
			this.filter2.mainTexture = ReinforceMaker.Instance.GetParts( "mask_modify" );
			this.filter3.mainTexture = ReinforceMaker.Instance.GetParts( "mask_modify" );
			
			
			// Setup leaves the shared cut-in set in its remodel state, the same one SetupRemodel
			// writes.
			this.enL_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_en_l" );
			
			this.enR_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_en_r" );
			
			this.ja_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_ja" );

			this.lineL_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_line_l" );
			
			this.lineR_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_line_r" );
			
			
			this.lithographBg.mainTexture = ReinforceMaker.Instance.GetParts( "bg_evolve_frame_top" );
			
			this.evolveRuby.mainTexture = ReinforceMaker.Instance.GetParts( "label_evolve_ruby" );
			
			this.matureBg.mainTexture = ReinforceMaker.Instance.GetParts( "label_evolve_karma" );
		}

		/// <summary>
		/// Restores the remodel art on the shared cut-in widgets, for example after SetupEvolve has
		/// replaced it.
		/// </summary>
		public void SetupRemodel()
		{
			this.enL_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_en_l" );
			
			this.enR_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_en_r" );
			
			this.ja_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_ja" );

			this.lineL_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_line_l" );
			
			this.lineR_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_modify_line_r" );
		}

		/// <summary>
		/// Switches the same five cut-in widgets to the evolve art; nothing else on the screen
		/// changes.
		/// </summary>
		public void SetupEvolve()
		{
			this.enL_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_evolve_en_l" );
			
			this.enR_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_evolve_en_r" );
			
			this.ja_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_evolve_ja" );

			this.lineL_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_evolve_line_l" );
			
			this.lineR_.mainTexture = ReinforceMaker.Instance.GetParts( "cutin_evolve_line_r" );
		}

		/// <summary>
		/// Turns the remodel frame into the evolve bottom frame: new texture, y moved to -160, and
		/// a resize to the new texture. It also shows the top frame.
		/// </summary>
		public void SetupEvolveUI()
		{
			remodelBg.mainTexture = ReinforceMaker.Instance.GetParts( "bg_evolve_frame_bottom" );
			
			remodelBg.transform.localPosition = new Vector3( 0, -160, 0 );
			remodelBg.MakePixelPerfect();
			
			lithographBg.gameObject.SetActive( true );
		}
		
		/// <summary>
		/// Reverses SetupEvolveUI: restores the texture Setup used, moves the frame back to y -67,
		/// resizes it and hides the top frame.
		/// </summary>
		public void SetupRemodelUI()
		{
			remodelBg.mainTexture = ReinforceMaker.Instance.GetParts( "bg_modify_frame" );
			
			remodelBg.transform.localPosition = new Vector3( 0, -67, 0 );
			remodelBg.MakePixelPerfect();
			
			lithographBg.gameObject.SetActive( false );
		}

		/// <summary>
		/// True selects the "_1" variant; false restores the texture Setup assigns.
		/// </summary>
		public void RidyFaceChagne( bool value )
		{
			if ( value )
			{
				ridy.mainTexture = ReinforceMaker.Instance.GetParts( "chara_ridy_no_mochi_1" );
			}
			else
			{
				ridy.mainTexture = ReinforceMaker.Instance.GetParts( "chara_ridy_no_mochi" );
			}
		}
	}
}
