/*
 * Caches comic page textures with reference counts and loads them one at a time. LoadComic must
 * run first to read and sort the page asset names. LoadPageQueue adds a count and queues a page,
 * while UnloadPage drops a count and flags a sweep. UpdateLoadPage is called every frame: it steps
 * the current load, frees zero-count pages once no load is running, and starts the next queued
 * page. Loading stays true while a sweep is pending, a load is running or ids are queued.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssetLoad;
using Nordatro;

namespace ComicReader
{

/// <summary>ComicAsset</summary>
public class ComicAsset
{

    /// <summary>ページ情報</summary>
    public class Page
    {
        /// <summary>参照カウンタ</summary>
        public int counter;

        /// <summary>ページ情報</summary>
        public Texture2D texture;

        /// <summary>ページ情報破棄</summary>
        public void Unload()
        {
            // カウンタリセット
            counter = 0;

            // テクスチャの破棄
            Unloader.Texture(texture);
        }
    }

    /// <summary>コミックアセットID</summary>
    int comicAssetId = 0;

    /// <summary>ページリスト</summary>
    string[] pageNames = null;

    /// <summary>ページアセット</summary>
    Dictionary<int, Page> pages = new Dictionary<int, Page>();

    /// <summary>ページ読み込みリスト</summary>
    Queue<int> loadIds = new Queue<int>();

    /// <summary>ページロードコルーチン</summary>
    IEnumerator loadPage = null;

    /// <summary>ページ破棄判定</summary>
    bool unload = false;

    /// <summary>アセットの状態</summary>
    public bool Loading { get { return unload || loadPage != null || 0 < loadIds.Count; } }

    /// <summary>ページ枚数</summary>
    public int PageCount { get { return pageNames.TryCount(); } }

    /// <summary>ページロード更新処理</summary>
    public void UpdateLoadPage()
    {
        // ロードページ判定
        if (loadPage != null && !loadPage.MoveNext())
        {
            // Pages are freed only between loads, so a texture being fetched is never released
            // half-way. A page whose count rose above 0 again before the sweep keeps its texture.
            loadPage = null;
        }

        // 次のロード判定
        if (loadPage == null)
        {
            // ページ破棄判定
            if (unload)
            {
                // ページを破棄
                foreach (var item in pages)
                {
                    // カウンタ判定
                    if (item.Value.counter == 0)
                    {
                        // リソース破棄
                        item.Value.Unload();
                    }
                }

                // リセット
                unload = false;
            }

            // ロード待ちの場合
            if (0 < loadIds.Count)
            {
                // ページセットアップ
                loadPage = LoadPage(loadIds.Dequeue());
            }
        }
    }

    /// <summary>コミックアセットロード</summary>
    public IEnumerator LoadComic(int id)
    {
        // コミックアセットIDを設定
        comicAssetId = id;

        // アセットを生成
        using (var asset = new ComicParts(comicAssetId))
        {
            // バンドル待機
            var bundle = asset.LoadBundle();
            // The bundle is opened here only to list asset names; the using block disposes it
            // after the sort.
            while (bundle.MoveNext())
            {
                // Polled once per frame until the bundle enumerator ends.
                yield return null;
            }

            // 名前リストを設定
            pageNames = asset.AllAssetNames();

            // 名前をソートする
            Array.Sort(pageNames);
        }
    }

    /// <summary>ページロード</summary>
    public void LoadPageQueue(int index)
    {
        // ページ情報を検索
        Page page = null;
        // Repeated calls for one index share a single Page and stack counts. Two calls give
        // counter 2 and queue the index twice; the second LoadPage exits early because the texture
        // is already set.
        if (!pages.TryGetValue(index, out page))
        {
            // ページ情報を生成
            page = new Page();
            pages[index] = page;
        }

        // カウンターを増やす
        ++page.counter;

        // ロード待機ページに追加
        loadIds.Enqueue(index);
    }

    /// <summary>ページ取得</summary>
    public Texture2D GetPage(int index)
    {
        // ページ情報がない場合
        if (!pages.ContainsKey(index)) return null;

        // テクスチャ情報を取得する
        return pages[index].texture;
    }

    /// <summary>ページロードコルーチン</summary>
    IEnumerator LoadPage(int index)
    {
        // ページ情報を取得する
        Page page = null;
        // Queued ids are checked again when they are dequeued. A page that was released (count 0)
        // or is already loaded is skipped without yielding.
        if (!pages.TryGetValue(index, out page))
        {
            yield break;
        }

        // ページのカウンタが無い場合、テクスチャがある場合
        if (page.counter == 0 || page.texture != null)
        {
            yield break;
        }

        // ページ名を検索
        var name = pageNames.TryFindIndex(index);
        // A null or empty name ends the load, and the page stays without a texture.
        if (string.IsNullOrEmpty(name))
        {
            // 空名
            yield break;
        }

		// アセットを生成
		using (var asset = new ComicParts(comicAssetId))
		{
			// バンドル待機
			var bundle = asset.LoadBundle();
			// Each page opens its own ComicParts, which is disposed once the texture is taken.
			while (bundle.MoveNext())
			{
				yield return null;
			}

			// テクスチャ待機
			var async = asset.LoadTextureAsync(name);
			// The texture enumerator's final Current is the loaded texture.
			while (async.MoveNext())
			{
				yield return null;
			}

			// テクスチャを取得する
			page.texture = async.Current;
		}
    }

    /// <summary>ページ破棄</summary>
    public void UnloadPage(int index)
    {
        // ページ情報がない場合
        if (!pages.ContainsKey(index)) return;

        // ページ情報を取得する
        var page = pages[index];

        // カウンターを減らす
        page.counter = Mathf.Max(0, page.counter - 1);

        // 破棄チェックにする
        unload = true;
    }

    /// <summary>クリア</summary>
    public void Clear()
    {
        // ページ情報破棄
        foreach (var item in pages)
        {
            // カウンタ初期化
            item.Value.counter = 0;
        }

        // ページ破棄チェックにする
        unload = true;

        // ロード待ちクリア
        loadIds.Clear();

        // ページ名を無効化
        pageNames = null;

        // ID初期化
        comicAssetId = 0;
    }
}

}
