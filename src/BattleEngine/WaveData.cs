/*
 * Serializable position within a wave sequence, read and advanced by BattleWave and packed with
 * MsgPack.
 */
using MsgPack;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine{
public class WaveData {

	/// <summary>
	/// Starts at -1; BattleWave sets 0 for a fresh battle.
	/// </summary>
	public ObscuredInt index = -1;
	public ObscuredInt WaveCount {get;set;}
	public ObscuredBool IsSecret {get;set;}
	public ObscuredInt	MaxCount {get;set;}

	public ObscuredBool TurningStep {get;set;}
	public ObscuredBool ChangeRoute {get;set;}

	/// <summary>
	/// True once WaveCount, which starts at 1, equals MaxCount.
	/// </summary>
	public bool IsLastWave						{get{return WaveCount == MaxCount;}}

	public byte[] ToMsgPac(){
		var serializer = new ObjectPacker();
		return serializer.Pack(this);
	}
}

}
