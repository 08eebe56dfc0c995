/*
 * Plays the level-up cut-in for the selected weapon. EffectStart runs InitSetup, which resets the
 * widgets, loads two effect bundles and the weapon's standing texture, and clones the effect
 * prefabs into hidden objects. It then calls FirstAnimation. From there the sequence is chained
 * through coroutine delays and LeanTween onComplete handlers: black-out, character shrink, circle
 * and label effects, squat and jump, and finally the callback given to EffectStart. The
 * loaded-asset, prefab and clone dictionaries are shared by setup, playback and teardown, so setup
 * has to finish before any effect plays. SkipEffect stops pending coroutines and the character's
 * tweens, then reports completion early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nordatro;

namespace ReinforceEngine
{
  public class CutinLevelUp : MonoBehaviour
  {
    // エフェクトの種類
    public enum EffectType
    {
      /// <summary>
      /// Each value keys one clone in effectObjectList. MakenGirlCenter, LevelUpLabel and Last are
      /// cloned from effect 28, and the three Triple values from effect 27.
      /// </summary>
      MakenGirlCenter,
      LevelUpLabel,
      TripleFirst,
      TripleSecond,
      TripleThird,
      Last
    }

    // --------------------------------------------
    // // フィールド
    // --------------------------------------------

    // シーンのルートObject
    [SerializeField] private UIWidget widget;
    // CutInの中原線 上
    [SerializeField] private UITexture lineL;
    // CutInの中原線 下
    [SerializeField] private UITexture lineR;
    [SerializeField] private UITexture enL;
    [SerializeField] private UITexture enR;
    [SerializeField] private UITexture jp;
    [SerializeField] AnimationCurve jpLabelCurve;
    [SerializeField] private UITexture circleEffect;
    [SerializeField] private UITexture makenGirl;
    [SerializeField] private UITexture blackScreen;
    [SerializeField] private GameObject uiRootObject;
    [SerializeField] private GameObject effectObjects;
    [SerializeField] private UIButton reinforceStartButton;

    // 強化の演出が終わったときのコールバック
    private System.Action<CutinLevelUp> callback;

    /// <summary>
    /// Loaded bundles by effect id. EffectSetup loads a bundle only on a cache miss, and
    /// DestroyEffects closes each one.
    /// </summary>
    private Dictionary<int, AssetLoad.EffectAnimation> effectAssets = new Dictionary<int, AssetLoad.EffectAnimation>();

    /// <summary>
    /// Prefab taken from each bundle, by effect id. EffectObjectSetup indexes ids 28 and 27
    /// directly, so both EffectSetup calls must have finished first or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, GameObject> effectList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Hidden clones per effect type. PlayAnimation and LastEffect activate them and skip any type
    /// that is not present.
    /// </summary>
    private Dictionary<EffectType, GameObject> effectObjectList = new Dictionary<EffectType, GameObject>();

    /// <summary>
    /// Holds only the most recently started EffectFinish coroutine; each PlayAnimation or
    /// LastEffect call overwrites it.
    /// </summary>
    private IEnumerator elementEffect;

    private GameObject brilliantObj;

    private IEnumerator blackout;

    /// <summary>
    /// Created in BlackOut and started only from the black-screen tween's completion. SkipEffect
    /// sets it to null so that a completion arriving after a skip starts nothing.
    /// </summary>
    private IEnumerator shrinkCoroutine;

    // --------------------------------------------
    // // メソッド
    // --------------------------------------------
    public void EffectStart(System.Action<CutinLevelUp> callback)
    {
      // The callback is first read when the jump ends or on skip, so storing it after the
      // coroutine has started is enough.
      StartCoroutine(InitSetup(FirstAnimation));
      this.callback = callback;
    }

    // エフェクトのセットアップ
    private IEnumerator EffectSetup(int effectId)
    {
      AssetLoad.EffectAnimation asset;

      // On a cache miss, the bundle's enumerator is pumped by hand, one MoveNext per frame. The
      // asset is cached only after loading ends.
      if (!effectAssets.TryGetValue(effectId, out asset))
      {
        asset = new AssetLoad.EffectAnimation(effectId);

        var load = asset.LoadBundle();

        while (load.MoveNext())
        {
          yield return null;
        }

        effectAssets[effectId] = asset;
      }

      // The prefab is loaded from the bundle on every call, even a cached one, and replaces the
      // effectList entry.
      GameObject obj = asset.LoadObject("effect_l");

      effectList[effectId] = obj;
    }

    // エフェクトを生成
    private IEnumerator EffectObjectSetup()
    {
      GameObject levelup_label = effectList[28];
      GameObject triparehenka_label = effectList[27];
      // Positions are local to effectObjects. The Last clone copies the character's local
      // position, which InitSetup has just reset to zero.
      MakeEffectObject(levelup_label, Vector3.zero, EffectType.MakenGirlCenter);
      MakeEffectObject(levelup_label, Vector3.zero, EffectType.LevelUpLabel);
      MakeEffectObject(triparehenka_label, new Vector3(300f, 30f, 0), EffectType.TripleFirst);
      MakeEffectObject(triparehenka_label, new Vector3(-150f, -105f, 0), EffectType.TripleSecond);
      MakeEffectObject(triparehenka_label, new Vector3(-135f, 300f, 0), EffectType.TripleThird);
      MakeEffectObject(levelup_label, makenGirl.transform.localPosition, EffectType.Last);
      yield return null;
    }

    // 武器キャラクター画像のロード
    private IEnumerator MakenGirlTextureSetup(ClientWeapon weapon)
    {
      // The texture stays on makenGirl after the using block ends; DestroyEffects hands it to
      // AssetLoad.Unloader.
      using (var parts = new AssetLoad.WeaponParts(weapon.userWeapon.weapon_id))
      {
        yield return StartCoroutine(parts.LoadBundle());
        var textureL = parts.LoadTexture("stand_ll");
        makenGirl.mainTexture = textureL;
        // MakePixelPerfect sizes the widget from the texture just assigned, so it must follow the
        // assignment.
        makenGirl.MakePixelPerfect();
      }
    }

    // CutinLevelUpを生成する
    public IEnumerator InitSetup(System.Action firstAnimation)
    {
      // Init-all
      jp.alpha = 0;
      // jp starts invisible at four times its size; JpLabelAnimation scales it back to 1 along
      // jpLabelCurve.
      jp.transform.localScale = new Vector3(4f, 4f, 1f);

      lineL.alpha = 0;
      lineR.alpha = 0;

      enL.alpha = 0;
      enR.alpha = 0;

      // The circle starts hidden at 0.2 scale; CircleEffectAnimation grows it to 3 over 2 s.
      circleEffect.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
      circleEffect.gameObject.SetActive(false);

      blackScreen.alpha = 0;

      widget.alpha = 1f;
      widget.gameObject.transform.localScale = Vector3.one;

      makenGirl.alpha = 1f;
      makenGirl.gameObject.transform.localPosition = Vector3.zero;
      // The character stays hidden until ShrinkMakenGirl, which runs only once the screen is fully
      // black.
      makenGirl.gameObject.SetActive(false);

      // The order matters: both bundles, then the clones made from them, then the weapon texture,
      // and only then the first animation.
      yield return StartCoroutine(EffectSetup(28));
      yield return StartCoroutine(EffectSetup(27));
      yield return StartCoroutine(EffectObjectSetup());
      yield return StartCoroutine(MakenGirlTextureSetup(ReinforceMaker.Instance.selectedWeapon));

      firstAnimation();
    }

    // 最初の演出
    private void FirstAnimation()
    {
      blackout = BlackOut(0f);
      StartCoroutine(blackout);
      // The voice starts together with the black-out, not after it.
      WeaponVoice.Play(ReinforceMaker.Instance.selectedWeapon.userWeapon.weapon_id, 27);
    }

    // 最初に武器の絵を表示させるまで黒くする
    private IEnumerator BlackOut(float wait)
    {
      yield return null;
      shrinkCoroutine = ShrinkMakenGirl();
      var blackScreenTween = LeanTween.value(blackScreen.gameObject, (float v) =>
        {
          blackScreen.alpha = v;
        }, 0f, 1f, 0.6f);

      blackScreenTween.onComplete = () =>
      {
        // 黒くなっているのを確認してから、武器の絵を表示させる
        // はやい端末だとタイミングがずれることがあるので、完了を確認してから絵を表示させる
        if (shrinkCoroutine != null)
          StartCoroutine(shrinkCoroutine);
      };
    }

    // 武器キャラクターを出現させて、下に表示させる
    private IEnumerator ShrinkMakenGirl()
    {
      // The character starts at 1.3 scale and tweens to 1 over 1 s. Meanwhile the center effect,
      // circle and label are scheduled at 0.5, 0.6 and 0.95 s.
      makenGirl.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.4f);
      makenGirl.gameObject.SetActive(true);
      var magni = 1f;
      var to = new Vector3(magni, magni, 1f);
      var makenGirlTween = LeanTween.scale(makenGirl.gameObject, to, 1f);
      SoundController.PlaySE(Nordatro.Sound.SE.Kiran);
      StartCoroutine(PlayAnimation(EffectType.MakenGirlCenter, 0.5f, () => { }));
      StartCoroutine(CircleEffectAnimation(0.6f));
      StartCoroutine(JpLabelAnimation(0.95f));
      makenGirlTween.onComplete = () =>
      {
      };
      yield return null;
    }

    // CircleEffectのアニメーション
    private IEnumerator CircleEffectAnimation(float wait)
    {
      yield return new WaitForSeconds(wait);
      circleEffect.gameObject.SetActive(true);
      Vector3 scaleTo = new Vector3(3f, 3f, 1f);
      LeanTween.scale(circleEffect.gameObject, scaleTo, 2f);
      LeanTween.value(circleEffect.gameObject, (float v) =>
        {
          circleEffect.alpha = v;
        }, 1f, 0.3f, 2.0f);
    }

    // ラベルのアニメーション
    private IEnumerator LabelAnimation(float wait)
    {
      yield return new WaitForSeconds(wait);
      LeanTween.scale(widget.gameObject, new Vector3(1.5f, 1.5f, 1f), 1.5f);
      LeanTween.value(widget.gameObject, (float v) =>
        {
          widget.alpha = v;
        }, 1f, 0f, 1.5f);
    }

    // 武器キャラクターをかがませたり、上に上げたりする
    private IEnumerator SquatMakenGirl(float wait)
    {
      yield return new WaitForSeconds(wait);
      // Anchoring to the UI root lets the squat work by shifting the top anchor's absolute offset,
      // which changes the widget's top edge.
      makenGirl.SetAnchor(uiRootObject);
      makenGirl.MakePixelPerfect();
      makenGirl.UpdateAnchors();
      // Squat: the top offset drops 60 in 0.15 s, then rises 60 in 0.15 s, and then the jump
      // starts.
      var squat1 = LeanTween.value(makenGirl.gameObject, (float v) =>
        {
          makenGirl.topAnchor.absolute = (int)v;
        }, (float)makenGirl.topAnchor.absolute, makenGirl.topAnchor.absolute - 60f, 0.15f);
      squat1.onComplete = () =>
      {
        // squat2 reads topAnchor.absolute when squat1 ends, so it starts from the lowered value
        // and returns to the original offset.
        var squat2 = LeanTween.value(makenGirl.gameObject, (float v) =>
          {
            makenGirl.topAnchor.absolute = (int)v;
          }, (float)makenGirl.topAnchor.absolute, makenGirl.topAnchor.absolute + 60f, 0.15f);
        squat2.onComplete = JumpMakenGirl;
      };
    }

    // キャラクターをジャンプさせる
    private void JumpMakenGirl()
    {
      var time = 1.5f;
      // The Last effect rises to local Y 100 over 2 s at 1.5 scale, running alongside the
      // character's 1.5 s jump.
      StartCoroutine(LastEffect(EffectType.Last, 0f, () => { }, 100, 2.0f));
      // The anchors are cleared so that moveLocalY moves the widget directly.
      makenGirl.SetAnchor((Transform)null);
      var jumpMakenGirl = LeanTween.moveLocalY(makenGirl.gameObject, 100f, time);
      LeanTween.scale(makenGirl.gameObject, new Vector3(1.5f, 1.5f, 1.5f), time);
      LeanTween.value(makenGirl.gameObject, (float v) =>
        {
          makenGirl.alpha = v;
        }, 1f, 0f, time);
      // Completion is reported when the move ends. The scale and the fade have the same duration,
      // so they finish at the same moment.
      jumpMakenGirl.onComplete = () =>
      {
        callback(this);
      };
    }

    // UIRankUpのアニメーション
    private IEnumerator JpLabelAnimation(float wait)
    {
      // Worked timing from ShrinkMakenGirl's start (0.95 s wait here): LevelUpLabel at 1.25 s,
      // TripleFirst at 2.95 s, TripleSecond at 3.65 s, TripleThird at 4.35 s, label fade at 4.95
      // s, squat at 5.25 s.
      yield return new WaitForSeconds(wait);
      var scale = new Vector3(1f, 1f, 1f);
      jp.alpha = 1f;
      var jpLabelTween = LeanTween.scale(jp.gameObject, scale, 1.5f);
      jpLabelTween.animationCurve = jpLabelCurve;
      // Lines and En labels begin only when this 1.5 s scale completes, about 2.45 s after
      // ShrinkMakenGirl starts.
      jpLabelTween.onComplete = ShowLineAndCharacter;
      StartCoroutine(PlayAnimation(EffectType.LevelUpLabel, 0.3f, () => { }));
      StartCoroutine(PlayAnimation(EffectType.TripleFirst, 2f, () => { }));
      StartCoroutine(PlayAnimation(EffectType.TripleSecond, 2.7f, () => { }));
      StartCoroutine(LabelAnimation(4f));
      StartCoroutine(PlayAnimation(EffectType.TripleThird, 3.4f, () => { }));
      // This waits only for SquatMakenGirl's 4.3 s delay and its tween setup, not for the squat or
      // jump tweens themselves.
      yield return StartCoroutine(SquatMakenGirl(4.3f));
      DestroyEffects();
    }

    // UIRankUpの後に表示するもの
    private void ShowLineAndCharacter()
    {
      // The En labels trail the lines by 0.2 s.
      StartCoroutine(EnLabelAnimation(0.2f));
      StartCoroutine(LineAnimation(0f));
    }

    // En、強化後武器レアリティのアニメーション
    private IEnumerator EnLabelAnimation(float wait)
    {
      yield return new WaitForSeconds(wait);
      // Fill and alpha both run from 0 to 1; the fill completes in 0.3 s and the alpha in 0.5 s.
      LeanTween.value(enL.gameObject, (float v) =>
        {
          enL.fillAmount = v;
        }, 0f, 1f, 0.3f);
      LeanTween.value(enR.gameObject, (float v) =>
        {
          enR.fillAmount = v;
        }, 0f, 1f, 0.3f);
      LeanTween.value(enL.gameObject, (float v) =>
        {
          enL.alpha = v;
        }, 0f, 1f, 0.5f);
      LeanTween.value(enR.gameObject, (float v) =>
        {
          enR.alpha = v;
        }, 0f, 1f, 0.5f);
    }

    // ラインのアニメーション
    private IEnumerator LineAnimation(float wait)
    {
      yield return new WaitForSeconds(wait);
      // Alpha is set to full with fill reset to 0, so the lines appear by wiping in over 0.3 s.
      lineL.alpha = 1f;
      lineR.alpha = 1f;
      lineL.fillAmount = 0f;
      lineR.fillAmount = 0f;
      LeanTween.value(lineL.gameObject, (float v) =>
        {
          lineL.fillAmount = v;
        }, 0f, 1f, 0.3f);
      LeanTween.value(lineR.gameObject, (float v) =>
        {
          lineR.fillAmount = v;
        }, 0f, 1f, 0.3f);
    }

    // それぞれエフェクトを作成する
    private void MakeEffectObject(GameObject sourceObj, Vector3 position, EffectType type)
    {
      // Clones are parented under effectObjects, placed at the given local position, scaled by 3
      // and kept inactive until played. Reusing a type replaces its dictionary entry.
      var magni = 3;
      var obj = Instantiate(sourceObj, transform.position, Quaternion.identity) as GameObject;
      obj.name = "Effect" + type.ToString();
      obj.transform.parent = effectObjects.transform;
      obj.transform.localPosition = position;
      obj.transform.localScale = Vector3.one * magni;
      obj.SetActive(false);
      effectObjectList[type] = obj;
    }

    // エフェクトを再生する
    private IEnumerator PlayAnimation(EffectType type, float wait, System.Action callback)
    {
      yield return new WaitForSeconds(wait);

      if (effectObjectList.ContainsKey(type))
      {
        effectObjectList[type].SetActive(true);
        UIUnityRenderer renderer = effectObjectList[type].AddComponent<UIUnityRenderer>();
        // A UIUnityRenderer is added on each play with depth 30; LastEffect uses 29 for the final
        // effect.
        renderer.depth = 30;
        renderer.width = renderer.height = 2;
        // When the Animator finishes, the clone is destroyed and then the caller's callback runs.
        elementEffect = EffectFinish(effectObjectList[type].GetComponent<Animator>(), () =>
        {
          DestroyEffect(effectObjectList[type]);
          callback();
        });
        StartCoroutine(elementEffect);
      }

    }

    // 最後のエフェクトを再生する
    private IEnumerator LastEffect(EffectType type, float wait, System.Action callback, float to, float time)
    {
      yield return new WaitForSeconds(wait);

      if (effectObjectList.ContainsKey(type))
      {
        effectObjectList[type].SetActive(true);
        UIUnityRenderer renderer = effectObjectList[type].AddComponent<UIUnityRenderer>();
        renderer.depth = 29;
        renderer.width = renderer.height = 2;
        // The effect moves to local Y 'to' over 'time', and its scale is set to 1.5, replacing the
        // 3 given by MakeEffectObject.
        LeanTween.moveLocalY(effectObjectList[type], to, time);
        effectObjectList[type].transform.localScale = Vector3.one * 1.5f;
        elementEffect = EffectFinish(effectObjectList[type].GetComponent<Animator>(), () =>
        {
          DestroyEffect(effectObjectList[type]);
          callback();
        });
        StartCoroutine(elementEffect);
      }
    }

    // エフェクトをとばす際に使用
    public void SkipEffect()
    {
      InitSetup(() => { });
      DestroyEffects();
      // StopAllCoroutines halts every pending delay on this component, including queued effect
      // plays. Only tweens on the character are cancelled.
      StopAllCoroutines();
      LeanTween.cancel(makenGirl.gameObject);
      blackout = null;
      shrinkCoroutine = null;
      // Completion goes through the same callback as the normal end of the jump.
      if (callback != null) callback(this);
    }

    // メモリをデストロイする
    public IEnumerator DestroyEffects()
    {
      // Releases the weapon texture, destroys every clone, and closes each bundle while counting
      // the close callbacks.
      if (makenGirl.mainTexture != null)
      {
        // UI破棄
        AssetLoad.Unloader.Texture(makenGirl.mainTexture);
        makenGirl.mainTexture = null;
      }

      // エフェクトを破棄する
      foreach (var e in effectObjectList.Values)
      {
        // Unity's overloaded null check also skips clones that EffectFinish has already destroyed.
        if (e != null)
          Destroy(e);
      }
      effectObjectList.Clear();

      int counter = 0;
      // バンドルを破棄する
      foreach (var asset in effectAssets)
      {
        asset.Value.Close(() => counter++);
      }
      effectAssets.Clear();
      effectList.Clear();

      while (counter < effectAssets.Count)
        yield return null;
    }

    // エフェクトを破棄する前に
    private IEnumerator EffectFinish(Animator animator, System.Action onComplete)
    {
      if (GetComponent<Animation>() != null)
      {
        // Polls once per frame until the Animator's layer-0 state reaches normalizedTime 1,
        // meaning one full play. The clone is hidden before onComplete runs.
        while (true)
        {
          yield return null;
          AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
          if (info.normalizedTime >= 1.0f) break;
        }
        animator.gameObject.SetActive(false);
        onComplete();
      }
    }

    // エフェクトを破棄する前に
    private void DestroyEffect(GameObject obj)
    {
      // Unity's overloaded null check lets this skip objects that are already destroyed.
      if (obj != null)
        Destroy(obj);
    }
  }
}
