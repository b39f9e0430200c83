/*
 * Fills both of PUN's prefab caches with prefabs keyed by name when the component starts, so that
 * network instantiation can find them. The prefabs come from three sources, in this order: the
 * inspector list, each player character's prefab and its art prefabs, and PlayerManager's default
 * player prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using plyGame;
using brimeNix;
using cyveTra;

namespace PhotonBlox
{
    public class PhotonPrefabCacheManager : MonoBehaviour
    {
        public List<GameObject> prefabs = new List<GameObject>();

        void Start()
        {
            this.gameObject.name = "Photon Prefab Cache";
            // Both switches are set before adding, so the entries added below are used.
            PhotonNetwork.UsePrefabCache = true;
            NetworkingPeer.UsePrefabCache = true;
            for (int i = 0, i_max = prefabs.Count; i < i_max; i++)
            {
                if (prefabs[i] == null)
                    continue;
                AddToCache(prefabs[i]);
            }
            for (var i = 0; i < PlayerManager.Instance.playerCharacters.Count; i++)
            {
                var info = PlayerManager.Instance.playerCharacters[i];
                // A character with no prefab is skipped together with all its art prefabs.
                if (info.characterPrefab == null)
                    continue;
                AddToCache(info.characterPrefab);
                for (var j = 0; j < info.artPrefabs.Count; j++)
                {
                    if (info.artPrefabs[j] == null)
                        continue;
                    AddToCache(info.artPrefabs[j]);
                }
            }
            if (PlayerManager.Instance.defaultPlayerFab != null)
            {
                AddToCache(PlayerManager.Instance.defaultPlayerFab);
            }
        }

        void AddToCache(GameObject go)
        {
            // The first prefab added under a name wins. Later prefabs with the same name are
            // ignored, so inspector entries take precedence over character prefabs.
            if (!PhotonNetwork.PrefabCache.ContainsKey(go.name))
                PhotonNetwork.PrefabCache.Add(go.name, go);
            if (!NetworkingPeer.PrefabCache.ContainsKey(go.name))
                NetworkingPeer.PrefabCache.Add(go.name, go);
        }
    }
}
