/*
 * Static helpers that load an asset by its path under a Resources folder. Each typed wrapper fixes
 * the asset type (AudioClip, Texture, GameObject, TextAsset) and passes it to LoadResource. A load
 * returns the asset cast to that type, or logs the path and returns null.
 */
using UnityEngine;
using System;

public class SNResources {

    public SNResources() {
    }

    static string _dataPath = "Assets/Data/";
    /// <summary>
    /// Asks the bundle whether it lists the path; a null bundle throws.
    /// </summary>
    private static bool CheckResource(AssetBundle bundle, string path) {
        if (bundle.Contains(path)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Generic, so the caller's T is also the type Resources.Load searches for.
    /// </summary>
    public static T LoadAudio<T>(string path) where T : UnityEngine.Object {
        string audioPath = _dataPath + path + ".wav";
        return LoadResource<T>(path, audioPath);
    }

    public static AudioClip LoadAudioMp3(string path) {
        string audioPath = _dataPath + path + ".mp3";
        return LoadResource<AudioClip>(path, audioPath);
    }

    public static Texture LoadPNG(string path) {
        string pngPath = _dataPath + path + ".png";
        return LoadResource<Texture>(path, pngPath);
    }

    public static GameObject LoadPrefab(string path) {
        string prefabPath = _dataPath + path + ".prefab";
        return LoadResource<GameObject>(path, prefabPath);
    }

    public static TextAsset LoadTextBytes(string path) {
        string textPath = _dataPath + path + ".bytes";
        return LoadResource<TextAsset>(path, textPath);
    }

    public static TextAsset LoadText(string path) {
        string textPath = _dataPath + path + ".txt";
        return LoadResource<TextAsset>(path, textPath);
    }

    /// <summary>
    /// A null type makes LoadResource search for UnityEngine.Object, so any asset at the path
    /// matches.
    /// </summary>
    public static UnityEngine.Object Load(string path, System.Type type) {
        string objPath = _dataPath + path;
        return LoadResource<UnityEngine.Object>(path, objPath, type);
    }

    private static T LoadResource<T>(string path, string extPath, System.Type type = null) where T : UnityEngine.Object {
        T asset = null;
        if (null == asset) {
            // The as cast yields null when the loaded object is not a T, which also triggers the
            // log.
            asset = Resources.Load(path, type ?? typeof(T)) as T;
            if (null == asset) {
                Debug.Log("Can't Find Asset : " + path);
            }
        }
        return asset;
    }
}
