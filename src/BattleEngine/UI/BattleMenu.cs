/*
 * Groups the battle menu panels (pause, retire, retreat and the LP warning).
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class BattleMenu : MonoBehaviour
	{
		[SerializeField] Image tiledBG;
		[SerializeField] MenuPause menuPause;
		[SerializeField] MenuRetire menuRetire;
		[SerializeField] MenuRetreat menuRetreat;
		[SerializeField] LpWarning lpWarning;
		
		public MenuPause Pause { get { return menuPause; }}
		public MenuRetire Retire { get { return menuRetire; }}
		public MenuRetreat Retreat { get { return menuRetreat; }}
		public LpWarning Warning { get { return lpWarning; }}
		/// <summary>
		/// True when the tiled background or any one panel is showing. The background is checked
		/// with activeSelf, so its own flag counts even if a parent is hidden.
		/// </summary>
		public bool IsActiveMenu { get { return tiledBG.gameObject.activeSelf || Pause.IsActive || Retire.IsActive || Retreat.IsActive || Warning.IsActive; }}
		
		public void SetActive(bool value) { gameObject.SetActive(value); }
		public void SetTiledBG(bool value) { tiledBG.gameObject.SetActive(value); }
	}
}
