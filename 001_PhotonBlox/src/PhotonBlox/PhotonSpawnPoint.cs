/*
 * A networked spawn point, found by its PhotonView id. On the master client in a room it counts its
 * delay down, then spawns each of its groups of NPCs (prefab names from PhotonNetwork's prefab
 * cache) at its place through PhotonCrowdManager.SpawnNew. Every client links the NPCs to it in
 * SetupNPC, giving each its group by its spawnPointId, and they report their deaths through
 * OnCharacterKilled. What happens is handed on to the PhotonSpawnPointHandler on the same object,
 * which runs the matching plyBlox events: each whole second of the countdown, an NPC set up, a group
 * spawned, an NPC killed (with the deaths so far in its group), a group killed, and the point
 * cleared once none of its NPCs is alive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PhotonBlox
{
	public class PhotonSpawnPoint : Photon.MonoBehaviour
	{
		[System.Serializable]
		public class Group
		{
			public List<string> prefabs = new List<string>();
		}

		public List<Group> groups = new List<Group>();
		public float delay;

		private static List<PhotonSpawnPoint> spawnPoints = new List<PhotonSpawnPoint>();

		private List<PhotonNPC> alive = new List<PhotonNPC>();
		private Dictionary<int, int> groupDeaths = new Dictionary<int, int>();
		private float elapsed;
		private int killedGroups;

		private PhotonSpawnPointHandler handler
		{
			get { return GetComponent<PhotonSpawnPointHandler>(); }
		}

		private int npcCount
		{
			get
			{
				int count = 0;
				foreach (Group g in groups)
					count += g.prefabs.Count;
				return count;
			}
		}

		void Awake()
		{
			spawnPoints.Add(this);
		}

		void OnDestroy()
		{
			spawnPoints.Remove(this);
		}

		void Update()
		{
			if (!PhotonNetwork.inRoom || !PhotonNetwork.isMasterClient)
				return;

			// On Spawning is handed each time the whole seconds left drop.
			int before = Mathf.CeilToInt(delay - elapsed);
			elapsed += Time.deltaTime;
			int secondsLeft = Mathf.CeilToInt(delay - elapsed);
			if (secondsLeft < before && handler != null)
				handler.OnSpawning(npcCount, secondsLeft);
			if (elapsed < delay)
				return;

			// Spawns once: the NPCs are numbered through the groups in order.
			int spawnPointId = 0;
			for (int i = 0; i < groups.Count; i++)
			{
				foreach (string prefab in groups[i].prefabs)
					PhotonCrowdManager.SpawnNew(prefab, transform.position, transform.rotation, new object[] { spawnPointId++, photonView.viewID });
				if (handler != null)
					handler.OnSpawnedGroup(i + 1);
			}
			enabled = false;
		}

		public static PhotonSpawnPoint Get(int viewId)
		{
			for (int i = 0; i < spawnPoints.Count; i++)
			{
				if (spawnPoints[i].photonView != null && spawnPoints[i].photonView.viewID == viewId)
					return spawnPoints[i];
			}
			return null;
		}

		// A uniqueId of -1 keeps the NPC's id. A spawnPointId past the groups counts in the last one.
		public void SetupNPC(PhotonNPC npc, int spawnPointId, int uniqueId = -1)
		{
			npc.spawnPoint = this;
			npc.spawnPointId = spawnPointId;
			if (uniqueId != -1)
				npc.id = uniqueId;
			int group = 0;
			for (int n = spawnPointId; group < groups.Count - 1 && n >= groups[group].prefabs.Count; group++)
				n -= groups[group].prefabs.Count;
			npc.npcController.spawnGroupIdx = group;
			alive.Add(npc);
			// A point whose NPCs are set up has spawned its wave, so a new master doesn't spawn it again.
			enabled = false;

			if (handler != null)
				handler.OnSpawnedNPC(npc);
		}

		public void OnCharacterKilled(PhotonNPC npc, int groupIdx)
		{
			int deaths;
			groupDeaths.TryGetValue(groupIdx, out deaths);
			groupDeaths[groupIdx] = ++deaths;
			alive.Remove(npc);
			bool groupKilled = !alive.Exists(n => n.npcController.spawnGroupIdx == groupIdx);
			if (groupKilled)
				killedGroups++;

			if (handler != null)
			{
				handler.OnKilledNPC(npc, groupIdx, deaths);
				if (groupKilled)
					handler.OnKilledGroup(killedGroups);
				if (alive.Count == 0)
					handler.OnSpawnPointCleared();
			}
		}
	}
}
