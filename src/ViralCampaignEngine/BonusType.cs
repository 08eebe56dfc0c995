/*
 * Turns the bonus kinds that are present into a bit mask and builds a sprite name by appending
 * that mask to a fixed prefix.
 */
using UnityEngine;

namespace ViralCampaignEngine{
	public class BonusType {
		
		private const string spriteName = "item_ridy_job_";
	
		public int ruby, diamond, emerald, medal;
		private int sum;
		private int _ruby = 0x1;
		private int _emerald =0x2;
		private int _diamond=0x4;
		private int _medal = 0x8;
		//-----------------------------------------------------

		public BonusType(int ruby, int diamond, int emerald,int medal)
		{
			this.ruby = ruby;
			this.diamond = diamond;
			this.emerald = emerald;
			this.medal = medal;
			
			// Only counts above zero set a bit. With ruby 3, diamond 5 and the rest 0, sum is 1 +
			// 4 = 5 and BonusSpriteName ends in 5.
			if(this.ruby > 0){
				sum += _ruby;
			}
			if(this.diamond > 0){
				sum += _diamond;
			}
			if(this.emerald > 0){
				sum += _emerald;
			}
			if(this.medal > 0){
				sum += _medal;
			}
		}
		
		/// <summary>
		/// Takes a ready mask as it is, with no range check.
		/// </summary>
		public BonusType(int sum)
		{
			this.sum = sum;
		}
		
		public string BonusSpriteName
		{
			get{
				return spriteName + sum;
			}
		}
	}
}
