/*
 * Mirrors a character's equipped items on other clients. On the owner, Update watches the item
 * list's count, and when it grows it sends each new entry's prefab id and slot to the others
 * through DoEquip. When a player joins, the owner sends that player the full list, plus each
 * single-stack item's encoded local variables, through SyncEquipment. Remote clients rebuild the
 * items with LoadItemToEquipSlot, which places each one under the slot's tagged child or under a
 * fallback container. lastCount records the list size at the last sync, so that items loaded from
 * the network are not sent again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using plyGame;
using brimeNix;
using cyveTra;

namespace PhotonBlox
{
    public class PhotonEquipmentSlots : EquipmentSlots
    {
        PhotonView photonView;
        /// <summary>
        /// Item count at the last sync. Update compares the list against it to detect new equips.
        /// </summary>
        int lastCount;

        void Awake()
        {
            items = new List<EquippedItem>(0);
            photonView = PhotonView.Get(gameObject);
            lastCount = items.Count;

            // Update runs only on the owner's copy, so only the owner broadcasts changes.
            this.enabled = photonView.isMine;
        }

        EquippedItem LoadItemToEquipSlot(Item itemPrefab, int slot)
        {
            if (itemPrefab == null)
            {
                Debug.LogWarning("[EquipmentSlots] Load error: Item definition could not be found.");
                return null;
            }
            // The slot must index ItemsAsset's equipSlots list. Out-of-range slots are logged and
            // skipped without creating anything.
            if (slot < 0 || slot >= ItemsAsset.Instance.equipSlots.Count)
            {
                Debug.LogWarning("[EquipmentSlots] Load error: Equip slot " + slot + " does not exist.");
                return null;
            }
            EquippedItem equipped = new EquippedItem();
            equipped.slot = slot;
            // The tag is "EquipSlot " followed by that slot's entry. For example, slot 2 looks for
            // "EquipSlot " plus equipSlots[2].
            Transform t = this.gameObject.transform.GetFirstChildWithTag("EquipSlot " + ItemsAsset.Instance.equipSlots[slot]);
            // When no tagged child exists, the item goes under an "Equipped Items" child, which is
            // created the first time it is needed.
            if (t == null)
            {
                equipped.item = Item.CreateItem(itemPrefab.prefabId, Item.ItemLocation.Equipped, Vector3.zero, Quaternion.identity);
                if (t == null)
                {
                    t = this.gameObject.transform.FindChild("Equipped Items");
                    if (t == null)
                    {
                        GameObject go = new GameObject("Equipped Items");

                        t = go.transform;
                        t.SetParent(this.gameObject.transform, false);
                    }
                }
                equipped.item.transform.parent = t;
                equipped.item.transform.localPosition = Vector3.zero;
            }
            else
            {
                equipped.item = Item.CreateItem(itemPrefab.prefabId, Item.ItemLocation.Equipped, t.position, t.rotation);
                equipped.item.transform.parent = t;
            }
            items.Add(equipped);

            // Moving the marker here keeps Update from treating this load as a new equip to
            // broadcast.
            lastCount = items.Count;
            return equipped;
        }

        void OnPhotonPlayerConnected(PhotonPlayer player)
        {
            // Nothing is sent for an empty list, so a joining player keeps whatever it already
            // has.
            if (photonView.isMine && items.Count > 0)
            {
                string data = string.Empty;
                for (int i = 0; i < items.Count; i++)
                    data += items[i].item.prefabId.ToString() + '\u001E' + items[i].slot.ToString() + '\u001F';

                var bagData = new ExitGames.Client.Photon.Hashtable();
                for (int i = 0; i < items.Count; i++)
                {
                    // Only items with maxStack at most 1 and a blox carry state. It is keyed by
                    // slot, so slot 3 becomes "PI.3", and empty encodings are left out.
                    if (items[i].item.maxStack <= 1 && items[i].item.blox != null)
                    {
                        var bagKey = "PI." + items[i].slot;
                        var bagValue = items[i].item.blox.EncodeLocalVariables(false);

                        if (!string.IsNullOrEmpty(bagValue))
                            bagData.Add(bagKey, bagValue);
                    }
                }

                // Sent only to the joining player, not to every client.
                photonView.RPC("SyncEquipment", player, data, bagData);
            }
        }

        [PunRPC]
        void SyncEquipment(string data, ExitGames.Client.Photon.Hashtable bagData)
        {
            if (photonView.isMine)
                return;
            // data = (prefabGuid\xslot)\x...
            if (data != null)
            {
                // Any existing copies are destroyed and the list is replaced before rebuilding, so
                // a full sync never leaves duplicates behind.
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i] != null && items[i].item != null)
                    {
                        if (items[i].item.persistObj)
                            items[i].item.persistObj.persistDestroyedState = false;
                        Destroy(items[i].item.gameObject);
                    }
                }

                items = new List<EquippedItem>();
                string[] equips = data.Split('\u001F');
                for (int i = 0; i < equips.Length; i++)
                {
                    if (equips.Length == 0 || string.IsNullOrEmpty(equips[i]))
                        continue;
                    string[] parts = equips[i].Split('\u001E');
                    if (parts.Length == 2)
                    {
                        // A null definition is logged and skipped inside LoadItemToEquipSlot.
                        Item definition = ItemsAsset.Instance.GetDefinition(new UniqueID(parts[0]));
                        int slot;
                        // An entry whose slot does not parse as an integer is dropped.
                        if (!int.TryParse(parts[1], out slot))
                            continue;
                        var equipped = LoadItemToEquipSlot(definition, slot);
                        if (equipped != null && equipped.item.maxStack <= 1)
                        {
                            var bagKey = "PI." + slot;
                            // Local variables are restored only after the item exists, by matching
                            // the same "PI." plus slot key the owner used.
                            if (bagData != null && bagData.ContainsKey(bagKey))
                            {
                                var bagValue = (string)bagData[bagKey];
                                if (equipped.item.blox != null)
                                    equipped.item.blox.DecodeLocalVariables(bagValue);
                            }
                        }
                    }
                }

                lastCount = items.Count;
            }
        }

        void Update()
        {
            if (photonView.isMine && items.Count != lastCount)
            {
                // Only growth is sent, each entry from the old count index on. A shrinking list
                // just moves the marker.
                for (int i = lastCount; i < items.Count; i++)
                {
                    EquippedItem newEquipped = items[i];
                    if (newEquipped != null)
                    {
                        photonView.RPC("DoEquip", PhotonTargets.Others, 
                            new object[] { 
                                newEquipped.item.prefabId.ToString(),
                                newEquipped.slot });
                    }
                }

                lastCount = items.Count;
            }
        }

        [PunRPC]
        public void DoEquip(string itemId, int slot)
        {
            if (photonView.isMine)
                return;

            Item itemPrefab = ItemsAsset.Instance.GetDefinition(new UniqueID(itemId));
            LoadItemToEquipSlot(itemPrefab, slot);
        }
    }
}
