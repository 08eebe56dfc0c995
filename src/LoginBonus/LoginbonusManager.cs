/*
 * Holds the login bonus scene's shared state behind the LoginBonusManager singleton.
 * LoginBonusAsset loads and releases the sprite atlas and the effect bundle. LoginBonusData keeps
 * the server result and copies the currency totals to UserManager. LoginBonusFSM reads the state
 * machine and its effect flags, and LoginBonusScene tracks the load, ready and enable flags. Tasks
 * and UI reach all of these through the static properties, so the singleton must exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using LoginBonus.UI;

namespace LoginBonus
{
	public class LoginBonusAsset
	{
		Nordatro.AtlasData atlasData;
		AssetLoad.EffectAnimation effectAsset;
		GameObject effectObject;

		//------------------------

		public System.Collections.IEnumerator LoadParts()
		{
			// Returns at once when the atlas is already loaded, so repeated calls load it only
			// once. The loader is disposed after the atlas has been taken from it.
			if(atlasData != null) yield break;
			using(var asset = new AssetLoad.LoginBonusParts()) {
				var loadBundle = asset.LoadBundle();
				while(loadBundle.MoveNext()) yield return null;
				var loadSprites = asset.LoadAtlasDataAsync("SpriteParts");
				while(loadSprites.MoveNext()) yield return null;
				atlasData = loadSprites.Current;
			}
		}

		//------------------------

        public Sprite GetSprite(string name)
        {
            // Needs LoadParts to have finished; before that, or after Clear, atlasData is null.
            return atlasData.FindSprite(name);
        }

		//------------------------

		public System.Collections.IEnumerator LoadEffect()
		{
			// The effect loads at most once until UnloadEffect or Clear drops effectAsset.
			if(effectAsset != null) yield break;
			effectAsset = new AssetLoad.EffectAnimation(27);
			var loadBundle = effectAsset.LoadBundle();
			while(loadBundle.MoveNext()) yield return null;
			effectObject = effectAsset.LoadObject("effect_l");
		}

		//------------------------

		public System.Collections.IEnumerator UnloadEffect()
		{
			// Must come after LoadEffect. It waits for Close's callback before dropping the
			// references.
			var closed = false;
			effectAsset.Close(() => {closed = true;});
			while(!closed) yield return null;
			effectAsset = null;
			effectObject = null;
		}

		//------------------------

		public GameObject EffectObject()
		{
			return effectObject;
		}

		//------------------------

		public void Clear()
		{
			AssetLoad.Unloader.AtlasData(atlasData);
			atlasData = null;
			if(effectAsset != null) {
				// Closes without waiting for the callback.
				effectAsset.Close(null);
				effectAsset = null;
			}
			effectObject = null;
		}
	}

	public class LoginBonusData
	{
		/// <summary>
		/// One bit flag per currency; their sum selects the sprite variant.
		/// </summary>
		const int _ruby = 1, _emerald = 2, _diamond = 4, _medal = 8;
		const string spriteName = "item_ridy_job_";
		public Model.ReceiveLoginBonusResult Result {get; private set;}
		/// <summary>
		/// These properties need a result to be set, so they fail after Clear.
		/// </summary>
		public bool IsReceived				{get{return Result.received_login_bonus != null;}}
		public string ReceiveBonusSpriteName {get{return spriteName + BonusNumber(Result.received_login_bonus);}}
		public string NextBonusSpriteName	{get{return spriteName + BonusNumber(Result.next_login_bonus);}}

		//------------------------

		public void SetResult(Model.ReceiveLoginBonusResult result)
		{
			Result = result;
			// The currency totals from the server replace the menu's cached values.
			Menu.UserManager.ruby = result.ruby_amount;
			Menu.UserManager.emerald = result.emerald_amount;
			Menu.UserManager.medal = result.medal_amount;
			Menu.UserManager.diamond = result.diamond_amount;
		}

		//------------------------

		int BonusNumber(Model.LoginBonus bonus)
		{
			// For example, a positive ruby and a positive medal give 1 + 8 = 9. A null bonus gives
			// 0.
			int result = 0;
			if(bonus != null) {
				Debug.LogFormat("r:{0} d:{1} e:{2} m:{3}", bonus.ruby, bonus.diamond, bonus.emerald, bonus.medal);

				if(bonus.ruby      > 0) result += _ruby;
				if(bonus.emerald   > 0) result += _emerald;
				if(bonus.diamond   > 0) result += _diamond;
				if(bonus.medal     > 0) result += _medal;
			}
			return result;
		}

		//------------------------

		public void Clear()
		{
			Result = null;
		}
	}

	[System.Serializable]
	public class LoginBonusFSM
	{
		[SerializeField] NodeCanvas.StateMachines.FSMOwner owner;
		public bool IsStandby	{get {return owner.currentStateName == "Standby";}}
		public bool IsShow		{get {return owner.currentStateName == "Show";}}

		//------------------------

		public bool EffectStart
		{
			// Kept on the FSM blackboard so the state machine graph can read it. EffectSkip is a
			// plain property.
			get {return owner.blackboard.GetValue<bool>("effect_start");}
			set {owner.blackboard.SetValue("effect_start", value);}
		}

		//------------------------

		public bool EffectSkip {get; set;}

		//------------------------

		public void Clear()
		{
			EffectStart = false;
			EffectSkip = false;
		}
	}

	//------------------------

	public class LoginBonusManager : SingletonMonoBehaviour<LoginBonusManager>
	{
		/// <summary>
		/// Static shortcuts through Instance. asset and data are created along with the component;
		/// the other references are assigned in the inspector.
		/// </summary>
		public static LoginBonusFSM State		{get{return Instance.state;}}
		public static LoginBonusScene Scene		{get{return Instance.scene;}}
		public static LoginBonusAsset Asset		{get{return Instance.asset;}}
		public static LoginBonusData Data		{get{return Instance.data;}}
		public static UICanvas UI				{get{return Instance.uiCanvas;}}
		public static UIFront Front				{get{return Instance.uiFront;}}
		[SerializeField]private LoginBonusFSM state;
		[SerializeField]LoginBonusScene scene;
		LoginBonusAsset asset = new LoginBonusAsset();
		LoginBonusData data = new LoginBonusData();
		[SerializeField] UICanvas uiCanvas;
		[SerializeField] UIFront uiFront;
	}

	//------------------------

	public class LoginBonusScene : MonoBehaviour, ISceneRootEnable
	{
		public bool IsLoad {get{return isLoad;}}
		public bool IsReady {get{return isReady;}}
		public bool IsEnable {get{return isEnable;}}
		[SerializeField] bool isLoad, isReady, isEnable;

		//------------------------

		public void LoadStart()
		{
			// Clears isReady so that a new load waits for LoadFinish again.
			isLoad = true;
			isReady = false;
		}

		//------------------------

		public void LoadFinish()
		{
			isReady = true;
		}

		//------------------------

		public void SetEnable(bool value)
		{
			isEnable = value;
			if(!value) {
				// Disabling also drops the load and ready flags, which returns to the idle state
				// that ConditionStandby checks for.
				isLoad = isReady = false;
			}
		}
	}
}
