/*
 * Gives each subclass one shared instance that keeps tagged values in a single ES2 file in the
 * External save location, encrypted when PassKey is set. Every read, write, delete and existence
 * check passes through FileSettings, which builds or reuses the settings and stamps the tag onto
 * them just before the ES2 call. Each tagged load first checks that the tag exists and otherwise
 * returns the caller's default. Each save hands back the value it was given, so callers can store
 * it in a cache in the same statement.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Nordatro {
  public abstract class SaveData<T> where T : SaveData<T>, new() {
    /// <summary>
    /// Created when the closed generic type is first used, through the parameterless constructor
    /// that the new() constraint requires.
    /// </summary>
    private static T _instance = new T();
    public static T Instance => _instance;

    protected abstract string FilePath { get; }
    private ES2Settings _settings;

    protected SaveData() {}

    protected virtual string PassKey => null;
    protected virtual ES2Settings.OptimizeMode Mode => ES2Settings.OptimizeMode.None;
    protected virtual bool SettingCash => true;

    protected ES2Settings FileSettings(string tag) {
      // While SettingCash is true, one settings object is reused and only its tag changes, so
      // settings handed out earlier change with the next call; returning false builds a fresh
      // object every time.
      if (_settings == null || !SettingCash) {
        _settings = new ES2Settings(FilePath) {
          saveLocation = ES2Settings.SaveLocation.External,
          optimizeMode = Mode,
        };
        if (PassKey != null) {
          _settings.encrypt = true;
          _settings.encryptionPassword = PassKey;
        }
      }
      // Set after the reuse check so every call points at its own tag, even when the object is
      // shared.
      _settings.tag = tag;
      return _settings;
    }

    protected V Load<V>(string tag) {
      return Load(tag, default(V));
    }

    protected V Load<V>(string tag, V defaultValue) {
      return FileExists(tag) ? ES2.Load<V>(FilePath, FileSettings(tag)) : defaultValue;
    }

    protected V[] LoadArray<V>(string tag) {
      return LoadArray(tag, (V[])null);
    }

    protected V[] LoadArray<V>(string tag, V[] defaultValue) {
      return FileExists(tag) ? ES2.LoadArray<V>(FilePath, FileSettings(tag)) : defaultValue;
    }

    protected Dictionary<K, V> LoadDictionary<K, V>(string tag) {
      return LoadDictionary<K, V>(tag, (Dictionary<K, V>)null);
    }

    protected Dictionary<K, V> LoadDictionary<K, V>(string tag, Dictionary<K, V> defaultValue) {
      return FileExists(tag) ? ES2.LoadDictionary<K, V>(FilePath, FileSettings(tag)) : defaultValue;
    }

    protected V Save<V>(string tag, V value) {
      ES2.Save(value, FilePath, FileSettings(tag));
      return value;
    }

    protected V[] Save<V>(string tag, V[] value) {
      ES2.Save(value, FilePath, FileSettings(tag));
      return value;
    }

    protected Dictionary<K, V> Save<K, V>(string tag, Dictionary<K, V> value) {
      ES2.Save(value, FilePath, FileSettings(tag));
      return value;
    }

    protected void Delete(string tag) {
      if (FileExists(tag)) ES2.Delete(FilePath, FileSettings(tag));
    }

    public bool FileExists(string tag) {
      return ES2.Exists(FilePath, FileSettings(tag));
    }

    public string[] GetTags() {
      // GetTags and LoadAll return null, not an empty result, when the existence check for the
      // null tag fails.
      return FileExists(null) ? ES2.GetTags(FilePath, FileSettings(null)) : null;
    }

    public ES2Data LoadAll() {
      return FileExists(null) ? ES2.LoadAll(FilePath, FileSettings(null)) : null;
    }
  }
}
