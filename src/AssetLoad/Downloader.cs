/*
 * Fetches images by URL and caches the raw bytes in the temporary cache folder, at the URL's path,
 * so a later call for the same URL reads the file instead of the network. On a cache hit the
 * callbacks run at once and the method returns null. On a miss it returns the running request,
 * whose success handler writes the file and builds the texture. The image overload wraps this in
 * an object that fills in its texture and marks itself complete. CleanImages deletes cached PNG
 * files under images that have not been accessed for fourteen days.
 */
using System;
using System.IO;
using UnityEngine;

namespace AssetLoad
{
    public static class Downloader
    {
        public static MakenWWW.IManager<byte[]> TextureLoad(string url, Action<Texture2D> onSuccess)
        {
            return TextureLoad(url, -1, onSuccess, null);
        }

        public static MakenWWW.IManager<byte[]> TextureLoad(string url, int retry, Action<Texture2D> onSuccess, Action onFinish)
        {
            var uri      = new Uri(url);
            var tempDir  = Application.temporaryCachePath;
            // The leading separator is trimmed so Path.Combine keeps the cache folder in front; a
            // URL path of /images/a/b.png becomes images/a/b.png under it, with texture name b.
            var fileName = uri.LocalPath.TrimStart(Path.DirectorySeparatorChar);
            var filePath = Path.Combine(tempDir, fileName);
            var name     = Path.GetFileNameWithoutExtension(filePath);

            if (File.Exists(filePath))
            {
                // 作成済なのでsuccessを読んで終了
                var bytes = File.ReadAllBytes(filePath);
                onSuccess(CreateTexture(bytes, name));

                if (onFinish != null) { onFinish(); }

                // BuildingがLatestTime順に削除するので、最終アクセス時間を更新
                File.SetLastAccessTime(filePath, DateTime.Now);

                // Null tells the caller that nothing is pending, so there is no request to cancel.
                return null;
            }

            // dataフォルダが存在しない場合
            var dir = Path.GetDirectoryName(filePath);
            if ( !Directory.Exists(dir))
            {
                 Directory.CreateDirectory(dir);
            }

            var www = MakenWWW.GetAndGetBytes(url, null);
            www.Retry(retry);
            www.TimeOut(20f);
            www.Error(ex =>
            {
                Debug.LogException(ex);
            });

            if (onFinish != null)
            {
                www.Finish(onFinish);
            }

            www.Success(bytes =>
            {
                File.WriteAllBytes(filePath, bytes);
                onSuccess(CreateTexture(bytes, name));

                www = null;
            });

            return www;
        }

        /// <summary>
        /// Same fetch as above, handed back as an image that fills in when the texture arrives;
        /// onFinish (may be null) runs when the fetch has ended.
        /// </summary>
        public static IMakenImage TextureLoad(string url, int retry, Action onFinish)
        {
            var image = new MakenImage();
            // On a cache hit both callbacks run inside this call, so the image comes back already
            // complete.
            image.www = TextureLoad(url, retry, tex => image.texture = tex, () =>
            {
                image.complete = true;
                image.www = null;
                if (onFinish != null) { onFinish(); }
            });
            return image;
        }

        class MakenImage : IMakenImage
        {
            public MakenWWW.IManager<byte[]> www;
            Sprite _sprite;

            public bool complete { get; set; }
            public Texture2D texture { get; set; }

            /// <summary>
            /// Built on first read from the whole texture, with a centred pivot, and cached until
            /// Release; it stays null while the texture has not arrived.
            /// </summary>
            public Sprite sprite
            {
                get
                {
                    if (_sprite == null && texture != null)
                    {
                        _sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    }
                    return _sprite;
                }
            }

            /// <summary>
            /// Stops a fetch still running and drops the texture.
            /// </summary>
            public void Release()
            {
                if (www != null) { www.Cancel(); www = null; }
                texture = null;
                _sprite = null;
            }
        }

        static Texture2D CreateTexture(byte[] binary, string fileName)
        {
            // LoadImage replaces the 0 by 0 size with the image's own size. Apply with
            // makeNoLongerReadable true frees the CPU copy, so the pixels cannot be read back
            // afterwards.
            var tex = new Texture2D(0, 0, TextureFormat.ARGB32, false);
            tex.LoadImage(binary);
            tex.filterMode  = FilterMode.Bilinear;
            tex.anisoLevel  = 4;
            tex.wrapMode    = TextureWrapMode.Clamp;
            tex.name        = fileName + "(bytes)";
            tex.Apply(true, true);

            return tex;
        }

        public static void CleanImages()
        {
            var imageDir = Path.Combine(Application.temporaryCachePath, "images");
            if ( !Directory.Exists(imageDir))
            {
                return;
            }

            // Files last accessed more than fourteen days ago are deleted; TextureLoad refreshes
            // the access time on every cache hit, so images still in use are kept.
            var time = DateTime.Now.AddDays(-14);
            var imagePaths = Directory.GetFiles(imageDir, "*.png", SearchOption.AllDirectories);
            foreach (var path in imagePaths)
            {
                var access = File.GetLastAccessTime(path);
                if (access < time)
                {
                    File.Delete(path);
                }
            }
        }
    }
}
