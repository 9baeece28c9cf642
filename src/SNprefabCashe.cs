/*
 * Caches prefabs by name. get_prefab returns null for an unknown name, while add_prefab throws if
 * the name is already present.
 */
using UnityEngine;
using System.Collections.Generic;

public class SNprefabCashe : MonoBehaviour {
    private Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();

    public GameObject get_prefab(string name) {
        GameObject prefab = null;
        if (prefabCache.TryGetValue(name, out prefab)) {
            return prefab;
        }
        return null;
    }

    public void add_prefab(string name, GameObject prefab) {
        prefabCache.Add(name, prefab);
    }
}
