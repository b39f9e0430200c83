/*
 * Tracks networked objects in two static registries: instances, keyed by the prefab id string, and
 * crowd, keyed by an integer id where -1 means unassigned. OnEnable adds an object to both
 * registries, adding it to crowd only once it has an id, and OnDestroy removes it. When the master
 * client joins a room, an object without an id gets one from PhotonCrowdManager and is identified.
 * When a player connects later, the master identifies the object to that player.
 */
using UnityEngine;
using System.Collections.Generic;
using brimeNix;
using cyveTra;

namespace PhotonBlox
{
    public class PhotonObject : Photon.MonoBehaviour
    {
        public int id = -1;
        public UniqueID prefabId = new UniqueID();

        /// <summary>
        /// Static registries are shared by every PhotonObject, and their entries remain until
        /// OnDestroy removes them.
        /// </summary>
        public static Dictionary<int, PhotonObject> crowd = new Dictionary<int, PhotonObject>();
        public static Dictionary<string, PhotonObject> instances = new Dictionary<string, PhotonObject>();

        public static PhotonObject FindById(int uniqueId)
        {
            // Returns null for an unknown id. FindInstanceById returns null as well, but also logs
            // the miss.
            if (PhotonObject.crowd.ContainsKey(uniqueId))
                return PhotonObject.crowd[uniqueId];
            return null;
        }

        public static PhotonObject FindInstanceById(string id)
        {
            if (instances.ContainsKey(id))
            {
                return instances[id];
            }
            else
            {
                Debug.Log("Could not find PhotonObject instance with id " + id);
            }
            return null;
        }

        protected virtual void OnJoinedRoom()
        {
            // Only the master client assigns ids, and only to objects that have none, so ids are
            // not reassigned when rejoining.
            if (id == -1 && PhotonNetwork.isMasterClient && PhotonNetwork.inRoom)
            {
                this.id = PhotonCrowdManager.GetNewID();
                crowd[this.id] = this;
                PhotonCrowdManager.Identify(this);
            }
        }

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {

        }

        protected virtual void OnDestroy()
        {
            // PhotonCrowdManager is told about the removal only while in a room. The local
            // registries are cleaned up either way.
            if (PhotonNetwork.inRoom)
            {
                PhotonCrowdManager.Remove(this);
            }
            // Only this object's own entry is removed: another object may hold this prefab id.
            if (instances.ContainsKey(this.prefabId.ToString()) && instances[this.prefabId.ToString()] == this)
                instances.Remove(this.prefabId.ToString());
            if (this.id != -1 && crowd.ContainsKey(this.id))
                crowd.Remove(this.id);
        }

        protected virtual void OnEnable()
        {
            // With duplicate prefab ids, the first object enabled keeps the entry and later ones
            // are not registered.
            if (!instances.ContainsKey(this.prefabId.ToString()))
                instances.Add(this.prefabId.ToString(), this);
            if (this.id != -1 && !crowd.ContainsKey(this.id))
                crowd.Add(this.id, this);
        }

        protected virtual void OnPhotonPlayerConnected(PhotonPlayer player)
        {
            // Only the master client announces objects to the new player, so each object is sent
            // once rather than by every client.
            if (PhotonNetwork.isMasterClient)
            {
                PhotonCrowdManager.IdentifyToPlayer(player, this);
            }
        }
    }
}
