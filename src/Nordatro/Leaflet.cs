/*
 * Shows a set of asset-bundle images as a swipeable modal that snaps to one page at a time. The
 * modal has a header, a page indicator and a submit button that can stay locked until the last
 * page is centered. Show resets the animator and starts the LoadAsset coroutine, which Update then
 * steps once per frame; that coroutine builds the pages and plays Show as its final step. Close
 * only sets an animator flag, and Update waits for Hide to finish before it deactivates the panel,
 * frees the images and runs the close callback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using AssetLoads = AssetLoad;

namespace Nordatro
{
		public class Leaflet : MonoBehaviour
		{
				// <summary>透明タッチレシーバー</summary>
				[SerializeField]
				TouchReceiver receiver = null;

				// <summary>アニメーター</summary>
				[SerializeField]
				Animator animator = null;

				// <summary>ヘッダー文言</summary>
				[SerializeField]
				Text headerText = null;

				// <summary>ページスクロール</summary>
				[SerializeField]
				Nordatro.UI.ScrollPosition scrollPosition = null;

				// <summary>ドラッグレイアウト制御</summary>
				[SerializeField]
				LayoutElement dragLayout = null;

				// <summary>ドラッグスクロール制御</summary>
				[SerializeField]
				UIScrollView scrollView = null;

				// <summary>ドラッグ時グリッド更新制御</summary>
				[SerializeField]
				UIGrid scrollGrid = null;

				// <summary>生成プレハブ：リーフレット画像</summary>
				[SerializeField]
				Prefab imagePrefab = null;

				// <summary>ボタン：確認したよ</summary>
				[Space(10.0f)]
				[SerializeField]
				Global.UI.ButtonEvent submitButton = null;

				// <summary>タップ無効時グレースケール</summary>
				[SerializeField]
				Material grayscale = null;

				// <summary>アセットバンドル・ロード管理</summary>
				IEnumerator loadAsset = null;

				// <summary>クローズ完了時処理</summary>
				Action onClose = null;

				// <summary>アニメーション再生状態</summary>
				AnimatorStateInfo info;

				// <summary>リーフレット画像リスト</summary>
				Texture2D[] images = null;

				// <summary>
				// <para>リーフレットの表示を設定します。</para>
				// </summary>
				// <param name="value">表示するかどうか</param>
				public void SetActive(bool value) {
						this.gameObject.SetActive(value);
				}

				// <summary>
				// <paramref name="assetId"/>のアセットを利用し、リーフレットの表示を開始する。
				// <paramref name="title"/>を指定した場合、この文言をヘッダーとして表示する。
				// <paramref name="readCheck"/>がfalse:送信ボタン有効/true:送信ボタン無効
				// <paramref name="closeAction"/>を指定した場合、リーフレットが閉じた際に実行する。
				// </summary>
				public void Show(int assetId, string title = null, bool readCheck = false, Action closeAction = null) {
						// A call while the object is already active is ignored, so the running
						// load, the images and the callback stay as they are.
						if(this.gameObject.activeSelf) return;

						this.SetActive(true);
						receiver.SetActive(true);
						// Jumps to the last frame of Hide so the panel starts in its hidden pose
						// while images load.
						animator.Play("Hide", 0, 1.0f);

						headerText.text = title;
						onClose = closeAction;
						this.SubmitEnable(!readCheck);

						loadAsset = LoadAsset(assetId);
						// Runs the coroutine up to its first yield now instead of waiting for the
						// next Update.
						loadAsset.MoveNext();
				}

				// <summary>
				// <para>送信ボタンの有効/タップ不可を切り替えます。</para>
				// </summary>
				// <param name="value">true:有効/false:無効</param>
				public void SubmitEnable(bool value) {
						submitButton.SetTaboo(!value);
						submitButton.SetMaterial(value ? null : grayscale);
				}

				// <summary>
				// <para>本リーフレットを表示を終了します。</para>
				// </summary>
				public void Close() {
						// Only requests the close animation; teardown happens in Update once Hide
						// reaches its end.
						animator.SetBool("IsClose", true);
				}

				void Update() {
						// Hide checks are skipped while loading, because Show left the animator at
						// the end of Hide and the panel would otherwise close at once.
						if(loadAsset != null){
								if(!loadAsset.MoveNext()) loadAsset = null;

						}else{
								info = animator.GetCurrentAnimatorStateInfo(0);
								if(info.IsName("Hide") && 1.0f <= info.normalizedTime){
										receiver.SetActive(false);
										this.SetActive(false);
										ClearImage();
										if(onClose != null){
												// The callback is cleared before it runs, so it
												// fires once, and a callback that calls Show again
												// keeps the new onClose it sets.
												var tmp = onClose;
												onClose = null;
												tmp();
										}
								}
						}
				}

				void SetLayoutSize(float width, float height) {
						// タッチパネルの表示サイズを設定する
						dragLayout.preferredWidth = width;
						dragLayout.preferredHeight = height;

						// ドラッグスクロールのデッドラインを設定
						{
								var panel = scrollView.GetComponent<UIPanel>();
								var region = Vector4.zero;
								// The clip region's z and w are the visible width and height,
								// never smaller than the layout minimums; e.g. 620x400 with
								// minWidth 700 gives 700x400. The grid cells take the same size so
								// each page fills the view.
								region.z = Mathf.Max(dragLayout.minWidth, dragLayout.preferredWidth);
								region.w = Mathf.Max(dragLayout.minHeight, dragLayout.preferredHeight);
								panel.baseClipRegion = region;
								panel.clipOffset = Vector2.zero;

								scrollGrid.cellWidth = region.z;
								scrollGrid.cellHeight = region.w;
						}
				}

				IEnumerator LoadAsset(int assetId) {
						// The loader is disposed once the textures are taken; the textures
						// themselves live on until ClearImage unloads them.
						using(var asset = new AssetLoads.LeafletParts(assetId)){
								// アセットバンドルをロードする
								var load = asset.LoadBundle();
								while(load.MoveNext()) yield return null;

								images = asset.LoadTextures();
						}

						// リソース名の昇順でソートする
						Array.Sort(images, (x, y) => {
								// Name order sets page order, compared character by character, so
								// page1, page10 and page2 stay in that order.
								return x.name.CompareTo(y.name);
						});

						// サイズを調べる
						var width = images.Max(img => img.width);
						// The largest width and height across all images size every page; e.g.
						// widths 600 and 580 give a layout width of 620 after the 20-unit margin.
						var height = images.Max(img => img.height);

						// 大きいサイズに合わせたスクロールレイアウトを作成する
						SetLayoutSize(width + 20.0f, height);

						var scrollTrans = scrollView.GetComponent<RectTransform>();
						scrollTrans.anchoredPosition = Vector2.zero;
						scrollView.ResetPosition(); // スクロール位置を初期位置にリセットする

						// ドラッグ終了時にスナップ処理のコールバック関数を登録
						var center = scrollGrid.GetComponent<UICenterOnChild>();
						center.onCenter = this.OnCenterCallback;

						// 画像をプレハブをもとに生産し、スクロール要素にバインドする
						var parent = scrollGrid.transform;
						foreach(var img in images){
								var obj = imagePrefab.CloneAsChildren(parent, CloneMode.FollowParent);
								obj.name = img.name;
								obj.transform.localScale = Vector3.one;
								var rawImage = obj.GetComponent<RawImage>();
								rawImage.texture = img;
								rawImage.SetNativeSize();
						}

						// ページスクロールの有効/無効を切り替える
						if(1 < images.Length){
								scrollPosition.SetActive(true);
								scrollPosition.Setup(images.Select(img => img.name).ToArray());

						}else{
								scrollPosition.SetActive(false);
						}

						// 描画更新を行い、先頭要素の位置に画像を移動する
						scrollGrid.Reposition();
						// Grid positions must be laid out before Recenter snaps to the first page.
						// Recenter can raise OnCenterCallback, so with a single image a locked
						// submit button unlocks immediately.
						center.Recenter();

						animator.Play("Show", 0, 0.0f);
				}

				// <summary>
				// <paramref name="centeredObject"/>を中央の要素としてページ表示を更新する。
				// 送信ボタンが無効状態で末尾の画像が中央に来た場合、送信ボタンを有効にする。
				// </summary>
				void OnCenterCallback(GameObject centeredObject) {
						if(scrollPosition.gameObject.activeSelf){
								scrollPosition.ActiveName(centeredObject.name);
						}

						// タップ無効かつ末尾の画像の場合、送信ボタンを有効
						if(submitButton.IsTaboo && images[images.Length - 1].name == centeredObject.name){
								this.SubmitEnable(true);
						}
				}

				// <summary>
				// スクロール要素の画像を解放し、割り当てていたスクロール要素を削除する。
				// </summary>
				void ClearImage() {
						// Textures are unloaded before the array is dropped. Object.Destroy defers
						// removal to the end of the frame, so the child loop still visits every
						// page.
						foreach(var havingImage in images){
								AssetLoads.Unloader.Texture(havingImage);
						}
						images = null;

						foreach(Transform child in scrollGrid.transform){
								UnityEngine.Object.Destroy(child.gameObject);
						}
				}
		}
}
