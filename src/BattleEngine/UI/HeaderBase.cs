using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	/// <summary>
	/// バトル画面のヘッダー: ウェーブ数, 残りの敵の数, 獲得ルビー
	/// </summary>
	public class HeaderBase : MonoBehaviour
	{
		[SerializeField] Text waveCount;
		[SerializeField] Text waveMax;
		[SerializeField] Text enemyCount;
		[SerializeField] Text ruby;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		/// <summary>
		/// Shows the current wave, its survivors and the ruby gained so far (全UIを基本状態に).
		/// </summary>
		public void Reset()
		{
			BattleWave wave = BattleManager.Data.Wave;
			if (wave != null)
			{
				SetWaveCount((int)wave.Data.WaveCount, (int)wave.Data.MaxCount);
				if (wave.StrikeTroop != null)
				{
					SetEnemyCount(wave.StrikeTroop.SurvivorCount);
				}
			}
			SetRuby((int)BattleManager.Data.Logger.RubyTotal);
		}

		public void SetWaveCount(int count, int max)
		{
			waveCount.text = count.ToString();
			waveMax.text = max.ToString();
		}

		public void SetEnemyCount(int count)
		{
			enemyCount.text = count.ToString();
		}

		public void SetRuby(int value)
		{
			ruby.text = value.ToString();
		}
	}
}
