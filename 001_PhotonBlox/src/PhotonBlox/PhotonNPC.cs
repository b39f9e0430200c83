/*
 * NPC version of PhotonCharacter. Init places every NPC under one shared root and decides whether
 * this client runs the NPC controller: it does when it owns the view, is the master client, or is
 * offline, and otherwise the NPC is a remote copy. Init runs again when the master client changes.
 * Death is reported to the NPC's spawn point. Network instantiation data can attach the NPC to a
 * spawn point. The RPC overrides delegate to the base class so that they can be called as PunRPCs
 * on this type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using plyGame;
using cyveTra;

namespace PhotonBlox
{
    [RequireComponent(typeof(NPCController))]
    [AddComponentMenu("plyGame/Photon Blox/NPC")]
    public class PhotonNPC : PhotonCharacter
    {
        private static Transform mNPCParent;
        public static Transform npcRoot
        {
            get
            {
                // Unity's null check also covers a destroyed root, so a new root object is created
                // if the old one was removed.
                if (mNPCParent == null)
                    mNPCParent = new GameObject("[Photon NPC's]").transform;

                return mNPCParent;
            }
        }

        public NPCController npcController { get { return controller as NPCController; } }

        public PhotonSpawnPoint spawnPoint { get; set; }

        public override void Init()
        {
            // worldPositionStays true keeps the NPC's world position when it is reparented.
            transform.SetParent(npcRoot, true);

            gameObject.layer = 19;


            // Authority goes to the view owner or the master client, or to this client when it is
            // not connected at all.
            if ((photonView != null && photonView.isMine) || PhotonNetwork.isMasterClient || !PhotonNetwork.connected)
            {
                gameObject.name = "[NPC] " + gameObject.name;

                controller.enabled = true;
                if (agent) agent.obstacleAvoidanceType = prevAvoidance;
            }
            else
            {
                gameObject.name = "[Remote NPC] " + gameObject.name;

                controller.enabled = false;
                // Remote copies run with the controller off and no agent obstacle avoidance.
                if (agent) agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            }

            // The NPC is registered only once it has a real id (not -1) and only if no entry
            // already uses that id.
            if (id != -1 && !crowd.ContainsKey(id))
            {
                crowd.Add(id, this);
            }

            isInitalized = true;
        }

        protected override void OnActorDeath()
        {
            base.OnActorDeath();

            // Spawn Point handling of behaviour
            if (spawnPoint != null)
            {
                // The spawn point is told which spawn group lost a member.
                spawnPoint.OnCharacterKilled(this, npcController.spawnGroupIdx);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Destruction from spawn point controller (bulk issued)
            if (photonView != null && photonView.isMine)
            {
                // Only the owner's destruction is propagated to the network.
                PhotonNetwork.Destroy(gameObject);
            }
        }

        public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            // Re-running Init re-checks authority and adds another name prefix, for example "[NPC]
            // [Remote NPC] Goblin".
            Init();
        }

        protected override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);

            npcController.enabled = false;
            // Turned off first and then set from the same authority test that Init uses, minus the
            // offline case.
            npcController.enabled = (photonView != null && photonView.isMine) || PhotonNetwork.isMasterClient;

            if (photonView != null && photonView.instantiationData != null)
            {
                for (int i = 0, c = photonView.instantiationData.Length; i < c; i++)
                {
                    // The first string containing "NPC" is parsed. For example "NPC|4|1001" gives
                    // spawn point 4 under the spawn point with view id 1001. Later entries are
                    // ignored.
                    if (photonView.instantiationData[i] is string && (photonView.instantiationData[i] as string).Contains("NPC"))
                    {
                        string[] data = (photonView.instantiationData[i] as string).Split('|');
                        int spawnPointID = System.Convert.ToInt32(data[1]);
                        int parentObjectId = System.Convert.ToInt32(data[2]);

                        PhotonSpawnPoint obj = PhotonSpawnPoint.Get(parentObjectId);

                        if (obj != null)
                            PhotonSpawnPoint.Get(parentObjectId).SetupNPC(this, spawnPointID);
                        else
                            Debug.LogWarningFormat("Instanteated npc {0} from spawn point, but could not find any with this view Id {1}", spawnPointID, parentObjectId, gameObject);

                        break;
                    }
                }
            }
        }

        protected override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);
        }

        [PunRPC]
        public override void DoSkill(string skillName)
        {
            Skill skill = GetSkill(skillName);

            // An unknown skill name only logs a warning, and nothing is queued.
            if (skill == null)
            {
                Debug.LogWarning("Could not find skill " + skillName + " defined.", gameObject);
            }
            else
            {
                actor.QueueSkillForExecution(skill);
            }
        }

        [PunRPC]
        public override void ClearTarget()
        {
            base.ClearTarget();
        }

        [PunRPC]
        public override void SetTarget(string target)
        {
            base.SetTarget(target);
        }

        [PunRPC]
        public override void ActorDeath()
        {
            base.ActorDeath();
        }

        [PunRPC]
        public override void ActorRestore()
        {
            base.ActorRestore();
        }

        [PunRPC]
        public override void AttributeChange(string name, float consumableValue, float bonusValue)
        {
            base.AttributeChange(name, consumableValue, bonusValue);
        }

        [PunRPC]
        protected override void LevelChange(int level)
        {
            base.LevelChange(level);
        }

        [PunRPC]
        public override IEnumerator CharacterSync(bool smootMove, Vector3 position, Quaternion rotation, object[] attributes, int level, string factionData, bool isDead, float moveSpeed, float turnSpeed, string lastHpInfluence, string target)
        {
            return base.CharacterSync(smootMove, position, rotation, attributes, level, factionData, isDead, moveSpeed, turnSpeed, lastHpInfluence, target);
        }
    }
}
