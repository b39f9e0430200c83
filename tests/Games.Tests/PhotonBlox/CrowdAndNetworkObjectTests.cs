/*
 * Tests for the Photon layer of a plyGame project: master-run NPC spawning through the crowd
 * manager and spawn points, bulk spawns and Identify calls for late joiners, batched orders, the
 * object registry, loot and items, equipment mirroring, prefab-cache and raise-event setup, and
 * networked destroy. Each test calls Manager() first, which resets the shared static registries
 * and logs that would otherwise carry over from earlier tests, and then usually Join() to enter a
 * room. Objects are built inactive so their fields are set before activation runs their
 * components. Outgoing RPCs are read back from PhotonStandIn.sent or buffered and replayed through
 * Receive to act out what another client does with them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using brimeNix;
using plyGame;
using PhotonBlox;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Games.Tests.PhotonBlox
{
	public class CrowdAndNetworkObjectTests
	{
		/// <summary>
		/// Stores the sender of OnPhotonInstantiate so a test can check who instantiated the
		/// object: the local player for a local spawn, the master for a replayed bulk spawn.
		/// </summary>
		class Probe : MonoBehaviour
		{
			public PhotonPlayer sender;
			/// <summary>
			/// Reached by name through SendMessage, so the method has no callers in code.
			/// </summary>
			void OnPhotonInstantiate(PhotonMessageInfo info) { sender = info.sender; }
		}

		// Drives the destroyer the way its owning character would.
		class Driver : MonoBehaviour
		{
			/// <summary>
			/// Destroyer assigns this while the object is still inactive, so it is already set when
			/// Start runs.
			/// </summary>
			public PhotonObjectDestroyerHandler handler;
			/// <summary>
			/// Passes this object's transform so the handler moves and destroys this object.
			/// </summary>
			void Start() { handler.Start(transform); }
			void Update() { handler.Update(); }
		}

		/// <summary>
		/// Clears static state before the new manager is created, so ids and spawn tables start
		/// fresh in every test.
		/// </summary>
		static PhotonCrowdManager Manager()
		{
			StandIn.Reset();
			PhotonStandIn.Reset();
			PhotonObject.crowd.Clear();
			PhotonObject.instances.Clear();
			PhotonCrowdManager cm = new GameObject("Crowd").AddComponent<PhotonCrowdManager>();
			cm.gameObject.SendMessage("OnLeftRoom", SendMessageOptions.DontRequireReceiver); // drops tables earlier tests left
			return cm;
		}

		/// <summary>
		/// Enters room "Arena" as "me" and returns the local player. Tests that name "host" read
		/// the master from PhotonNetwork.masterClient instead of taking the local player as master.
		/// </summary>
		static PhotonPlayer Join(params string[] others)
		{
			return PhotonStandIn.JoinRoom("Arena", "me", others);
		}

		/// <summary>
		/// Returns the newest logged RPC with this method name, or null if there is none. When to
		/// is null the target player is ignored, so Sent("Spawn") matches an RPC sent to a target
		/// group as well.
		/// </summary>
		static PhotonStandIn.Rpc Sent(string method, PhotonPlayer to = null)
		{
			return PhotonStandIn.sent.FindLast(r => r.methodName == method && (to == null || to.Equals(r.targetPlayer)));
		}

		// Another client receiving a logged RPC: it runs on this client's copy of the view.
		static void Receive(PhotonStandIn.Rpc rpc, PhotonView view = null)
		{
			(view ?? rpc.view).RPC(rpc.methodName, PhotonNetwork.player, rpc.parameters);
		}

		/// <summary>
		/// Reads the crowd manager's private static "spawned" dictionary through reflection and
		/// returns how many entries it holds. The first test uses it to see entries added by spawns
		/// and dropped on leaving the room.
		/// </summary>
		static int Spawned()
		{
			return ((IDictionary)typeof(PhotonCrowdManager).GetField("spawned", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count;
		}

		// An inactive object (with a view owned by owner, if any): the caller adds components, then activates it.
		static GameObject Inactive(string name, PhotonPlayer owner)
		{
			// Deactivating before any component is added keeps their activation callbacks from
			// running until the caller has set their fields.
			GameObject go = new GameObject(name);
			go.SetActive(false);
			// Without an owner the object gets no PhotonView, which is what Obj and the prefabs
			// rely on.
			if (owner != null) go.AddComponent<PhotonView>().ownerId = owner.ID;
			return go;
		}

		static void AddNpcParts(GameObject go)
		{
			// HP starts at 100. Later tests check it against this value: 110 after a +10 change to
			// the maximum, and 100 again after a Restore order.
			go.AddComponent<Actor>().actorClass = new ActorClass { HP = new ActorAttribute(100f) };
			go.AddComponent<PhotonNPC>();
			go.AddComponent<Probe>();
		}

		/// <summary>
		/// Registers the prefab in PhotonNetwork.PrefabCache under its name so SpawnNew and a
		/// replayed BulkSpawn can build it from that name.
		/// </summary>
		static void Prefab(string name, bool npc)
		{
			GameObject p = StandIn.NewAsset(name);
			if (npc) AddNpcParts(p);
			else p.AddComponent<PhotonObject>();
			PhotonNetwork.PrefabCache[name] = p;
		}

		/// <summary>
		/// Builds an NPC as if another client had instantiated it. The data string follows the
		/// tests' "NPC|spawnPointId|spawn point view id" form, and OnPhotonInstantiate is sent
		/// after activation with owner as the sender.
		/// </summary>
		static PhotonNPC Npc(PhotonPlayer owner, string data)
		{
			GameObject go = Inactive("Orc", owner);
			go.GetComponent<PhotonView>().instantiationData = new object[] { data };
			AddNpcParts(go);
			go.SetActive(true);
			go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(owner, 0, go.GetComponent<PhotonView>()), SendMessageOptions.DontRequireReceiver);
			return go.GetComponent<PhotonNPC>();
		}

		/// <summary>
		/// The default id -1 leaves the object without a network id. The fresh prefabId is the key
		/// for FindInstanceById, and Targetable lets SetTarget orders resolve it.
		/// </summary>
		static PhotonObject Obj(string name, int id = -1)
		{
			GameObject go = Inactive(name, null);
			go.AddComponent<Targetable>();
			PhotonObject po = go.AddComponent<PhotonObject>();
			po.id = id;
			po.prefabId = cyveTra.UniqueID.Create();
			go.SetActive(true);
			return po;
		}

		/// <summary>
		/// Creates a spawn point with a PhotonView and a blox that handles all six spawn-point
		/// events. The blox is passed out so tests can read each event's arguments with Arg.
		/// </summary>
		static PhotonSpawnPoint SpawnPoint(out plyBlox blox)
		{
			GameObject go = new GameObject("Spawn");
			go.AddComponent<PhotonView>();
			PhotonSpawnPoint sp = go.AddComponent<PhotonSpawnPoint>();
			// Each handler logs one named argument: time before spawn, group count or deaths. "On
			// Spawned NPC" and "On Spawn Point Cleared" log no argument.
			blox = BloxScene.Make(go, OnHandler("On Spawning", "timeBeforeSpawn"), OnHandler("On Spawned NPC", null), OnHandler("On Spawned Group", "groupCount"),
				OnHandler("On Killed NPC", "deaths"), OnHandler("On Killed Group", "groupCount"), OnHandler("On Spawn Point Cleared", null));
			return sp;
		}

		// A handler event that logs "identifier:" and the named argument, if any.
		static plyEvent OnHandler(string ident, string arg)
		{
			return BloxScene.Handled("PhotonBlox.PhotonSpawnPointHandler", ident, BloxScene.Block<Debug_plyBlock>(d => { d.label = ident + ":"; d.val = arg == null ? null : BloxScene.Temp(arg); }));
		}

		/// <summary>
		/// Returns the temp variable that the named event last set on the blox.
		/// </summary>
		static object Arg(plyBlox blox, string ev, string name)
		{
			return blox.GetEvent(ev).GetTempVarValue(name);
		}

		/// <summary>
		/// DoSkill finds skills by def.screenName, so the name given here is the one orders and
		/// RPCs use.
		/// </summary>
		static Skill AddSkill(PhotonCharacter chr, string name)
		{
			Skill s = new Skill();
			s.def.screenName = name;
			chr.skills.Add(s);
			return s;
		}

		[Fact]
		public void CrowdManagerMasterAuthoritativeNPCSpawning()
		{
			Manager();
			PhotonPlayer me = Join();
			Prefab("Orc", true);
			Prefab("Chest", false);
			plyBlox blox;
			PhotonSpawnPoint sp = SpawnPoint(out blox);
			int spView = sp.photonView.viewID;
			Vector3 at = new Vector3(1, 0, 2);
			// The data {4, spView} gives the NPC spawnPointId 4 and links it to the spawn point
			// whose view has that id.
			PhotonCrowdManager.SpawnNew("Orc", at, Quaternion.identity, new object[] { 4, spView });
			PhotonCrowdManager.SpawnNew("Chest", Vector3.zero, Quaternion.identity, null);
			Assert.Equal(PhotonTargets.AllViaServer, Sent("Spawn").target);
			GameObject go = (GameObject)Arg(blox, "On Spawned NPC", "npc");
			PhotonNPC npc = go.GetComponent<PhotonNPC>();
			// Ids are handed out in spawn order: the Orc gets 0, so the Chest spawned next gets 1.
			Assert.Equal(new object[] { 0, 4, true, at, me }, new object[] { npc.id, npc.spawnPointId, npc.firstUpdate, go.transform.position, go.GetComponent<Probe>().sender });
			Assert.Same(sp, npc.spawnPoint);
			Assert.Equal(1, Object.FindObjectsOfType<PhotonObject>().Single(o => !(o is PhotonNPC)).id);
			// The id lookup and the count of two spawned entries are checked only after a frame
			// has run.
			StandIn.RunFrame();
			Assert.Same(npc, PhotonObject.FindById(0));
			Assert.Equal(2, Spawned());

			// When a player joins, the master sends that player one BulkSpawn table holding only
			// the NPC, keyed by its id. It also sends an Identify for every id: 0 for the Orc and
			// 1 for the Chest.
			PhotonPlayer late = PhotonStandIn.AddPlayer("late");
			PhotonStandIn.Rpc bulk = Sent("BulkSpawn", late);
			Hashtable table = (Hashtable)bulk.parameters[0];
			Assert.Single(table);
			// Each row holds prefab name, position, rotation, id, spawnPointId and spawn point
			// view id.
			Assert.Equal(new object[] { "Orc", at, Quaternion.identity, 0, 4, spView }, (object[])table[0]);
			Assert.Equal(new[] { 0, 1 }, PhotonStandIn.sent.Where(r => r.methodName == "Identify" && late.Equals(r.targetPlayer)).Select(r => (int)r.parameters[0]).OrderBy(i => i));
			Assert.Equal(1, Spawned()); // the chest's own entry is dropped

			// Leaving the room must empty both spawnInfo and the spawned table, including the
			// "wave" entry added here.
			PhotonCrowdManager.spawnInfo["wave"] = 1;
			PhotonStandIn.LeaveRoom();
			Assert.Empty(PhotonCrowdManager.spawnInfo);
			Assert.Equal(0, Spawned());
			// Joining another room as the late joiner: the bulk spawn builds the same NPC with the same id.
			Join("host");
			PhotonPlayer host = PhotonNetwork.masterClient;
			// The sender recorded by Probe is now the host, because on this client the copy comes
			// from the master.
			Receive(bulk);
			GameObject copy = (GameObject)Arg(blox, "On Spawned NPC", "npc");
			Assert.NotSame(go, copy);
			Assert.Equal(new object[] { 0, 4, at, host }, new object[] { copy.GetComponent<PhotonNPC>().id, copy.GetComponent<PhotonNPC>().spawnPointId, copy.transform.position, copy.GetComponent<Probe>().sender });
		}

		[Fact]
		public void ALateJoinerGetsNPCsSpawnedWithoutASpawnPoint()
		{
			Manager();
			Join();
			Prefab("Orc", true);
			// Null instantiation data, so the bulk row carries no spawn point.
			PhotonCrowdManager.SpawnNew("Orc", new Vector3(3, 0, 0), Quaternion.identity, null);
			PhotonNPC npc = Object.FindObjectsOfType<PhotonNPC>().Single();
			PhotonStandIn.Rpc bulk = Sent("BulkSpawn", PhotonStandIn.AddPlayer("late"));
			PhotonStandIn.LeaveRoom();
			Join("host");
			Receive(bulk);
			PhotonNPC copy = Object.FindObjectsOfType<PhotonNPC>().Single(n => n != npc);
			// The copy keeps id 0 and the position, and its spawn point stays null.
			Assert.Equal(new object[] { 0, new Vector3(3, 0, 0), null }, new object[] { copy.id, copy.transform.position, copy.spawnPoint });
		}

		[Fact]
		public void SpawnPointSpawnsItsGroupsOnlyOnTheMasterAndRelaysAllSixEvents()
		{
			Manager();
			Join("host");
			Prefab("Orc", true);
			plyBlox blox;
			PhotonSpawnPoint sp = SpawnPoint(out blox);
			sp.transform.position = new Vector3(5, 0, 5);
			// With delay 2 and groups of two Orcs and one Orc, the point spawns three NPCs in two
			// groups.
			sp.delay = 2f;
			sp.groups.Add(new PhotonSpawnPoint.Group { prefabs = { "Orc", "Orc" } });
			sp.groups.Add(new PhotonSpawnPoint.Group { prefabs = { "Orc" } });
			PhotonNPC[] npcs;
			using (LogCapture log = new LogCapture())
			{
				// Three seconds pass with "host" as master, and nothing is logged or sent: spawn
				// points act only on the master.
				StandIn.RunFrame(3f);
				Assert.True(log.Lines.Length == 0 && Sent("Spawn") == null);
				// Removing the master makes the local player master, and the next two one-second
				// frames count down 1 and 0 and then spawn.
				PhotonStandIn.RemovePlayer(PhotonNetwork.masterClient);
				StandIn.RunFrame(1f);
				StandIn.RunFrame(1f);
				npcs = Object.FindObjectsOfType<PhotonNPC>();
				// Each line reads id, spawnPointId, group index and position. The two Orcs of
				// group 0 and the one of group 1 all stand at the point's position.
				Assert.Equal(new[] { "0 0 0 (5.0, 0.0, 5.0)", "1 1 0 (5.0, 0.0, 5.0)", "2 2 1 (5.0, 0.0, 5.0)" }, npcs.Select(n => n.id + " " + n.spawnPointId + " " + n.npcController.spawnGroupIdx + " " + n.transform.position));
				StandIn.RunFrame();
				// This data object comes back as npcData in the "On Killed NPC" event for this
				// NPC.
				npcs[2].npcController.dataObject = "pack";
				foreach (PhotonNPC n in npcs) n.ActorDeath();
				npcs[0].DoSkill("Fly");
				// No view has id 99, so the spawn point stays null and a warning is logged instead
				// of an exception.
				Assert.Null(Npc(PhotonNetwork.player, "NPC|5|99").spawnPoint);
				// Kills are counted per group: deaths 1 and 2 close group 0, then death 1 closes
				// group 1, and after that the point is cleared.
				Assert.Equal(new[] { "On Spawning:1", "On Spawning:0", "On Spawned NPC:", "On Spawned NPC:", "On Spawned Group:1", "On Spawned NPC:", "On Spawned Group:2",
					"On Killed NPC:1", "On Killed NPC:2", "On Killed Group:1", "On Killed NPC:1", "On Killed Group:2", "On Spawn Point Cleared:",
					"Warning: Could not find skill Fly defined.", "Warning: Instanteated npc 5 from spawn point, but could not find any with this view Id 99" }, log.Lines);
			}
			// npcCount is 3, and the last kill was npcs[2] in group 1, carrying "pack".
			Assert.Equal(new object[] { 3, 1, npcs[2].gameObject, "pack" }, new[] { Arg(blox, "On Spawning", "npcCount"), Arg(blox, "On Killed NPC", "groupId"), Arg(blox, "On Killed NPC", "npc"), Arg(blox, "On Killed NPC", "npcData") });
			// A point whose wave an earlier master spawned doesn't spawn it again on the new master.
			GameObject linked = new GameObject("Linked");
			linked.AddComponent<PhotonView>();
			linked.AddComponent<PhotonSpawnPoint>().groups.Add(new PhotonSpawnPoint.Group { prefabs = { "Orc" } });
			// An NPC claiming spawnPointId 0 from this point marks its wave as already spawned, so
			// the new master sends no further Spawn.
			Npc(PhotonNetwork.player, "NPC|0|" + linked.GetComponent<PhotonView>().viewID);
			StandIn.RunFrame();
			Assert.Equal(3, PhotonStandIn.sent.Count(r => r.methodName == "Spawn"));
		}

		[Fact]
		public void CrowdManagerBatchedOrdersAndPerPlayerSync()
		{
			PhotonCrowdManager cm = Manager();
			// Orders are sent in batches every 0.5 s. After 0.25 s nothing has gone out; after 0.5
			// s the batch is sent.
			cm.sendRate = 0.5f;
			Join();
			Prefab("Orc", true);
			PhotonCrowdManager.SpawnNew("Orc", Vector3.zero, Quaternion.identity, null);
			PhotonNPC npc = Object.FindObjectsOfType<PhotonNPC>()[0];
			Actor actor = npc.GetComponent<Actor>();
			ActorAttribute mana = new ActorAttribute(50f);
			actor.actorClass.attributes.Add(mana);
			Skill slash = AddSkill(npc, "Slash");
			PhotonObject hero = Obj("Hero");
			PhotonCrowdManager.Order(OrderType.Move, npc.id, new Vector3(5, 0, 5), 3f);
			// Sets current mana to 20 and raises the maximum by 5, so mana.Value reads 55 after
			// the batch is received.
			PhotonCrowdManager.Order(OrderType.Attribute, npc.id, mana.id.ToString(), 20f, 5f);
			// Targets are sent as the prefabId string and resolved to the Targetable on the
			// receiving side.
			PhotonCrowdManager.Order(OrderType.Target, npc.id, hero.prefabId.ToString());
			PhotonCrowdManager.Order(OrderType.Skill, npc.id, "Slash");
			PhotonCrowdManager.Order(OrderType.Death, npc.id);
			StandIn.RunFrame(0.25f);
			Assert.Null(Sent("BulkOrders"));
			StandIn.RunFrame(0.25f);
			PhotonStandIn.Rpc rpc = Sent("BulkOrders");
			Assert.Equal(PhotonTargets.Others, rpc.target);
			// All five queued orders travel in one Hashtable to the other clients.
			Assert.Equal(5, ((Hashtable)rpc.parameters[0]).Count);
			// Replaying the batch on this client applies every order: the move, the attribute
			// change, the target, the queued skill and the death.
			Receive(rpc);
			NPCController c = npc.npcController;
			Assert.Equal(new Vector3(5, 0, 5), npc.transform.position);
			Assert.Equal(new object[] { 20f, 55f, hero.GetComponent<Targetable>(), slash, true }, new object[] { mana.ConsumableValue, mana.Value, c.target, actor.queuedSkill, actor.IsDead() });

			PhotonCrowdManager.Order(OrderType.Restore, npc.id);
			PhotonPlayer late = PhotonStandIn.AddPlayer("late");
			Assert.Equal(PhotonTargets.Others, Sent("BulkOrders").target); // orders queued when a player joins still reach every other client
			// The batch is not aimed at one player.
			Assert.Null(Sent("BulkOrders").targetPlayer);
			// The empty target string clears the NPC's target when the late player's copy is
			// synced, and the sync also sets current mana to 7 and level 3.
			PhotonCrowdManager.SyncOrder(late, npc.id, new Vector3(9, 0, 9), Quaternion.identity, new object[] { new object[] { mana.id.ToString(), 7f, 0f } }, 3, "", false, 2f, 90f, "", "");
			StandIn.RunFrame(0.5f);
			Receive(Sent("BulkOrders"));
			// The Restore order brings HP back to its full 100.
			Assert.Equal(100f, actor.actorClass.HP.ConsumableValue);
			Receive(Sent("BulkSync", late));
			Assert.Equal(new object[] { new Vector3(9, 0, 9), 3, 7f, null }, new object[] { c.moveTarget, actor.actorClass.currLevel, mana.ConsumableValue, c.target });
		}

		[Fact]
		public void NetworkedLootAndItems()
		{
			Manager();
			Join();
			LootAsset.Instance.lootTables.Add("Gold");
			LootAsset.Instance.dropped.Clear();
			PhotonObject chest = Obj("Chest");
			using (LogCapture log = new LogCapture())
			{
				// Only DropLoot logs a line; DropLootToPlayerBag adds a drop without logging.
				PhotonCrowdManager.DropLoot("Gold", Vector3.one, chest);
				PhotonCrowdManager.DropLootToPlayerBag("Gold", chest);
				Assert.Equal(new[] { "DropLoot from " + chest }, log.Lines);
			}
			Assert.Equal(PhotonTargets.All, Sent("DropLoot").target);
			// The source object travels as its prefabId string, sent to every client including
			// this one.
			Assert.Equal(new object[] { "Gold", Vector3.one, chest.prefabId.ToString() }, Sent("DropLoot").parameters);
			Assert.Equal(new[] { "Gold", "Gold" }, LootAsset.Instance.dropped);

			Item def = StandIn.NewAsset("Sword").AddComponent<Item>();
			ItemsAsset.Instance.items.Add(def);
			// The item is created on the ground locally, and DoCreateItem lets the other clients
			// build their own copy.
			Item item = PhotonCrowdManager.CreateItem(def.prefabId.ToString(), new Vector3(2, 0, 0), Vector3.forward, Quaternion.identity, false, false, 0);
			Assert.Equal(new object[] { new Vector3(2, 0, 0), Item.ItemLocation.Ground }, new object[] { item.transform.position, item.location });
			PhotonStandIn.Rpc rpc = Sent("DoCreateItem");
			Assert.Equal(PhotonTargets.Others, rpc.target);
			Receive(rpc);
			// Replaying DoCreateItem makes a second Sword at the same spot.
			Assert.Equal(2, Object.FindObjectsOfType<Item>().Count(i => i.prefabId == def.prefabId && i.transform.position == new Vector3(2, 0, 0)));
		}

		[Fact]
		public void NetworkedObjectRegistry()
		{
			Manager();
			// The Gate starts with id 7 and the Crate with no id. Both are registered before any
			// room exists.
			PhotonObject gate = Obj("Gate", 7), crate = Obj("Crate");
			string cratePrefab = crate.prefabId.ToString();
			Assert.Same(gate, PhotonObject.FindById(7));
			Assert.Same(crate, PhotonObject.FindInstanceById(cratePrefab));
			Join();
			// Joining gives the Crate the first free id, 0, and tells the other clients through
			// Identify.
			Assert.Equal(0, crate.id);
			Assert.Equal(PhotonTargets.Others, Sent("Identify").target);
			Assert.Equal(new object[] { 0, cratePrefab }, Sent("Identify").parameters);
			PhotonPlayer late = PhotonStandIn.AddPlayer("late");
			// The late joiner gets one Identify for each object: the Gate and the Crate.
			Assert.Equal(2, PhotonStandIn.sent.Count(r => r.methodName == "Identify" && late.Equals(r.targetPlayer)));

			// What the master's Identify and Remove do on another client.
			PhotonView view = PhotonCrowdManager.instance.photonView;
			// Identify finds the object by prefabId and gives it a new id.
			view.RPC("Identify", PhotonNetwork.player, 12, cratePrefab);
			Assert.Equal(12, crate.id);
			view.RPC("Remove", PhotonNetwork.player, 7, "");
			// Id 99 is unknown, so this Remove finds the Crate by its prefabId instead.
			view.RPC("Remove", PhotonNetwork.player, 99, cratePrefab);
			StandIn.RunFrame();
			Assert.True(gate == null && crate == null);
			Assert.Null(PhotonObject.FindById(7));
			Assert.False(PhotonObject.instances.ContainsKey(cratePrefab));
			// Each removal is buffered for other clients under the object's current id, 12 and not
			// the 99 it was removed with.
			Assert.Equal(new[] { 7, 12 }, PhotonStandIn.buffered.Where(r => r.methodName == "Remove" && r.target == PhotonTargets.OthersBuffered).Select(r => (int)r.parameters[0]).OrderBy(i => i));
		}

		[Fact]
		public void ObjectsGivenTheirIdInARoomAreFoundById()
		{
			Manager();
			Prefab("Chest", false);
			PhotonObject crate = Obj("Crate");
			Join();
			// Objects that existed before the join take ids first, so the Crate has 0 and the
			// Chest spawned after it has 1.
			PhotonCrowdManager.SpawnNew("Chest", Vector3.zero, Quaternion.identity, null);
			Assert.Equal(new object[] { crate, 1 }, new object[] { PhotonObject.FindById(0), PhotonObject.FindById(1)?.id });
			PhotonCrowdManager.instance.photonView.RPC("Identify", PhotonNetwork.player, 12, crate.prefabId.ToString());
			Assert.Same(crate, PhotonObject.FindById(12));
			PhotonObject hero = Obj("Hero");
			// An Identify with -1 does not register the Hero under that id.
			PhotonCrowdManager.instance.photonView.RPC("Identify", PhotonNetwork.player, -1, hero.prefabId.ToString());
			// A Remove whose id and prefabId match nothing leaves the other objects alone.
			PhotonCrowdManager.instance.photonView.RPC("Remove", PhotonNetwork.player, -1, "lamp-05");
			StandIn.RunFrame();
			Assert.True(hero != null && PhotonObject.FindById(-1) == null);
		}

		[Fact]
		public void NPCNetworkRoleAndRPCRelays()
		{
			Manager();
			Join("host");
			PhotonPlayer host = PhotonNetwork.masterClient;
			plyBlox blox;
			PhotonSpawnPoint sp = SpawnPoint(out blox);
			// The NPC is owned by the host, so on this client it is a remote copy with its
			// controller off.
			PhotonNPC npc = Npc(host, "NPC|3|" + sp.photonView.viewID);
			GameObject go = npc.gameObject;
			Assert.Equal(new object[] { sp, 3, go, false }, new object[] { npc.spawnPoint, npc.spawnPointId, Arg(blox, "On Spawned NPC", "npc"), npc.npcController.enabled });
			StandIn.RunFrame();
			// After a frame the remote copy is renamed, moved to layer 19 and placed under
			// "[Photon NPC's]".
			Assert.Equal(new object[] { "[Remote NPC] Orc", 19, "[Photon NPC's]", false }, new object[] { go.name, go.layer, go.transform.parent.name, npc.npcController.enabled });
			PhotonStandIn.RemovePlayer(host);
			// Once the host leaves, this client takes over the NPC: "[NPC] " is put in front of
			// the name and the controller is switched on.
			Assert.Equal(new object[] { "[NPC] [Remote NPC] Orc", true }, new object[] { go.name, npc.npcController.enabled });

			Actor actor = npc.GetComponent<Actor>();
			Skill slash = AddSkill(npc, "Slash");
			PhotonObject hero = Obj("Hero");
			PhotonView view = npc.photonView;
			view.RPC("DoSkill", PhotonTargets.All, "Slash");
			view.RPC("SetTarget", PhotonTargets.All, hero.prefabId.ToString());
			// Sets current HP to 30 and raises the maximum by 10, from 100 to 110.
			view.RPC("AttributeChange", PhotonTargets.All, actor.actorClass.HP.id.ToString(), 30f, 10f);
			view.RPC("LevelChange", PhotonTargets.All, 4);
			Assert.Equal(new object[] { slash, hero.GetComponent<Targetable>(), 30f, 110f, 4 }, new object[] { actor.queuedSkill, npc.npcController.target, actor.actorClass.HP.ConsumableValue, actor.actorClass.HP.Value, actor.actorClass.currLevel });
			// A full sync moves the NPC and sets its level. The null attribute list and the empty
			// target are taken without an error, and the empty target clears the target.
			view.RPC("CharacterSync", PhotonTargets.All, false, new Vector3(3, 0, 3), Quaternion.identity, null, 5, "", false, 1f, 1f, "", "");
			Assert.Equal(new object[] { new Vector3(3, 0, 3), 5, null }, new object[] { go.transform.position, actor.actorClass.currLevel, npc.npcController.target });
			Assert.Null(StandIn.lastException);
		}

		[Fact]
		public void MirrorEquippedItems()
		{
			Manager();
			PhotonPlayer me = Join();
			// Slot 0 is "Head" and slot 1 is "Hand".
			ItemsAsset.Instance.equipSlots = new List<string> { "Head", "Hand" };
			Item def = StandIn.NewAsset("Sword").AddComponent<Item>();
			// A plyBlox on the definition gives each created item a blox to hold local variables
			// such as "charges".
			def.gameObject.AddComponent<plyBlox>();
			ItemsAsset.Instance.items.Add(def);
			GameObject hero = Inactive("Hero", me);
			PhotonEquipmentSlots owner = hero.AddComponent<PhotonEquipmentSlots>();
			hero.SetActive(true);
			owner.items.Add(new EquippedItem { slot = 0, item = Item.CreateItem(def.prefabId, Item.ItemLocation.Equipped, Vector3.zero, Quaternion.identity) });
			StandIn.RunFrame();
			// A new equip is sent as the item's prefabId string and its slot index.
			PhotonStandIn.Rpc equip = Sent("DoEquip");
			Assert.Equal(new object[] { def.prefabId.ToString(), 0 }, equip.parameters);
			Item charged = Item.CreateItem(def.prefabId, Item.ItemLocation.Equipped, Vector3.zero, Quaternion.identity);
			charged.blox.SetLocalVarValue("charges", 3, true);
			owner.items.Add(new EquippedItem { slot = 1, item = charged });
			StandIn.RunFrame();
			PhotonPlayer late = PhotonStandIn.AddPlayer("late");
			PhotonStandIn.Rpc sync = Sent("SyncEquipment", late);
			// The late joiner's sync carries variable data only under "PI.1", the slot whose item
			// has the charges variable set.
			Assert.Equal(new object[] { "PI.1" }, ((Hashtable)sync.parameters[1]).Keys);

			GameObject other = Inactive("Remote", late);
			PhotonEquipmentSlots remote = other.AddComponent<PhotonEquipmentSlots>();
			other.SetActive(true);
			other.transform.position = new Vector3(0, 0, 4);
			GameObject hand = new GameObject("Hand");
			hand.tag = "EquipSlot Hand";
			hand.transform.parent = other.transform;
			hand.transform.position = new Vector3(0, 2, 0);
			// The remote character is owned by the late player, so its equipment component is
			// disabled here.
			Assert.False(remote.enabled);
			Receive(equip, other.GetComponent<PhotonView>());
			// Slot 0 ("Head") has no tagged child on the remote character, so the item goes under
			// "Equipped Items" at the character's position.
			Assert.Equal(new object[] { "Equipped Items", new Vector3(0, 0, 4) }, new object[] { remote.items[0].item.transform.parent.name, remote.items[0].item.transform.position });
			Receive(sync, other.GetComponent<PhotonView>());
			StandIn.RunFrame();
			Item mirrored = remote.items[1].item;
			// Slot 1 finds the child tagged "EquipSlot Hand" and attaches there, and the charges
			// value of 3 is carried across.
			Assert.Equal(new object[] { 2, hand.transform, new Vector3(0, 2, 0), 3 }, new object[] { remote.items.Count, mirrored.transform.parent, mirrored.transform.position, mirrored.blox.GetLocalVarValue("charges") });
			Assert.Equal(4, Object.FindObjectsOfType<Item>().Length);
			// Two items equipped in one frame are both sent.
			owner.items.Add(new EquippedItem { slot = 0, item = Item.CreateItem(def.prefabId, Item.ItemLocation.Equipped, Vector3.zero, Quaternion.identity) });
			owner.items.Add(new EquippedItem { slot = 1, item = Item.CreateItem(def.prefabId, Item.ItemLocation.Equipped, Vector3.zero, Quaternion.identity) });
			StandIn.RunFrame();
			// Two DoEquip RPCs were sent earlier and two more now, so the slots read 0, 1, 0, 1.
			Assert.Equal(new[] { 0, 1, 0, 1 }, PhotonStandIn.sent.Where(r => r.methodName == "DoEquip" && r.target == PhotonTargets.Others).Select(r => (int)r.parameters[1]));
		}

		[Fact]
		public void PhotonSetupAssets()
		{
			Manager();
			GameObject orc = StandIn.NewAsset("Orc"), wolf = StandIn.NewAsset("Wolf"), hero = StandIn.NewAsset("Hero"), def = StandIn.NewAsset("Default");
			PlayerManager.Instance.playerCharacters = new List<PlayerCharacterInfo>
			{
				new PlayerCharacterInfo { characterPrefab = hero, artPrefabs = { StandIn.NewAsset("HeroArt"), null, StandIn.NewAsset("Orc") } },
				new PlayerCharacterInfo { artPrefabs = { StandIn.NewAsset("Skipped") } }
			};
			PlayerManager.Instance.defaultPlayerFab = def;
			PhotonPrefabCacheManager m = new GameObject("Cache").AddComponent<PhotonPrefabCacheManager>();
			// Null entries in the list are skipped when the cache is filled.
			m.prefabs = new List<GameObject> { orc, null, wolf };
			StandIn.RunFrame();
			Assert.Equal("Photon Prefab Cache", m.gameObject.name);
			// The cache holds the default prefab, the character prefab, its non-null art, and the
			// listed prefabs. The second character has no prefab, so its "Skipped" art is left
			// out.
			Assert.Equal(new[] { "Default", "Hero", "HeroArt", "Orc", "Wolf" }, PhotonNetwork.PrefabCache.Keys.OrderBy(k => k));
			Assert.Equal(PhotonNetwork.PrefabCache, NetworkingPeer.PrefabCache);
			// The art asset also named "Orc" does not take the place of the listed orc prefab.
			Assert.Same(orc, PhotonNetwork.PrefabCache["Orc"]);

			GameGlobal.Instance.assets.RemoveAll(a => a is PhotonRaiseEventAsset);
			Object.Destroy(PhotonRaiseEventAsset.Instance);
			StandIn.RunFrame();
			PhotonRaiseEventAsset asset = ScriptableObject.CreateInstance<PhotonRaiseEventAsset>();
			asset.events.Add(new PhotonRaiseEventData { eventName = "Trade", eventCode = 3, eventDescription = "swap" });
			asset.events.Add(new PhotonRaiseEventData { eventName = "Trade", eventCode = 4 });
			asset.events.Add(new PhotonRaiseEventData { eventCode = 5 });
			GameGlobal.Instance.assets.Add(asset);
			// After the old one is destroyed, Instance returns the asset found in GameGlobal's
			// list.
			Assert.Same(asset, PhotonRaiseEventAsset.Instance);
			// Two definitions share the name "Trade", and the lookup returns the first one, with
			// code 3.
			PhotonRaiseEventData trade = asset.GetDefinition("Trade");
			PhotonRaiseEventData copy = trade.Copy();
			Assert.Equal(new object[] { "3. Trade", 3, "Trade", "swap", true }, new object[] { trade.ToString(), copy.eventCode, copy.eventName, copy.eventDescription, copy.IsValid() });
			Assert.True(asset.GetDefinition("") == null && asset.GetDefinition("Duel") == null);
			// An event without a name prints "-invalid-" and is not valid.
			Assert.Equal(new object[] { "-invalid-", false }, new object[] { asset.events[2].ToString(), asset.events[2].IsValid() });
		}

		[Fact]
		public void NetworkedDelayedOrSinkingDestroy()
		{
			Manager();
			PhotonPlayer me = Join();
			PhotonPlayer other = PhotonStandIn.AddPlayer("other");
			GameObject now = Destroyer(me, ObjectDestroyerHandler.DestroyMethod.Instant, 0f, 0f, 0f);
			GameObject later = Destroyer(me, ObjectDestroyerHandler.DestroyMethod.Instant, 0f, 0f, 1f);
			// Sinks 1.5 units at speed 1 after a 0.5 s delay: y reads 5 at 0.5 s, 4.5 at 1.0 s, 4
			// at 1.5 s, and the object is gone by 2.0 s, when it would reach 3.5.
			GameObject sink = Destroyer(me, ObjectDestroyerHandler.DestroyMethod.Sink, -1.5f, 1f, 0.5f);
			// Owned by another player, so this client never destroys it.
			GameObject theirs = Destroyer(other, ObjectDestroyerHandler.DestroyMethod.Instant, 0f, 0f, 0f);
			sink.transform.position = new Vector3(0, 5, 0);
			StandIn.RunFrame(0.5f);
			Assert.True(now == null && sink.transform.position.y == 5f);
			StandIn.RunFrame(0.5f);
			// With a 1 s delay the object still exists at 1.0 s and is gone by 1.5 s.
			Assert.True(later != null && sink.transform.position.y == 4.5f);
			StandIn.RunFrame(0.5f);
			Assert.True(later == null && sink.transform.position.y == 4f);
			StandIn.RunFrame(0.5f);
			Assert.True(sink == null && theirs != null);
		}

		static GameObject Destroyer(PhotonPlayer owner, ObjectDestroyerHandler.DestroyMethod method, float depth, float speed, float delay)
		{
			GameObject go = Inactive("Corpse", owner);
			// opt_a, opt_b and opt_c take the depth, speed and delay arguments.
			go.AddComponent<Driver>().handler = new PhotonObjectDestroyerHandler { method = method, opt_a = depth, opt_b = speed, opt_c = delay };
			go.SetActive(true);
			return go;
		}

		[Fact]
		public void FailedLootAndUnknownItemsOrObjectsAreLogged()
		{
			Manager();
			PhotonPlayer me = Join();
			PhotonPlayer other = PhotonStandIn.AddPlayer("other");
			ItemsAsset.Instance.equipSlots = new List<string> { "Head" };
			Item def = StandIn.NewAsset("Helm").AddComponent<Item>();
			ItemsAsset.Instance.items.Add(def);
			GameObject go = Inactive("Remote", other);
			PhotonEquipmentSlots slots = go.AddComponent<PhotonEquipmentSlots>();
			go.SetActive(true);
			using (LogCapture log = new LogCapture())
			{
				// An unknown table with a null source logs the source as empty and then the error.
				PhotonCrowdManager.DropLoot("Nothing", Vector3.zero, null);
				// An unknown prefabId is logged, but an unknown numeric id returns null without
				// logging.
				Assert.True(PhotonObject.FindInstanceById("ghost") == null && PhotonObject.FindById(42) == null);
				slots.DoEquip("no-such-item", 0);
				// Slot 9 is outside the one configured slot, so nothing is equipped and only a
				// warning is logged.
				slots.DoEquip(def.prefabId.ToString(), 9);
				Assert.Empty(slots.items);
				Assert.Equal(new[]
				{
					"DropLoot from ", "Error while trying to create loot drops.", "Could not find PhotonObject instance with id ghost",
					"Warning: [EquipmentSlots] Load error: Item definition could not be found.", "Warning: [EquipmentSlots] Load error: Equip slot 9 does not exist."
				}, log.Lines);
			}
		}
	}
}
