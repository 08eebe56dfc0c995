/*
 * Opens one audio bundle, picked by sound type and number, and hands out clips from it by name.
 * The constructor fixes the bundle name. LoadBundle must finish before LoadAudio or LoadAudioAsync
 * can find anything, because both read from the opened bundle through AssetController. Each load
 * call builds the clip name from its own id. Dispose and Detach both let go of the bundle without
 * unloading clips already taken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
    public class AudioLoader : IDisposable
    {
        AudioType audioType;
        int audioId;

        public AudioLoader(AudioType type, int id)
        {
            audioType = type;
            audioId = id;

            // BGM and Voice bundle names pad the id to four digits and SE does not, so 7 gives
            // bgm-0007 or se-pac-7; any other type leaves FileName null.
            switch (audioType)
            {
                case AudioType.BGM: FileName = "bgm-" + id.ToString("D4"); break;
                case AudioType.Voice: FileName = "voice-" + id.ToString("D4"); break;
                case AudioType.SE: FileName = "se-pac-" + id.ToString(); break;
            }
        }

        public string FileName { get; private set; }

        /// <summary>
        /// Lets go of the bundle opened by LoadBundle; the clips already taken stay usable.
        /// </summary>
        public void Dispose()
        {
            Nordatro.AssetController.Detach(FileName, delegate () { });
        }

        /// <summary>
        /// Maps a sound id to its package number in blocks of twenty: 1 to 20 give 1, 21 gives 2
        /// and 45 gives 3.
        /// </summary>
        public static int SEPackageID(int id)
        {
            return (id - 1) / 20 + 1;
        }

        /// <summary>
        /// Ends once the open callback has run, and AssetManager runs that callback even when the
        /// bundle could not be created, so finishing does not prove success.
        /// </summary>
        public IEnumerator LoadBundle()
        {
            bool opened = false;
            Nordatro.AssetController.Open(FileName, () =>
            {
                opened = true;
            });

            while (!opened)
            {
                yield return null;
            }
        }

        string AudioName(int id)
        {
            switch (audioType)
            {
                case AudioType.BGM: return "B-" + id.ToString("D4");
                case AudioType.SE: return "S-" + id.ToString("D3");
                // Voice names combine the loader's own id with the clip id, so loader 12 with clip
                // 3 gives 0012-03.
                case AudioType.Voice: return audioId.ToString("D4") + "-" + id.ToString("D2");
                default: return string.Empty;
            }
        }

        public AudioClip LoadAudio(int id)
        {
            var name = AudioName(id);
            var data = Nordatro.AssetController.Load<AudioClip>(FileName, name);

            if (data == null)
            {
                ErrorLog(name);
            }
            return data;
        }
        // 非同期読込
        public IEnumerator<AudioClip> LoadAudioAsync(int id)
        {
            var name = AudioName(id);

            AudioClip clip = null;
            bool isLoad = true;

            Nordatro.AssetController.LoadAsync<AudioClip>(FileName, name, data =>
            {
                clip = data;
                isLoad = false;
            });

            while (isLoad)
            {
                yield return null;
            }

            // When the clip is missing, the name is logged and the enumerator stops without
            // yielding a clip.
            if (clip == null)
            {
                ErrorLog(name);
            }
            else
            {
                yield return clip;
            }
        }


        public void Detach(Action onFinish)
        {
            Nordatro.AssetController.Detach(FileName, onFinish);
        }

        private void ErrorLog(string name)
        {
            Debug.LogError(FileName + " Bundle Load Error : " + name);
        }
    }
}
