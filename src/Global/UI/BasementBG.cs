/*
 * Draws the homebase background on two RawImages and cross-fades to a new one when another
 * homebase is loaded. The first Load fills material and materialblur directly, while later loads
 * put the new pair into the _change fields. Update sees those fields set and runs ChangeTexture,
 * which fades the swap image in over 0.4 seconds, then promotes the pending materials and unloads
 * the old ones. Each frame Update also reapplies the shared static colour, which SetColor takes
 * from the user setting, and offsets the panel by the gyroscope attitude.
 */
using AssetLoad;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using LogChatEngine;
using Nordatro;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
	public class BasementBG : MonoBehaviour
	{
		[SerializeField]
		RectTransform trans;

		[SerializeField]
		RawImage baseImage;

		[SerializeField]
		RawImage swapImage;

		[SerializeField]
		UVController baseUV;

		[SerializeField]
		UVController swapUV;

		[SerializeField]
		float gyroDelta;

		/// <summary>
		/// Id of the loaded homebase; -1 means none, so the first Load with any non-negative id
		/// goes ahead.
		/// </summary>
		[SerializeField]
		int homebaseId = -1;

		[Space(10f)]
		[SerializeField]
		static Color imageColor = Color.white;

		[SerializeField]
		Material material;

		[SerializeField]
		Material materialblur;

		[SerializeField]
		Material material_change;

		[SerializeField]
		Material materialblur_change;

		IEnumerator changeTexture = null;

		LTDescr tweenUV = null;

		LTDescr tweenChange = null;

		bool isBlur = false;

		public bool IsActive
		{
			get
			{
				return gameObject.activeSelf;
			}
		}

		Quaternion gyro;

		Vector2 pos;

		void Awake()
		{
			imageColor = GameData.BGColor;

			ChangeColor();

			Menu.UserManager.BgColor.action += SetColor;
			Menu.UserManager.BgColor.Notice();

			swapImage.gameObject.SetActive(false);
		}

		void Start()
		{
			Input.gyro.enabled = GameData.InputGyro;
			trans.anchoredPosition = Vector2.zero;
		}

		void Update()
		{
			ChangeImage();
			ChangeColor();
			GyroImage();
		}

		void ChangeColor()
		{
			if (baseImage.color != imageColor)
			{
				baseImage.color = imageColor;
			}

			if (swapImage.color != imageColor)
			{
				swapImage.color = imageColor;
			}
		}

		/// <summary>
		/// Runs only while a pending pair exists; ChangeTexture clears both fields at its end, so
		/// each load triggers one fade.
		/// </summary>
		void ChangeImage()
		{
			if (material_change == null || materialblur_change == null)
			{
				return;
			}

			if (changeTexture == null)
			{
				changeTexture = ChangeTexture();
			}

			if (!changeTexture.MoveNext())
			{
				changeTexture = null;
			}
		}

		private void GyroImage()
		{
			if (!Input.gyro.enabled)
			{
				return;
			}

			gyro = Input.gyro.attitude;
			pos = trans.anchoredPosition;
			// Each axis folds the attitude into 0 to 0.5, doubles it and restores the sign. An x
			// of 0.3 or 0.7 gives 0.6, and -0.3 gives -0.6; gyroDelta then scales the result.
			pos.x = Mathf.PingPong(gyro.x,0.5f) * 2f * ((gyro.x < 0) ? -1 : 1);
			pos.y = Mathf.PingPong(gyro.y,0.5f) * 2f * ((gyro.y < 0) ? -1 : 1);

			pos *= gyroDelta;
			trans.anchoredPosition = pos;
		}

		public IEnumerator Load(int id)
		{
			// Loading the current id again does nothing.
			if (homebaseId == id)
			{
				yield break;
			}

			homebaseId = id;

			using (var asset = new HomebaseParts(homebaseId))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}

				if (material == null)
				{
					material = asset.LoadYCgACo("ordinary");
				}
				else
				{
					var matLoad = asset.LoadYCgACoAsync("ordinary");
					while (matLoad.MoveNext())
					{
						yield return null;
					}

					// Frees any pending material that was never faded in before it is replaced.
					Unloader.Material(material_change);
					material_change = matLoad.Current;
				}

				if (materialblur == null)
				{
					materialblur = asset.LoadYCgACo("blur");
				}
				else
				{
					var matLoad = asset.LoadYCgACoAsync("blur");
					while (matLoad.MoveNext())
					{
						yield return null;
					}

					Unloader.Material(materialblur_change);
					materialblur_change = matLoad.Current;
				}
			}
		}

		IEnumerator ChangeTexture()
		{
			swapImage.gameObject.SetActive(true);
			var color = swapImage.color;
			color.a = 0f;
			swapImage.color = color;

			SetTexture();

			tweenChange = LeanTween.alpha(swapImage, 1f, 0.4f);

			while (LeanTween.isTweening(tweenChange.uniqueId))
			{
				yield return null;
			}

			// The old pair is unloaded only after the fade ends, so the base image stays drawn
			// underneath until then.
			Unloader.Material(material);
			material = material_change;
			material_change = null;

			Unloader.Material(materialblur);
			materialblur = materialblur_change;
			materialblur_change = null;

			SetTexture();
			swapImage.gameObject.SetActive(false);
		}

		void OnDestroy()
		{
			if(material != null)
			{
				Unloader.Material(material);
				material = null;
			}
			if (materialblur != null)
			{
				Unloader.Material(materialblur);
				materialblur = null;
			}
			if (material_change != null)
			{
				Unloader.Material(material_change);
				material_change = null;
			}
			if (materialblur_change != null)
			{
				Unloader.Material(materialblur_change);
				materialblur_change = null;
			}
			Menu.UserManager.BgColor.action -= SetColor;
		}

		public void SetActive(bool value, bool blur=false)
		{
			// Blur and textures are applied on switch-on only; if the object is already active, a
			// changed blur flag alone reapplies them.
			if (gameObject.activeSelf != value)
			{
				gameObject.SetActive(value);
				isBlur = blur;

				if (value)
				{
					SetTexture();
				}
			}

			if (value && isBlur != blur)
			{
				isBlur = blur;
				SetTexture();
			}
		}

		/// <summary>
		/// The base image gets the current material and the swap image the pending one, each taking
		/// the blur variant when isBlur is set.
		/// </summary>
		void SetTexture()
		{
			baseImage.enabled = true;
			baseImage.material = isBlur ? materialblur : material;
			baseImage.texture = baseImage.material.GetLuminanceTex();
			baseUV.Reposition();

			swapImage.enabled = true;
			swapImage.material = isBlur ? materialblur_change : material_change;
			swapImage.texture = swapImage.material.GetLuminanceTex();
			swapUV.Reposition();
		}

		public void TweenUVRect(float move, float time)
		{
			if (tweenUV != null)
			{
				LeanTween.cancel(tweenUV.uniqueId);
			}

			// The z component carries the UV scale, so one Vector3 tween drives position and scale
			// together; only x changes.
			Vector3 from = baseUV.Position;
			from.z = baseUV.Scale;
			Vector3 to = from;
			to.x = move;

			// 目標座標を渡してTween開始
			tweenUV = LeanTween.value(gameObject, (vector) =>
			{
				baseUV.SetUvRect(vector);
				swapUV.SetUvRect(vector);
			}, from, to, time);
			// アニメーションイージングを指定
			tweenUV.setEase(LeanTweenType.easeOutSine);
			// アニメーション終了時の処理
			tweenUV.setOnComplete(() =>
			{
				tweenUV = null;
			});
		}

		public void SetUVRect(float move)
		{
			if (tweenUV != null)
			{
				// Stops a running tween so it cannot overwrite this immediate position.
				LeanTween.cancel(tweenUV.uniqueId);
			}

			Vector3 pos = baseUV.Position;
			pos.x = move;
			pos.z = baseUV.Scale;
			baseUV.SetUvRect(pos);
			swapUV.SetUvRect(pos);
		}

		static void SetColor(Color color)
		{
			GameData.BGColor = color;
			imageColor = color;
		}
	}
}
