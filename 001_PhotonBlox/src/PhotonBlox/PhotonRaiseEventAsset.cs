/*
 * Keeps named custom network event definitions in one shared asset. Instance loads the asset
 * registered with GameGlobal on first use, or creates an empty one in memory if none is
 * registered, and caches it. GetDefinition does a linear search by name. Each definition pairs a
 * name with a numeric event code and counts as valid only when it has a name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using plyGame;
using brimeNix;

namespace PhotonBlox
{
    [Serializable]
    public class PhotonRaiseEventAsset : ScriptableObject
    {
        /// <summary>
        /// The cache is checked with Unity's null test, so a destroyed asset is looked up again on
        /// the next access.
        /// </summary>
        static PhotonRaiseEventAsset _instance;
        [HideInInspector]
        public List<PhotonRaiseEventData> events = new List<PhotonRaiseEventData>();

        public static PhotonRaiseEventAsset Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GameGlobal.Instance.GetAsset<PhotonRaiseEventAsset>() as PhotonRaiseEventAsset;
                    // The fallback instance has no events, so every GetDefinition call returns
                    // null.
                    if (_instance == null)
                        _instance = ScriptableObject.CreateInstance<PhotonRaiseEventAsset>();
                }
                return _instance;
            }
        }

        public PhotonRaiseEventData GetDefinition(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
                return null;
            for (int i = 0; i < events.Count; i++)
            {
                // Names are compared exactly. If two definitions share a name, the earlier one in
                // the list is returned.
                if (events[i].eventName == eventName)
                    return events[i];
            }
            return null;
        }
    }

    [System.Serializable]
    public class PhotonRaiseEventData : IBlockValidate
    {
        public string eventName;
        public string eventDescription;
        public int eventCode;

        public override string ToString()
        {
            if (string.IsNullOrEmpty(eventName))
                return "-invalid-";
            // Builds the label from code and name. For example, code 3 with name "Trade" gives "3.
            // Trade".
            return string.IsNullOrEmpty(eventName) ? "-invalid-" : eventCode + ". " + eventName;
        }

        public PhotonRaiseEventData Copy()
        {
            return new PhotonRaiseEventData()
            {
                eventCode = this.eventCode,
                eventName = this.eventName,
                eventDescription = this.eventDescription,
            };
        }

        /// <summary>
        /// Used for the IBlockValidate check. Only the name matters, so a code of zero is still
        /// valid.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(eventName);
        }
    }
}
