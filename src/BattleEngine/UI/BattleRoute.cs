/*
 * Coroutines for the route screen between waves. Each one ends only when its animation or fade has
 * played out, so a caller can yield on them in turn. ChangeRoute shakes the road, whites out the
 * screen, switches header, road and background to their secret form, then fades back in.
 * StraightRoute plays only the shake. PlayRoute marks passed lines and steps, counts up, moves the
 * player marker, brings out the boss on the last wave, and closes to Hide.
 */
namespace BattleEngine.UI
{
	using Nordatro;
	using System.Collections;
	using UnityEngine;

	public class BattleRoute : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] RouteHeader routeHeader;
		[SerializeField] RouteRoad routeRoad;
		[SerializeField] RouteCutin routeCutin;

		public RouteHeader Header { get { return routeHeader; }}
		public RouteRoad Road { get { return routeRoad; }}
		public RouteCutin Cutin { get { return routeCutin; }}

		public void SetActive(bool value) { gameObject.SetActive(value); }
		public void Init()
		{
			routeHeader.Init();
			routeRoad.Init();
		}
		public void Setup()
		{
			routeHeader.Setup();
			routeRoad.Setup();
		}
		
		public IEnumerator ChangeRoute()
		{
			// 通路分岐の振動演出
			routeRoad.Attention.Play(true);
			while(routeRoad.Attention.IsPlaying()) { yield return null; }
			
			// 画面を真っ白に
			bool isTween = true;
			BattleCurtain curtain = BattleManager.UI.Root.Battle.Curtain;
			curtain.SetColor(Color.white);
			curtain.Close(0.5f, delegate() { isTween = false; });
			while(isTween) { yield return null; }
			
			// シークレット化
			routeHeader.ChangeSecret();
			// The swap happens while the screen is fully white, so it is not seen; the fade back
			// takes 2s.
			routeRoad.ChangeSecret();
			
			BattleManager.UI.Root.Battle.CanvasBG.SetSecretFilter(true);
			SoundController.PlaySE(Nordatro.Sound.SE.Dark2, null, null);
			
			// 元に戻す
			isTween = true;
			curtain.Open(2f, delegate() { isTween = false; });
			while(isTween) { yield return null; }
		}

		public IEnumerator StraightRoute()
		{
			// 通路分岐の振動演出
			routeRoad.Attention.Play(false);
			while(routeRoad.Attention.IsPlaying()) { yield return null; }
		}

		/// <summary>
		/// 任意のWaveを進める処理
		/// </summary>
		public IEnumerator PlayRoute()
		{
			BattleWave wave = BattleManager.Data.Wave;
				
			SoundController.PlaySE(Nordatro.Sound.SE.NextRound, null, null);
			// A line or step with index i is marked passed while i + 1 < WaveCount, e.g. WaveCount
			// 3 marks indices 0 and 1.
			for(int i = 0; i < routeRoad.Lines.Count; ++i) {
				if(i + 1 < wave.Data.WaveCount) {
					routeRoad.Lines[i].LinePass();
				}
			}
			for(int i = 0; i < routeRoad.Steps.Count; ++i) {
				if(i + 1 < wave.Data.WaveCount) {
					routeRoad.Steps[i].StepPass();
				}
			}
			routeHeader.Counter.Countup();
			BattleManager.UI.Root.Battle.CanvasBG.PlayChange();
			
			// 道の移動
			routeRoad.Player.StartMove();
			while(routeRoad.Player.IsMove()) { yield return null; }

			// ボスまでの道筋の場合はボス登場
			if(wave.Data.IsLastWave) {
				routeRoad.Boss.PlayBattle();
				while(routeRoad.Boss.IsPlaying()) { yield return null; }
			}

			// Hideまで閉める
			animator.SetBool("IsHide", true);
			while(true) {
				var info = animator.GetCurrentAnimatorStateInfo(0);
				// Ends only once the Hide state has played past normalized time 1.
				if(info.IsName("Hide") && 1f < info.normalizedTime) { break; }
				yield return null;
			}
		}
	}
}
