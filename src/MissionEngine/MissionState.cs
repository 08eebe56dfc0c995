/*
 * Wraps the mission state machine and preloads deck assets. The Is* properties compare the
 * machine's current state name with the four constants, and SendEvent forwards a MissionSendKey by
 * its name. StartLoadDeck runs DeckSelect, one run at a time, to load partner and weapon assets
 * for all decks. LoadStartAction and LoadResultAsset wait until that run ends, then load the
 * effect, partner and weapon assets for a single deck.
 */
using Nordatro;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MissionEngine
{

public class MissionState : MonoBehaviour
{
	public const string StateNameWait = "Wait";
	
	public const string StateNameList = "List";
	
	public const string StateNameConfirm = "Confirm";
	
	public const string StateNameParty = "Party";
	
	[Header ("開発用のテストデータを利用するか？")]
	[SerializeField]
	bool isTestData = false;
	
	[SerializeField]
	LegacyNodeCanvas.StateMachines.FSMOwner owner = null;
	
	/// <summary>
	/// Non-null while a DeckSelect run is in progress; IsLoadDeckAsset reads it as the busy flag.
	/// </summary>
	IEnumerator loadDeckAsset = null;
	
	public bool IsTestData {
		get {
			return false;
		}
	}
	
	public bool IsWait {
		get {
			return this.owner.currentStateName == MissionState.StateNameWait;
		}
	}
	
	public bool IsList {
		get {
			return this.owner.currentStateName == MissionState.StateNameList;
		}
	}
	
	public bool IsConfirm {
		get {
			return this.owner.currentStateName == MissionState.StateNameConfirm;
		}
	}
	
	public bool IsParty {
		get {
			return this.owner.currentStateName == MissionState.StateNameParty;
		}
	}
	
	public int MissionId { get; set; }
	
	public int DeckSeq { get; set; }
	
	public bool IsResultTapWait { get; set; }
	
	public bool IsLoadDeckAsset {
		get {
			return this.loadDeckAsset != null;
		}
	}
	
	/// <summary>
	/// デッキのアセットロードを開始
	/// </summary>
	public void StartLoadDeck (List<Model.UserDeck> userDecks)
	{
		// A call made during a run is ignored, even when it passes different decks.
		if (this.loadDeckAsset == null) {
			this.loadDeckAsset = this.DeckSelect (userDecks);
			this.StartCoroutine (this.loadDeckAsset);
		}
	}
	
	/// <summary>
	/// デッキのアセットロードを停止
	/// </summary>
	public void StopLoadDeck ()
	{
		if (this.loadDeckAsset != null) {
			// Clearing the handle turns IsLoadDeckAsset false, so the loaders waiting on it go
			// ahead.
			this.StopCoroutine (this.loadDeckAsset);
			this.loadDeckAsset = null;
		}
	}
	
	/// <summary>
	/// デッキ選択時に利用テクスチャの準備をする
	/// </summary>
	public IEnumerator DeckSelect (List<Model.UserDeck> userDecks)
	{
		var partners = new List<int> ();
		var weapons = new List<WeaponLoad> ();
		
		foreach (var userDeck in userDecks) {
			// Partners and weapons are read by index up to the longer of the two arrays, and the
			// shorter side is skipped past its end. For example, 3 partners and 2 weapons add 3
			// partner ids and 2 weapon entries.
			var partnerCount = userDeck.user_partners.Length;
			var weaponCount = userDeck.user_weapons.Length;
			var max = Mathf.Max (partnerCount, weaponCount);
			for (int i = 0; i < max; i++) {
				if (i < partnerCount) {
					partners.Add (userDeck.user_partners [i].partner.texture_id);
				}
				if (i < weaponCount) {
					var userWeapon = userDeck.user_weapons [i];
					weapons.Add (new WeaponLoad (userWeapon.weapon_id, userWeapon.IsBreak ()));
				}
			}
		}
		
		IEnumerator load = null;
		
		// Partner assets finish loading before weapon assets start, and each loader is stepped
		// once per frame.
		load = MissionScene.Asset.LoadPartnerAsset (partners);
		while (load.MoveNext()) {
			yield return null;
		}
		load = MissionScene.Asset.LoadWeaponAsset (weapons);
		while (load.MoveNext()) {
			yield return null;
		}
		
		// Cleared only when the whole run completes, or by StopLoadDeck.
		this.loadDeckAsset = null;
	}
	
	/// <summary>
	/// メッションスタート演出用アセットを読み込みます
	/// </summary>
	public IEnumerator LoadStartAction (Model.UserDeck deck)
	{
		// Starts only after a DeckSelect run has ended or been stopped.
		while (this.IsLoadDeckAsset) {
			yield return null;
		}
		
		var partners = new List<int> ();
		var weapons = new List<WeaponLoad> ();
		// Unlike DeckSelect, this loop runs over partners only, so weapons beyond the partner
		// count are not loaded.
		for (int i = 0; i < deck.user_partners.Length; i++) {
			var userPartner = deck.user_partners [i];
			// user_weapons may be shorter than user_partners, so the index is checked against its length.
			
			partners.Add (userPartner.partner.texture_id);
			if (i < deck.user_weapons.Length) {
				var userWeapon = deck.user_weapons [i];
				weapons.Add (new WeaponLoad (userWeapon.weapon_id, userWeapon.IsBreak ()));
			}
		}
		
		IEnumerator load = null;
		
		// Loads the effect first, then the partner effect assets, then the result weapon assets.
		load = MissionScene.Asset.LoadEffect (28);
		while (load.MoveNext()) {
			yield return null;
		}
		load = MissionScene.Asset.LoadEffectPartnerAsset (partners);
		while (load.MoveNext()) {
			yield return null;
		}
		load = MissionScene.Asset.LoadResultWeaponAsset (weapons);
		while (load.MoveNext()) {
			yield return null;
		}
	}
	
	/// <summary>
	/// リザルト用アセットを読み込みます
	/// </summary>
	public IEnumerator LoadResultAsset (Model.UserDeck deck)
	{
		while (this.IsLoadDeckAsset) {
			yield return null;
		}
		
		var partners = new List<int> ();
		var weapons = new List<WeaponLoad> ();
		// Collects the same lists as LoadStartAction; only the order differs, with the effect
		// loaded last.
		for (int i = 0; i < deck.user_partners.Length; i++) {
			var userPartner = deck.user_partners [i];
			
			partners.Add (userPartner.partner.texture_id);
			if (i < deck.user_weapons.Length) {
				var userWeapon = deck.user_weapons [i];
				weapons.Add (new WeaponLoad (userWeapon.weapon_id, userWeapon.IsBreak ()));
			}
		}
		
		IEnumerator load = null;
		
		load = MissionScene.Asset.LoadEffectPartnerAsset (partners);
		while (load.MoveNext()) {
			yield return null;
		}
		load = MissionScene.Asset.LoadResultWeaponAsset (weapons);
		while (load.MoveNext()) {
			yield return null;
		}
		load = MissionScene.Asset.LoadEffect (28);
		while (load.MoveNext()) {
			yield return null;
		}
	}
	
	public void SendEvent (MissionSendKey key)
	{
		// The event name is the enum member's name, so members must match the event names used by
		// the state machine.
		this.owner.SendEvent (key.ToString ());
	}
}

}
