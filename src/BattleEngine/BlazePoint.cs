/*
 * Holds the blaze gauge: a point total kept between 0 and MaxPoint, and a level count of whole
 * CountPoint steps within it. AddPoint and its spending wrappers route every change through
 * SetPoint, then log it and animate the party gauge. SetBuff keeps the BlazeLock buff that
 * AddPoint checks before refusing gains.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
	public class BlazePoint
	{
		/// <summary>
		/// With these defaults Count runs 0 to 9 and Rate 0 to 9.0; 350 points give Count 3 and
		/// Rate 3.5.
		/// </summary>
		public static ObscuredInt MaxPoint = 900;
		public static ObscuredInt CountPoint = 100;
		
		public ObscuredInt Total { get; private set; }
		public ObscuredInt Count { get; private set; }
		
		public IBuffSkillData LockSkill { get; private set; }
		
		public float Rate
		{
			get { return ( (int)Total / (float)CountPoint ); }
		}
		public float MaxRate
		{
			get { return ( (int)MaxPoint / (float)CountPoint ); }
		}
		
		public bool CountZero
		{
			get { return ( (int)Count == 0 ); }
		}
		
		public bool IsLock
		{
			get { return ( LockSkill != null && LockSkill.IsEffect ); }
		}
		
		/// <summary>
		/// While a lock is active, positive gains are refused and return false; spending still goes
		/// through.
		/// </summary>
		public bool AddPoint( int point )
		{
			if( IsLock && 0 < point )
			{
				return false;
			}
			SetPoint( (int)Total + point );
			BattleManager.Data.Logger.AddSapphire( point );
			BattleManager.Data.Logger.UpdateBlazeLevelMax( Count );
			BattleManager.UI.Root.Control.Party.BlazeSoul.TweenAmount( Rate );
			return true;
		}
		
		public void SetPoint( int point )
		{
			Total = (ObscuredInt)Mathf.Clamp( point, 0, (int)MaxPoint );
			Count = (ObscuredInt)( (int)Total / (int)CountPoint );
		}
		
		/// <summary>
		/// An active lock is replaced by one of the same duration type only if the new one has more
		/// time left, and by one of a different type only if that one is a timer lock.
		/// </summary>
		public void SetBuff( BuffSkillData data )
		{
			if( data.Parameter == Skill.Parameter.BlazeLock && data.IsEffect )
			{
				if( LockSkill != null && LockSkill.IsEffect )
				{
					if( LockSkill.Duration == data.Duration )
					{
						if( LockSkill.TimeLeft < data.TimeLeft )
						{
							LockSkill = data;
						}
					}
					else
					{
						if( data.Duration == Skill.Duration.Timer )
						{
							LockSkill = data;
						}
					}
				}
				else
				{
					LockSkill = (IBuffSkillData)data;
				}
			}
		}
		
		public void UsePoint( int point )
		{
			AddPoint( -point );
		}
		
		public void UseCount( int count )
		{
			AddPoint( -(int)CountPoint * count );
		}
		
		public byte[] ToMsgPac()
		{
			MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
			return packer.Pack( this );
		}
	}
}
