/*
 * Keeps networked characters, items and loot in step across clients in a Photon room. Order and
 * SyncOrder queue changes into shared static tables, and Update flushes them every sendRate
 * seconds: one BulkOrders RPC goes to every other client, and one BulkSync RPC goes to each
 * targeted player. Spawn instantiates a cached prefab, registers it in PhotonObject.crowd and in
 * spawned, and removes it from spawned again when it is destroyed. When a player joins, the master
 * client sends that player a BulkSpawn snapshot built from spawned, plus any pending orders. The
 * static helpers do nothing until Awake has set instance, and leaving the room resets all shared
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System.Collections;
using UnityEngine.Events;
using Hashtable = ExitGames.Client.Photon.Hashtable;

using cyveTra;
using plyGame;

namespace PhotonBlox
{
    /// <summary>
    /// Every RPC in this class is sent through photonView, so the component must be present.
    /// </summary>
    [RequireComponent(typeof(PhotonView))]
    public class PhotonCrowdManager : Photon.MonoBehaviour
    {
        public bool debug;

        /// <summary>
        /// Seconds between flushes of the queued order and sync tables.
        /// </summary>
        [Range(0.01f, 5.0f)]
        public float sendRate = 0.3f;
        float bulkTimer = 0.0f;

        /// <summary>
        /// Keyed "prefabName|uniqueId", for example "Goblin|3". Spawn adds entries and a
        /// DestroyListener removes them, so the join snapshot lists only objects that still exist.
        /// </summary>
        private static Dictionary<string, PhotonObject> spawned = new Dictionary<string, PhotonObject>();

        // all actions from the master client
        private static Hashtable orders = new Hashtable();
        public static Hashtable spawnInfo = new Hashtable();
        /// <summary>
        /// Maps each target PhotonPlayer to a Hashtable of unit id to a ten-element state array.
        /// The array layout is read back by index in BulkSync.
        /// </summary>
        private static Hashtable syncOrders = new Hashtable();

        // Single instance of this object
        public static PhotonCrowdManager instance { get; private set; }

        /// <summary>
        /// Id counter local to this client. CleanUp resets it to 0.
        /// </summary>
        private static int lastId = 0;

        // Use this for initialization
        void Awake()
        {
            // Static helpers use the most recently awakened component. Before any Awake they
            // silently do nothing, and CreateItem returns null.
            instance = this;
        }

        void Update()
        {
            if (PhotonNetwork.inRoom)
            {
                // The timer adds frame time and resets to 0 rather than carrying the overshoot.
                // With sendRate 0.3 at 60 fps, a flush happens about every 18 frames.
                if (bulkTimer < sendRate)
                {
                    bulkTimer += Time.deltaTime;
                    if (bulkTimer >= sendRate)
                    {
                        bulkTimer = 0;
                        if (orders.Count > 0)
                        {
                            // The whole table goes out in one RPC and is then cleared, so each
                            // queued order is sent at most once.
                            photonView.RPC("BulkOrders", PhotonTargets.Others, orders);
                            if (debug) Debug.Log("orders " + orders.Count + " /*/// " + orders.ToStringFull());
                            orders.Clear();
                        }

                        if (syncOrders.Count > 0)
                        {
                            foreach (DictionaryEntry p in syncOrders)
                            {
                                // Each player receives only the table queued for that player.
                                photonView.RPC("BulkSync", p.Key as PhotonPlayer, p.Value as Hashtable);
                            }
                            if (debug) Debug.Log("syncOrders " + syncOrders.Count + " /*/// " + syncOrders.ToStringFull());
                            syncOrders.Clear();
                        }
                    }
                }
            }
        }

        void CleanUp()
        {
            spawnInfo.Clear();
            orders.Clear();
            spawned.Clear();
            syncOrders.Clear();
            lastId = 0;
        }

        /// <summary>
        /// Returns the current value and then increments, so the first call after CleanUp returns 0
        /// and the next returns 1.
        /// </summary>
        public static int GetNewID()
        {
            int id = lastId;
            lastId++;
            return id;
        }

        /// <summary>
        /// Allow all client to create a Item locally and synchronize that to the other clients
        /// Used by most client-generated actions
        /// </summary>
        public static Item CreateItem(string prefabId, Vector3 pos, Vector3 forward, Quaternion rot, bool dropEffect, bool useRigidbody, int delayCounter)
        {
            if (instance != null)
            {
                // Argument order here (rot before forward) must match the DoCreateItem signature.
                // The local item is created after the RPC is sent, using the same arguments.
                instance.photonView.RPC("DoCreateItem", PhotonTargets.Others, prefabId, pos, rot, forward, dropEffect, useRigidbody, delayCounter);

                // The longer overload is used only when a drop effect or rigidbody is wanted,
                // matching the branch in DoCreateItem.
                if (dropEffect || useRigidbody)
                    return Item.CreateItem(new UniqueID(prefabId), plyGame.Item.ItemLocation.Ground, pos, rot, null, dropEffect, forward, delayCounter, useRigidbody);
                else
                    return Item.CreateItem(new UniqueID(prefabId), plyGame.Item.ItemLocation.Ground, pos, rot, null);
            }

            return null;
        }

        public static void DropLoot(string lootName, Vector3 position, PhotonObject subject)
        {
            if (instance != null)
            {
                Debug.Log("DropLoot from " + subject);
                // PhotonTargets.All makes the sender run DropLoot too. A null subject is sent as
                // an empty string, which the receiver turns into no source object.
                instance.photonView.RPC("DropLoot", PhotonTargets.All, lootName, position, subject == null ? string.Empty : subject.prefabId.ToString());
            }
        }

        public static void DropLootToPlayerBag(string lootName, PhotonObject subject)
        {
            if (instance != null)
            {
                instance.photonView.RPC("DropLootToPlayerBag", PhotonTargets.All, lootName, subject == null ? string.Empty : subject.prefabId.ToString());
            }
        }

        public static void SpawnNew(string prefab, Vector3 position, Quaternion rotation, object[] data)
        {
            if (instance != null)
            {
                // AllViaServer relays through the server to every client, including the sender.
                // The id comes from the sender's own counter.
                instance.photonView.RPC("Spawn", PhotonTargets.AllViaServer, true, prefab, position, rotation, GetNewID(), data);
            }
        }

        public static void Identify(PhotonObject newObject)
        {
            if (instance != null)
            {
                if (instance.debug) Debug.Log("Identify " + newObject.id + " / " + newObject.prefabId.ToString());
                // Receivers find the object by its prefabId string and assign it this network id.
                instance.photonView.RPC("Identify", PhotonTargets.Others, newObject.id, newObject.prefabId.ToString());
            }
        }

        public static void IdentifyToPlayer(PhotonPlayer player, PhotonObject newObject)
        {
            if (instance != null)
            {
                instance.photonView.RPC("Identify", player, newObject.id, newObject.prefabId.ToString());
            }
        }

        public static void Remove(PhotonObject obj)
        {
            if (instance != null)
            {
                // Buffered, so players who join later also receive the removal.
                instance.photonView.RPC("Remove", PhotonTargets.OthersBuffered, obj.id, obj.prefabId.ToString());
            }
        }
        
        // Queue sync orders for a specific client
        public static void SyncOrder(PhotonPlayer targetPlayer, int ID, Vector3 position, Quaternion rotation, object[] attributes, int level, string factionData, bool isDead, float moveSpeed, float turnSpeed, string lastHpInfluence, string target)
        {
            if (PhotonNetwork.inRoom)
            {
                if (syncOrders.ContainsKey(targetPlayer))
                {
                    Hashtable hash = syncOrders[targetPlayer] as Hashtable;
                    // Hashtable.Add throws on an existing key. Unlike Order, queuing the same ID
                    // twice for one player within one interval is not merged.
                    hash.Add(ID, new object[] { position, rotation, attributes, level, factionData, isDead, moveSpeed, turnSpeed, lastHpInfluence, target });

                }
                else
                {
                    Hashtable hash = new Hashtable();
                    hash.Add(ID, new object[] { position, rotation, attributes, level, factionData, isDead, moveSpeed, turnSpeed, lastHpInfluence, target });
                    syncOrders.Add(targetPlayer, hash);
                }
            }
        }

        // Schedule an order to all clients
        public static void Order(OrderType orderType, int unitID, params object[] data)
        {
            if (PhotonNetwork.inRoom)
            {
                // orders maps (int)OrderType to a Hashtable of unitID to data array.
                if (orders.ContainsKey((int)orderType))
                {
                    Hashtable hash = orders[(int)orderType] as Hashtable;

                    if (hash.ContainsKey(unitID))
                    {
                        // Later orders overwrite earlier ones. For example, two Move orders for
                        // unit 5 in one interval send only the second.
                        hash[unitID] = data;
                    }
                    else
                    {
                        hash.Add(unitID, data);
                    }
                }
                else
                {
                    Hashtable hash = new Hashtable();
                    hash.Add(unitID, data);

                    orders.Add((int)orderType, hash);
                }
            }
        }

        void OnLeftRoom()
        {
            CleanUp();
        }

        void OnJoinedRoom()
        {
        }

        void OnPhotonPlayerConnected(PhotonPlayer player)
        {
            // Only the master client answers a join, so the snapshot is built once.
            if (PhotonNetwork.isMasterClient)
            {
                var en = spawned.GetEnumerator();

                Hashtable table = new Hashtable();

                while (en.MoveNext())
                {
                    // The prefab name is recovered from the spawned key by cutting at '|'.
                    string prefabName = en.Current.Key.Split('|')[0];
                    PhotonCharacter chr = en.Current.Value as PhotonCharacter;
                    PhotonNPC npc = chr as PhotonNPC;
                    // Only PhotonCharacter entries go into the snapshot. The array layout is
                    // prefab, position, rotation, id, spawnPointId and spawn point view id, and
                    // BulkSpawn reads it back by index.
                    if (chr != null)
                    {
                        // A view id of -1 marks a character spawned without a spawn point.
                        table.Add(chr.id, new object[] { prefabName, chr.transform.position, chr.transform.rotation, chr.id, chr.spawnPointId, npc != null && npc.spawnPoint != null ? npc.spawnPoint.photonView.viewID : -1 });
                    }
                    else
                    {
                        spawned.Remove(en.Current.Key);
                    }
                }

                // Send current spawed NPCs
                instance.photonView.RPC("BulkSpawn", player, table);

                // Send orderschedule to all others, the new player included
                if (orders.Count > 0)
                {
                    // Pending orders are flushed early to Others, so the newcomer receives them
                    // right after the snapshot.
                    photonView.RPC("BulkOrders", PhotonTargets.Others, orders);
                    orders.Clear();
                }
            }
        }

        [PunRPC]
        void BulkOrders(Hashtable data)
        {
            var en = data.GetEnumerator();
            while (en.MoveNext())
            {
                OrderType order = (OrderType)(((int)en.Current.Key));

                switch (order)
                {
                    case OrderType.Move:
                        // Move order - broadcasted
                        ProcessOrder(order, en.Current.Value as Hashtable, (ch, o) =>
                        {
                            // Log issuing of this order
                            if (debug) Debug.Log("Destination " + o[0] + " speed " + o[1] + " / " + ch);
                            // For Move, o[0] is the destination Vector3 and o[1] the speed as
                            // float. The velocity argument is always zero.
                            ch.UpdateMovement((Vector3)o[0], Vector3.zero, (float)o[1]);
                        }
                        );
                        break;
                    case OrderType.Attribute:
                        // Attribute order - broadcasted
                        ProcessOrder(order, en.Current.Value as Hashtable, (ch, o) =>
                        {
                            // Log issuing of this order
                            if (debug) Debug.Log("Attribute " + o[0] + " consumable " + o[1] + " bonus " + o[2]);
                            // For Attribute, o[0] is the attribute name, o[1] the consumable value
                            // and o[2] the bonus value.
                            ch.AttributeChange((string)o[0], (float)o[1], (float)o[2]);
                        }
                        );
                        break;
                    case OrderType.Target:
                        // Target order - broadcasted
                        ProcessOrder(order, en.Current.Value as Hashtable, (ch, o) =>
                        {
                            // Log issuing of this order
                            if (debug) Debug.Log("Target " + (o != null && o.Length > 0 ? o[0] : null));
                            // A null or empty data array means clear the target. Otherwise o[0] is
                            // the target string.
                            if (o == null || o.Length == 0)
                            {
                                ch.ClearTarget();
                            }
                            else
                            {
                                ch.SetTarget((string)o[0]);
                            }
                        }
                        );
                        break;
                    case OrderType.Death:
                        // Kill npcs sent through the Death order
                        ProcessOrder(order, en.Current.Value as Hashtable, (ch, o) =>
                        {
                            // Log issuing of this order
                            if (debug) Debug.Log("Death " + ch);
                            ch.ActorDeath();
                        }
                        );
                        break;
                    case OrderType.Restore:
                        // Restore npcs sent through the Restore order
                        ProcessOrder(order, en.Current.Value as Hashtable, (ch, o) =>
                        {
                            // Log issuing of this order
                            if (debug) Debug.Log("Restore " + ch);
                            ch.ActorRestore();
                        }
                        );
                        break;
                    case OrderType.Skill:
                        ProcessOrder(order, en.Current.Value as Hashtable, (ch, o) =>
                        {
                            // Log issuing of this order
                            if (debug) Debug.Log("Skill " + o[0] + " / " + ch);
                            ch.DoSkill((string)o[0]);
                        }
                        );
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each unit id is resolved through PhotonObject.FindById. Ids with no local
        /// PhotonCharacter are skipped without notice, so orders for units not yet spawned here are
        /// lost.
        /// </summary>
        private void ProcessOrder(OrderType order, Hashtable content, System.Action<PhotonCharacter, object[]> callback)
        {
            if (debug) Debug.Log("ProcessOrder " + order + " / " + content);

            var en = content.GetEnumerator();
            while (en.MoveNext())
            {
                PhotonCharacter ch = PhotonObject.FindById((int)en.Current.Key) as PhotonCharacter;

                if (debug) Debug.Log("Order " + order + " id " + en.Current.Key + " / " + ch);

                if (ch != null)
                {
                    object[] o = en.Current.Value as object[];

                    if (callback != null)
                        callback(ch, o);
                }
            }
        }

        [PunRPC]
        void Spawn(bool isNew, string prefabName, Vector3 position, Quaternion rotation, int uniqueId, object[] data)
        {
            GameObject prefab = null;
            // If the prefab name is not cached, prefab stays null.
            PhotonNetwork.PrefabCache.TryGetValue(prefabName, out prefab);

            GameObject go = Instantiate(prefab);
            go.GetComponent<PhotonObject>().id = uniqueId;
            // Assigning by index replaces any object already registered under this id.
            PhotonObject.crowd[uniqueId] = go.GetComponent<PhotonObject>();

            if (go.GetComponent<PhotonCharacter>())
            {
                go.GetComponent<PhotonCharacter>().firstUpdate = true;
            }

            // Set position in case we receive a modified transform
            go.transform.position = position;
            go.transform.rotation = rotation;

            if (debug) Debug.LogFormat("**PhotonCrowdManager: Instantiate {0} on position {1} with id {2} ", prefabName, position, uniqueId, go);

            DestroyListener listener = go.GetComponent<DestroyListener>();
            // An existing DestroyListener is reused instead of adding a second one.
            if (listener == null) listener = go.AddComponent<DestroyListener>();

            listener.onDestroy.AddListener(() =>
            {
                spawned.Remove(prefabName + "|" + uniqueId);
            }
            );
            // Dictionary.Add throws if the same "prefab|id" key arrives twice.
            spawned.Add(prefabName + "|" + uniqueId, go.GetComponent<PhotonObject>());

            // data holds the spawn point id and the parent spawn point's view id. Its absence
            // means the object is not tied to a spawn point.
            if (data != null && data.Length > 0)
            {
                int spawnPointId = (int)data[0];
                int parentObjectId = (int)data[1];

                go.GetComponent<PhotonCharacter>().spawnPointId = spawnPointId;
                PhotonSpawnPoint.Get(parentObjectId).SetupNPC(go.GetComponent<PhotonNPC>(), spawnPointId, uniqueId);
            }

            // Runs the OnPhotonInstantiate handlers as a network instantiate would. The message
            // info names the master client as sender and uses the current network time.
            go.SendMessage(PhotonNetworkingMessage.OnPhotonInstantiate.ToString(), new PhotonMessageInfo(PhotonNetwork.masterClient, (int)PhotonNetwork.time, null), SendMessageOptions.DontRequireReceiver);
        }

        [PunRPC]
        void Identify(int newId, string instanceId)
        {
            if (debug) Debug.Log("Remote Identify " + newId + " / " + instanceId);

            PhotonObject pobj = PhotonObject.FindInstanceById(instanceId);
            if (pobj != null)
            {
                pobj.id = newId;
                // Setting -1 only updates the object. No crowd entry is made for it.
                if (newId != -1)
                    PhotonObject.crowd[newId] = pobj;
            }
        }

        [PunRPC]
        void Remove(int id, string prefabId)
        {
            // Looks up the object by network id first, and by instance id string only when that
            // fails.
            PhotonObject pobj = PhotonObject.FindById(id);
            if (pobj != null)
            {
                Destroy(pobj.gameObject);
            }
            else
            {
                pobj = PhotonObject.FindInstanceById(prefabId);
                if (pobj != null)
                {
                    Destroy(pobj.gameObject);
                }
            }

            if (debug) Debug.Log("Remove PhotonObject " + id + " / " + prefabId + " / object " + pobj, gameObject);
        }

        [PunRPC]
        void DropLoot(string loot, Vector3 position, string prefabId)
        {
            // An empty prefabId skips the lookup, and loot drops with no source object.
            PhotonObject pobj = string.IsNullOrEmpty(prefabId) ? null : PhotonObject.FindInstanceById(prefabId);

            if (!LootAsset.Instance.DropLoot(loot, position, pobj == null ? null : pobj.gameObject))
            {
                Debug.Log("Error while trying to create loot drops.");
            }
        }

        [PunRPC]
        void DropLootToPlayerBag(string loot, string prefabId)
        {
            PhotonObject pobj = PhotonObject.FindInstanceById(prefabId);
            if (!LootAsset.Instance.DropLootToPlayerBag(loot, pobj == null ? null : pobj.gameObject))
            {
                Debug.Log("Error while trying to create loot drops.");
            }
        }

        [PunRPC]
        void DoCreateItem(string prefabId, Vector3 pos, Quaternion rot, Vector3 fwd, bool dropEffect, bool useRigidbody, int delayCounter)
        {
            if (dropEffect || useRigidbody)
                Item.CreateItem(new UniqueID(prefabId), plyGame.Item.ItemLocation.Ground, pos, rot, null, dropEffect, fwd, delayCounter, useRigidbody);
            else
                Item.CreateItem(new UniqueID(prefabId), plyGame.Item.ItemLocation.Ground, pos, rot, null);
        }

        [PunRPC]
        void BulkSpawn(Hashtable data)
        {
            var en = data.GetEnumerator();

            if (debug) Debug.Log("BulkSpawn " + data.Count);

            while (en.MoveNext())
            {
                object[] o = en.Current.Value as object[];

                // A view id of -1 passes null data, so Spawn skips spawn point setup. Otherwise it
                // passes spawn point id and view id, for example {4, 1001}.
                Spawn(false, (string)o[0], (Vector3)o[1], (Quaternion)o[2], (int)o[3], (int)o[5] == -1 ? null : new object[] { (int)o[4], (int)o[5] });
            }
        }

        [PunRPC]
        void BulkSync(Hashtable data)
        {
            var en = data.GetEnumerator();

            if (debug) Debug.Log("BulkSync " + data.Count);

            while (en.MoveNext())
            {
                // Entries whose id has no local PhotonCharacter are skipped.
                PhotonCharacter ch = PhotonObject.FindById((int)en.Current.Key) as PhotonCharacter;

                if (debug) Debug.Log("BulkSync id " + en.Current.Key + " / " + ch);

                if (ch != null)
                {
                    object[] o = en.Current.Value as object[];

                    if (debug) Debug.Log("BulkSync destination " + o[0] + " speed " + o[1]);

                    // Indices 0 to 9 follow the array layout built in SyncOrder. Each character
                    // syncs in its own coroutine with smooth movement on.
                    ch.StartCoroutine(ch.CharacterSync(true, (Vector3)o[0], (Quaternion)o[1], (object[])o[2], (int)o[3], (string)o[4], (bool)o[5], (float)o[6], (float)o[7], (string)o[8], (string)o[9]));
                }
            }
        }       
    }
}
