/*
 * Stores textures in a dictionary keyed by string and starts coroutine downloads whose results are
 * filed under their URL. A counter caps how many downloads run at once, and each finished download
 * frees its slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Caches textures by key; a key once given a texture keeps it, since add_image skips keys
/// that already hold one.
/// </summary>
public class SNImageCache : MonoBehaviour {
    Dictionary <string, Texture2D> imageCache = new Dictionary<string, Texture2D>();

    const int MAX_DOWNLOAD_BANDWIDTH = 10;
    const int MAX_PIC_SPRITE_IN_ATLAS = 30;


    int currently_downloading = 0;

    void Start(){

    }

    /// <summary>
    /// On a miss the key is stored with a null texture, and null is returned; a later add_image for
    /// that key still succeeds.
    /// </summary>
    public Texture2D get_image(string name){
        Texture2D findTexture = null;
        if(imageCache.TryGetValue(name, out findTexture)){
            return findTexture;
        }else {
            add_image(name, findTexture);
            return findTexture;
        }
    }

    public void add_image(string name, Texture2D texture){
        Texture2D findTexture = null;
        // Writes when the key is absent or holds null, so a key seeded with null by get_image can
        // later take a downloaded texture.
        if(!imageCache.TryGetValue(name, out findTexture) || findTexture == null){
            imageCache[name] = texture;
        }
    }

    public void download_image(SNCacheTexture texture, string url){
        // A request beyond the limit is dropped, not queued, so the caller has to ask again.
        if(currently_downloading < MAX_DOWNLOAD_BANDWIDTH){
            currently_downloading++;
            StartCoroutine(download(texture, url));
        }
    }

    private IEnumerator download(SNCacheTexture texture, string url){
        WWW www = new WWW(url);
        yield return www;
        // Freed before the error check, so failed downloads also release their slot.
        currently_downloading--;
        if(string.IsNullOrEmpty(www.error)){
            add_image(url, www.texture);
        }
    }
}
