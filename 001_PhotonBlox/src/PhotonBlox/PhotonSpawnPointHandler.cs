/*
 * Relays spawn point happenings to plyBlox scripts: each public On method runs the script events
 * registered for that happening and passes on the NPC, group or timing values it received. Events
 * are sorted into six lists by their identifier as they are registered. StateChanged empties all
 * the lists, and CheckEvents keeps the component enabled only while at least one list holds an
 * event.
 */
using UnityEngine;

namespace PhotonBlox
{
	[AddComponentMenu("")]
	public class PhotonSpawnPointHandler : brimeNix.plyEventHandler
	{
		private System.Collections.Generic.List<brimeNix.plyEvent> npcCreatedEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
		private System.Collections.Generic.List<brimeNix.plyEvent> npcKilledEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
		private System.Collections.Generic.List<brimeNix.plyEvent> clearEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
		private System.Collections.Generic.List<brimeNix.plyEvent> groupSpawnEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
		private System.Collections.Generic.List<brimeNix.plyEvent> groupKillEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
		private System.Collections.Generic.List<brimeNix.plyEvent> spawningEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);

		/// <summary>
		/// Discards every registered event so that the AddEvent calls that follow start from empty
		/// lists.
		/// </summary>
		public override void StateChanged()
		{
			npcCreatedEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
			npcKilledEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
			clearEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
			groupSpawnEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
			groupKillEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
			spawningEvents = new System.Collections.Generic.List<brimeNix.plyEvent>(0);
		}

		public override void AddEvent(brimeNix.plyEvent e)
		{
			// Events are matched by exact identifier text, and an event whose identifier matches
			// none of the six is dropped.
			if (e.uniqueIdent.Equals("On Spawned NPC"))
				npcCreatedEvents.Add(e);
			if (e.uniqueIdent.Equals("On Killed NPC"))
				npcKilledEvents.Add(e);
			if (e.uniqueIdent.Equals("On Spawn Point Cleared"))
				clearEvents.Add(e);
			if (e.uniqueIdent.Equals("On Spawned Group"))
				groupSpawnEvents.Add(e);
			if (e.uniqueIdent.Equals("On Killed Group"))
				groupKillEvents.Add(e);
			if (e.uniqueIdent.Equals("On Spawning"))
				spawningEvents.Add(e);
		}

		public override void CheckEvents()
		{
			// The component stays enabled if any one of the six lists has an event, even when the
			// others are empty.
			enabled = npcCreatedEvents.Count > 0 || npcKilledEvents.Count > 0 || clearEvents.Count > 0 || groupSpawnEvents.Count > 0 || groupKillEvents.Count > 0 || spawningEvents.Count > 0;
			// Shrinks each list's capacity to its count once registration is done.
			npcCreatedEvents.TrimExcess();
			npcKilledEvents.TrimExcess();
			clearEvents.TrimExcess();
			groupSpawnEvents.TrimExcess();
			groupKillEvents.TrimExcess();
			spawningEvents.TrimExcess();
		}

		public void OnSpawnedNPC(PhotonNPC npc)
		{
			// Returning early skips building the arguments, including the DataObject call, when no
			// script listens.
			if (npcCreatedEvents.Count == 0)
				return;

			RunEvents(npcCreatedEvents, new brimeNix.plyEventArg("npc", npc.gameObject),
									    new brimeNix.plyEventArg("npcData", npc.npcController.DataObject()));
		}

		public void OnKilledNPC(PhotonNPC npc, int groupId, int deaths)
		{
			if (npcKilledEvents.Count == 0)
				return;

			RunEvents(npcKilledEvents, new brimeNix.plyEventArg("npc", npc.gameObject),
									       new brimeNix.plyEventArg("npcData", npc.npcController.DataObject()),	
									       new brimeNix.plyEventArg("groupId", groupId),
									       new brimeNix.plyEventArg("deaths", deaths));
		}

		public void OnSpawnedGroup(int counter)
		{
			if (groupSpawnEvents.Count == 0)
				return;

			// Spawned and killed groups both use the argument name groupCount, so scripts tell
			// them apart only by which event fired.
			RunEvents(groupSpawnEvents, new brimeNix.plyEventArg("groupCount", counter));
		}

		public void OnKilledGroup(int counter)
		{
			if (groupKillEvents.Count == 0)
				return;

			RunEvents(groupKillEvents, new brimeNix.plyEventArg("groupCount", counter));
		}

		public void OnSpawnPointCleared()
		{
			if (clearEvents.Count == 0)
				return;

			// No arguments are passed, because a cleared spawn point carries no extra data.
			RunEvents(clearEvents);
		}

		public void OnSpawning(int npcCount, int timeBeforeSpawn)
		{
			if (spawningEvents.Count == 0)
				return;

			// Both counts are forwarded as received: a call with 3 and 5 gives the scripts
			// npcCount 3 and timeBeforeSpawn 5.
			RunEvents(spawningEvents, new brimeNix.plyEventArg("npcCount", npcCount),
									  new brimeNix.plyEventArg("timeBeforeSpawn", timeBeforeSpawn));
		}
	}
}
