/*
 * A networked spawn point, found by its PhotonView id. NPCs spawned for it are linked to it by
 * SetupNPC and report their deaths through OnCharacterKilled. What happens is handed on to the
 * PhotonSpawnPointHandler on the same object, which runs the matching plyBlox events: an NPC set
 * up, an NPC killed (with the deaths so far in its group), and the point cleared once none of its
 * NPCs is alive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PhotonBlox
{
	public class PhotonSpawnPoint : Photon.MonoBehaviour
	{
		private static List<PhotonSpawnPoint> spawnPoints = new List<PhotonSpawnPoint>();

		private List<PhotonNPC> alive = new List<PhotonNPC>();
		private Dictionary<int, int> groupDeaths = new Dictionary<int, int>();

		private PhotonSpawnPointHandler handler
		{
			get { return GetComponent<PhotonSpawnPointHandler>(); }
		}

		void Awake()
		{
			spawnPoints.Add(this);
		}

		void OnDestroy()
		{
			spawnPoints.Remove(this);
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

		// A uniqueId of -1 keeps the NPC's id.
		public void SetupNPC(PhotonNPC npc, int spawnPointId, int uniqueId = -1)
		{
			npc.spawnPoint = this;
			npc.spawnPointId = spawnPointId;
			if (uniqueId != -1)
				npc.id = uniqueId;
			alive.Add(npc);

			if (handler != null)
				handler.OnSpawnedNPC(npc);
		}

		public void OnCharacterKilled(PhotonNPC npc, int groupIdx)
		{
			int deaths;
			groupDeaths.TryGetValue(groupIdx, out deaths);
			groupDeaths[groupIdx] = ++deaths;
			alive.Remove(npc);

			if (handler != null)
			{
				handler.OnKilledNPC(npc, groupIdx, deaths);
				if (alive.Count == 0)
					handler.OnSpawnPointCleared();
			}
		}
	}
}
