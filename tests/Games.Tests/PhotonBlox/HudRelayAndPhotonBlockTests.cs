/*
 * Tests for the character HUD and event-relay components and for the visual-script blocks built on
 * PhotonBlox and DiaQ. The tests drive frames with StandIn.RunFrame, fake the network with
 * PhotonStandIn and build script objects with the BloxScene helpers. Each test builds its own
 * actors, HUDs or blox and then checks UI values, event temp variables or logged lines. The static
 * state the tests share (the StandIn and PhotonStandIn resets, the PhotonObject lists and the
 * static UnityEvents) is cleared in the constructor, and the static listeners again in Dispose, so
 * earlier tests can't leak into later ones.
 */
using System;
using System.Collections.Generic;
using brimeNix;
using CustomBlox;
using cyveTra;
using DiaQ;
using Games.Tests.CyveTra;
using plyGame;
using PhotonBlox;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Games.Tests.BloxScene;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Games.Tests.PhotonBlox
{
	/// <summary>
	/// xUnit creates a new instance for each test, so the constructor runs before every test and
	/// Dispose after it.
	/// </summary>
	public class HudRelayAndPhotonBlockTests : IDisposable
	{
		/// <summary>
		/// Used with SendMessage so that a message with no receiver on the object does not raise an
		/// error.
		/// </summary>
		const SendMessageOptions Quiet = SendMessageOptions.DontRequireReceiver;

		public HudRelayAndPhotonBlockTests()
		{
			// Clears everything shared across tests before this one builds its scene: the StandIn
			// and PhotonStandIn resets, both PhotonObject lists and, through Dispose, the static
			// event listeners.
			StandIn.Reset();
			PhotonStandIn.Reset();
			PhotonObject.crowd.Clear();
			PhotonObject.instances.Clear();
			Dispose();
		}

		// Static events outlive the scene: drop the listeners of destroyed objects.
		public void Dispose()
		{
			HUDOwner.onCurrent.RemoveAllListeners();
			PhotonCharacter.onCurrentCharacter.RemoveAllListeners();
		}

		static Actor NewActor(string name, float hp)
		{
			Actor a = new GameObject(name).AddComponent<Actor>();
			// The actor's HP starts at the given value; tests later read HUD fill ratios against
			// this number.
			a.actorClass = new ActorClass { HP = new ActorAttribute(hp) };
			return a;
		}

		static T UI<T>(string name) where T : Component
		{
			return new GameObject(name).AddComponent<T>();
		}

		static Skill NewSkill(string name, float time)
		{
			// The execution timeout sets the cast length that the cast-bar test measures, and
			// screenName is the text the skill events and the cast bar show.
			return new Skill { executionTimeout = time, def = new BasicDefinition { screenName = name } };
		}

		/// <summary>
		/// Sets the three global colour variables on every call, so each HUD can pick its name
		/// colour by the actor's stance: black for the player, white for neutral, grey for hostile.
		/// </summary>
		static CharacterHUD NewHUD(Actor actor, bool showOnTarget, bool stay = false)
		{
			plyBloxGlobal.Instance.SetVarValue("PlayerColor", UnityEngine.Color.black);
			plyBloxGlobal.Instance.SetVarValue("NeutralColor", UnityEngine.Color.white);
			plyBloxGlobal.Instance.SetVarValue("HostileColor", UnityEngine.Color.grey);
			CharacterHUD hud = new GameObject("HUD").AddComponent<CharacterHUD>();
			hud.nameText = UI<Text>("Name");
			hud.levelText = UI<Text>("Level");
			hud.hpBar = UI<Slider>("HP");
			hud.offset = new Vector3(0, 2, 0);
			// The stay flag goes in fifth and showOnTarget seventh; the other flags are the same
			// for every HUD the helpers make.
			hud.Setup(actor, true, true, true, stay, true, showOnTarget, false);
			return hud;
		}

		static Actor NewHero()
		{
			// The Player component makes this actor the one whose HUD takes PlayerColor, and the
			// HUDOwner component lets the owner events fire for it.
			Actor hero = NewActor("Hero", 100f);
			hero.gameObject.AddComponent<Player>();
			hero.gameObject.AddComponent<HUDOwner>();
			return hero;
		}

		/// <summary>
		/// The orc is hostile, so its name turns grey while the hero's turns black. The HUD sits at
		/// the actor plus the offset: (0,0,10) + (0,2,0) = (0,2,10). HP 30 of 120 gives 0.25. At
		/// level 2 the 40 level bonus makes the maximum 160, so the bar reads 30/160. Moving the
		/// orc to z = 50 shrinks the HUD to zero scale.
		/// </summary>
		[Fact]
		public void FloatingActorHUD()
		{
			Actor hero = NewHero();
			Actor orc = NewActor("Orc", 120f);
			orc.statusTowardsPlayer = ActorStatus.Hostile;
			orc.actorClass.HP.levelBonus = 40f;
			orc.transform.position = new Vector3(0, 0, 10);
			CharacterHUD hud = NewHUD(orc, false);
			CharacterHUD own = NewHUD(hero, false);
			StandIn.RunFrame();
			Assert.Equal("[HUD] Orc", hud.name);
			Assert.Equal("Orc", hud.nameText.text);
			// currLevel is never set before this point, so "1" is the actor's starting level.
			Assert.Equal("1", hud.levelText.text);
			Assert.Equal(UnityEngine.Color.grey, hud.nameText.color);
			Assert.Equal(UnityEngine.Color.black, own.nameText.color);
			Assert.Equal(new Vector3(0, 2, 10), hud.transform.position);
			Assert.Equal(Vector3.one, hud.transform.localScale);
			orc.actorClass.HP.ConsumableValue = 30f;
			// The HP bar updates as soon as ConsumableValue is set, with no frame run in between.
			Assert.Equal(0.25f, hud.hpBar.value, 3);
			orc.actorClass.currLevel = 2;
			// The HUD reads the new level only when OnLevelChanged is sent; setting currLevel
			// alone does not refresh the text.
			orc.gameObject.SendMessage("OnLevelChanged", 2, Quiet);
			Assert.Equal("2", hud.levelText.text);
			Assert.Equal(30f / 160f, hud.hpBar.value, 3);
			orc.transform.position = new Vector3(0, 0, 50);
			StandIn.RunFrame();
			// The HUD is hidden by scaling to zero, not by deactivating it.
			Assert.Equal(Vector3.zero, hud.transform.localScale);
			Assert.Null(StandIn.lastException);
		}

		/// <summary>
		/// After the orc moves to (4,0,0), the following HUD sits at (4,2,0) with its offset
		/// applied, while the HUD made with stay set keeps its position at the origin.
		/// </summary>
		[Fact]
		public void CharacterHUDFollowsItsActorUnlessToldToStay()
		{
			Actor orc = NewActor("Orc", 120f);
			CharacterHUD follows = NewHUD(orc, false), stays = NewHUD(orc, false, true);
			StandIn.RunFrame();
			orc.transform.position = new Vector3(4, 0, 0);
			StandIn.RunFrame();
			Assert.Equal(new[] { new Vector3(4, 2, 0), Vector3.zero }, new[] { follows.transform.position, stays.transform.position });
		}

		/// <summary>
		/// The expected list fixes the order of events. The NPC's onActorReady fires first because
		/// its HUDOwner is added first. The hero then becomes the current owner before its own
		/// ready event. After that come the skill, target select and clear, level, death at HP 0
		/// and restore at HP 100.
		/// </summary>
		[Fact]
		public void ActorEventsAsUnityEventsAndTheCurrentOwner()
		{
			List<string> seen = new List<string>();
			// The listener reads HUDOwner.current when it fires, so the log records which owner
			// was current at that moment.
			HUDOwner.onCurrent.AddListener(() => seen.Add("current " + HUDOwner.current.name));
			Actor npc = NewActor("Npc", 50f);
			npc.gameObject.AddComponent<HUDOwner>().onActorReady.AddListener(a => seen.Add("ready " + a.name));
			Actor hero = NewActor("Hero", 100f);
			Player player = hero.gameObject.AddComponent<Player>();
			HUDOwner h = hero.gameObject.AddComponent<HUDOwner>();
			h.onActorReady.AddListener(a => seen.Add("ready " + a.name));
			h.onUseSkill.AddListener(s => seen.Add("skill " + s.def.screenName));
			h.onTargetSelected.AddListener(t => seen.Add("target " + t.name));
			h.onTargetCleared.AddListener(t => seen.Add("cleared " + t.name));
			h.onLevelUp.AddListener(l => seen.Add("level " + l));
			h.onDead.AddListener(a => seen.Add("dead " + a.name));
			h.onRestore.AddListener(a => seen.Add("restored " + a.name));
			StandIn.RunFrame();
			// The skill event is checked only after the next frame, once the queued skill has been
			// picked up for execution.
			hero.QueueSkillForExecution(NewSkill("Heal", 1f));
			StandIn.RunFrame();
			player.SelectTarget(npc.gameObject);
			// Selecting null passes the previously selected NPC to onTargetCleared.
			player.SelectTarget(null);
			hero.gameObject.SendMessage("OnLevelChanged", 3, Quiet);
			// Setting HP to 0 and back to full fires onDead and then onRestore, with no frame run
			// between them.
			hero.actorClass.HP.ConsumableValue = 0f;
			hero.actorClass.HP.ConsumableValue = 100f;
			Assert.Same(h, HUDOwner.current);
			Assert.Equal(new[] { "ready Npc", "current Hero", "ready Hero", "skill Heal", "target Npc", "cleared Npc", "level 3", "dead Hero", "restored Hero" }, seen);
		}

		/// <summary>
		/// Mana 20 of 50 gives a slider value of 0.4 and the text "20 / 50". Clear unbinds, so
		/// setting 10 changes neither the label nor the listener, and Init itself does not call the
		/// listener. For XP with 150 points, the test expects a maximum of 200 at level 1 (0.75)
		/// and 300 at level 2 (0.5).
		/// </summary>
		[Fact]
		public void BindAnActorAttributeToASliderAndLabel()
		{
			Actor a = NewActor("Hero", 100f);
			ActorAttribute mana = new ActorAttribute(50f);
			a.actorClass.attributes.Add(mana);
			a.actorClass.XP.baseValue = 150f;
			// The binding finds its attribute by id on the actor passed to Init.
			CharacterAttribute bind = new CharacterAttribute { id = mana.id, slider = UI<Slider>("Bar"), text = UI<Text>("Label") };
			List<float> heard = new List<float>();
			bind.onAttributeChange.AddListener(at => heard.Add(at.ConsumableValue));
			bind.Init(a);
			Assert.Equal("50 / 50", bind.text.text);
			mana.ConsumableValue = 20f;
			Assert.Equal(0.4f, bind.slider.value, 3);
			Assert.Equal("20 / 50", bind.text.text);
			bind.Clear();
			mana.ConsumableValue = 10f;
			Assert.Equal("20 / 50", bind.text.text);
			Assert.Equal(new[] { 20f }, heard);

			CharacterAttribute xp = new CharacterAttribute { id = a.actorClass.XP.id, slider = UI<Slider>("XP"), text = UI<Text>("XPLabel"), format = "{0}/{1} XP" };
			xp.Init(a);
			Assert.Equal("150/200 XP", xp.text.text);
			Assert.Equal(0.75f, xp.slider.value, 3);
			a.actorClass.currLevel = 2;
			// UpdateLevel recomputes the XP maximum after currLevel has already been changed on
			// the class.
			xp.UpdateLevel(2);
			Assert.Equal("150/300 XP", xp.text.text);
			Assert.Equal(0.5f, xp.slider.value, 3);
		}

		/// <summary>
		/// The hero gets a PhotonView owned by the local player, so its PhotonCharacter becomes
		/// current and the hero becomes the player's TagObject. The 0.5 s Blink leaves the bar
		/// hidden. With the 2 s Fireball, the first 0.5 s frame shows the bar, and two more frames
		/// bring it to 1.0/2.0 = 0.5. The bar fills after two further frames, then fades over 0.5
		/// s, reaching 0.5 alpha after 0.25 s. A death during a cast hides the bar, and destroying
		/// the hero clears TagObject.
		/// </summary>
		[Fact]
		public void SkillCastBar()
		{
			PhotonStandIn.JoinRoom("Room", "Me");
			SkillExecution cast = new GameObject("Cast").AddComponent<SkillExecution>();
			cast.bar = UI<Slider>("Bar");
			cast.skillName = UI<Text>("Name");
			// The CanvasGroup is expected to exist already on the Cast object, since the test adds
			// none itself.
			CanvasGroup group = cast.GetComponent<CanvasGroup>();
			Actor hero = NewActor("Hero", 100f);
			hero.gameObject.AddComponent<PhotonView>().ownerId = PhotonNetwork.player.ID;
			PhotonCharacter ch = hero.gameObject.AddComponent<PhotonCharacter>();
			StandIn.RunFrame();
			Assert.Same(ch, PhotonCharacter.current);
			Assert.Same(hero.gameObject, PhotonNetwork.player.TagObject);
			hero.QueueSkillForExecution(NewSkill("Blink", 0.5f));
			StandIn.RunFrame();
			Assert.Equal(0f, group.alpha);
			hero.QueueSkillForExecution(NewSkill("Fireball", 2f));
			// The cast is picked up on this frame, so progress is counted from here: 1.5 s of
			// frames later the bar reads 0.5, not 0.75.
			StandIn.RunFrame(0.5f);
			Assert.Equal("Casting: Fireball", cast.skillName.text);
			Assert.Equal(1f, group.alpha);
			StandIn.RunFrame(0.5f);
			StandIn.RunFrame(0.5f);
			Assert.Equal(0.5f, cast.bar.value, 3);
			StandIn.RunFrame(0.5f);
			StandIn.RunFrame(0.5f);
			Assert.Equal(1f, cast.bar.value);
			StandIn.RunFrame(0.25f);
			Assert.Equal(0.5f, group.alpha, 3);
			StandIn.RunFrame(0.25f);
			Assert.Equal(0f, group.alpha);
			hero.QueueSkillForExecution(NewSkill("Fireball", 2f));
			StandIn.RunFrame(0.5f);
			Assert.Equal(1f, group.alpha);
			// HP 0 kills the hero mid-cast, and after two 0.5 s frames the bar is fully faded.
			hero.actorClass.HP.ConsumableValue = 0f;
			StandIn.RunFrame(0.5f);
			StandIn.RunFrame(0.5f);
			Assert.Equal(0f, group.alpha);
			UnityEngine.Object.Destroy(hero.gameObject);
			StandIn.RunFrame();
			Assert.Null(PhotonNetwork.player.TagObject);
		}

		[Fact]
		public void OnLevelWasLoadedEvents()
		{
			// Arena is at build index 3, which is the level number the event receives.
			StandIn.buildScenes = new[] { "MainMenu", "Help", "Options", "Arena" };
			// The Keep event runs DontDestroyOnLoadObject, so this blox survives the scene load
			// while the other blox is destroyed.
			plyBlox blox = Make(Handled("CustomBlox.MonoHandler", "On Level Was Loaded", Mark()), Event("Keep", Block<DontDestroyOnLoadObject_plyBlock>()));
			blox.RunEvent("Keep");
			plyBlox other = Make(Handled("CustomBlox.MonoHandler", "On Something Else"));
			// A MonoHandler whose blox has only an event it does not handle stays disabled.
			Assert.False(other.GetComponent<MonoHandler>().enabled);
			using (LogCapture log = new LogCapture())
			{
				SceneManager.LoadScene("Nowhere");
				// Loading a scene that is not in buildScenes logs this exact error and does not
				// load anything.
				Assert.Equal(new[] { "Error: Scene 'Nowhere' couldn't be loaded because it has not been added to the build settings" }, log.Lines);
			}
			SceneManager.LoadScene("Arena");
			StandIn.RunFrame();
			plyEvent ev = blox.GetEvent("On Level Was Loaded");
			// The event runs after the frame that follows LoadScene and stores the index in the
			// "level" temp variable.
			Assert.Equal(3, ev.GetTempVarValue("level"));
			Assert.Equal(true, ev.GetTempVarValue("ran"));
			Assert.True(blox.GetComponent<MonoHandler>().enabled);
			Assert.True(blox != null && other == null);
		}

		[Fact]
		public void TimerCountdownEvents()
		{
			// Both "[Timer]Boss" and "Boss[Timer]" receive the Boss countdown; "[Timer]Wave" gets
			// nothing. A countdown for Dragon, which has no event, is simply passed over. After
			// StateChanged, a new Boss countdown no longer reaches the event, which keeps 5.
			plyBlox blox = Make(Handled("CustomBlox.TimeHandler", "[Timer]Boss", Mark()), Handled("CustomBlox.TimeHandler", "Boss[Timer]"), Handled("CustomBlox.TimeHandler", "[Timer]Wave"));
			TimeHandler timer = blox.GetComponent<TimeHandler>();
			Assert.True(timer.enabled);
			timer.OnCountDown("Boss", 5);
			Assert.Equal(5, blox.GetEvent("[Timer]Boss").GetTempVarValue("countDown"));
			Assert.Equal(true, blox.GetEvent("[Timer]Boss").GetTempVarValue("ran"));
			Assert.Equal(5, blox.GetEvent("Boss[Timer]").GetTempVarValue("countDown"));
			Assert.Null(blox.GetEvent("[Timer]Wave").GetTempVarValue("countDown"));
			timer.OnCountDown("Dragon", 1);
			timer.StateChanged();
			timer.OnCountDown("Boss", 2);
			Assert.Equal(5, blox.GetEvent("[Timer]Boss").GetTempVarValue("countDown"));
		}

		// A DiaQ engine whose graph "Talk" starts with a dialogue node of three responses.
		static plyGraphManager Dialogue()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			// The dialogue node holds three responses at indexes 0 to 2, which the response-text
			// blocks below check against.
			GraphScene.Author(prefab, "Talk", new DiaQNode_Dlg { dialogueText = "Halt! Who goes there?", responses = new[] { "A foe", "A friend", "Nobody" } });
			plyGraphManager m = GraphScene.Play(prefab);
			// The test expects DiaQEngine.Instance to point at this manager once the engine is
			// added to it.
			m.gameObject.AddComponent<DiaQEngine>();
			return m;
		}

		static DiaQ_DlgResTxt_plyBlock ResponseText(int index)
		{
			// Index is the zero-based response slot, so 1 selects "A friend".
			return Block<DiaQ_DlgResTxt_plyBlock>(b => b.idx = Int(index));
		}

		[Fact]
		public void DialogueStateBlocks()
		{
			plyGraphManager m = Dialogue();
			Assert.Same(m, DiaQEngine.Instance.graphManager);
			// Before BeginGraph and a frame, the active-graph block returns null.
			Assert.Null(Eval(Block<DiaQ_ActiveGraph_plyBlock>()));
			m.BeginGraph(m.GetGraphByName("Talk"));
			StandIn.RunFrame();
			Assert.Same(m.GetGraphByName("Talk"), Eval(Block<DiaQ_ActiveGraph_plyBlock>()));
			Assert.Same(m.NodeWaitingForData(), Eval(Block<DiaQ_ActiveNode_plyBlock>()));
			// While the graph waits on the dialogue node, the active-node block returns that node,
			// and the text, count and response blocks read from it.
			Assert.IsType<DiaQNode_Dlg>(m.NodeWaitingForData());
			Assert.Equal("Halt! Who goes there?", Eval(Block<DiaQ_DlgText_plyBlock>()));
			Assert.Equal(3, Eval(Block<DiaQ_DlgResCnt_plyBlock>()));
			Assert.Equal("A friend", Eval(ResponseText(1)));
		}

		[Fact]
		public void NetworkAndRoomStatisticsBlocks()
		{
			using (LogCapture log = new LogCapture())
			{
				// Before any room is joined the ping block logs a warning and stops the event, so
				// the Mark after it never sets "ran".
				plyBlox blox = Make(Event("Ping", Block<PhotonGetPing>(), Mark()));
				blox.RunEvent("Ping");
				Assert.Null(blox.GetEvent("Ping").GetTempVarValue("ran"));
				Assert.Equal(new[] { "Warning: PhotonNetwork.player is not yet defined" }, log.Lines);
			}
			// Outside a room, the current-room block returns null even when its value field is
			// already set.
			Assert.Null(Eval(Block<PhotonCurrentRoomObject>(b => b.value = "stale")));
			Assert.Equal(0, Eval(Block<PhotonCountOfPlayersInRoom>()));
			// Three players in one room give 3 players, 3 in rooms and 1 room.
			PhotonStandIn.JoinRoom("Arena", "Me", "Ann", "Bob");
			PhotonStandIn.ping = 42;
			Assert.Equal(3, Eval(Block<PhotonCountPlayers>()));
			Assert.Equal(3, Eval(Block<PhotonCountPlayersInRooms>()));
			Assert.Equal(1, Eval(Block<PhotonCountRooms>()));
			Assert.Equal(3, Eval(Block<PhotonCountOfPlayersInRoom>()));
			Assert.Equal("Arena", Eval(Block<PhotonCurrentRoomObject>()));
			Assert.Equal(42, Eval(Block<PhotonGetPing>()));
		}

		static GameObject Owned(string name, PhotonPlayer owner)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<PhotonView>().ownerId = owner.ID;
			return go;
		}

		/// <summary>
		/// The test treats PhotonPlayer.Find(1) as Ann. The name block accepts a player directly or
		/// a GameObject whose PhotonView that player owns, and returns null for an object with no
		/// view. With no player given, it reads the local player, "Me".
		/// </summary>
		[Fact]
		public void PlayerNPCAndHashtableLookups()
		{
			PhotonStandIn.JoinRoom("Room", "Me", "Ann");
			PhotonPlayer ann = PhotonPlayer.Find(1);
			Assert.Same(PhotonNetwork.player, Eval(Block<PhotonGetLocalPlayer>()));
			Assert.Same(ann, Eval(Block<PhotonGetPlayerById>(b => b.id = Int(1))));
			Assert.Equal("Me", Eval(Block<PhotonGetPlayerName>()));
			Assert.Equal("Ann", Eval(Block<PhotonGetPlayerName>(b => b.p = Any(ann))));
			Assert.Equal("Ann", Eval(Block<PhotonGetPlayerName>(b => b.p = Object(Owned("Ship", ann)))));
			Assert.Null(Eval(Block<PhotonGetPlayerName>(b => b.p = Object(new GameObject("Rock")))));

			GameObject wolf = new GameObject("Wolf");
			// The object stays inactive while its components are added, so the NPC id is 7 before
			// the object is switched on; the lookup by id then finds it, and id 8 finds nothing.
			wolf.SetActive(false);
			wolf.AddComponent<NPCController>();
			PhotonNPC npc = wolf.AddComponent<PhotonNPC>();
			npc.id = 7;
			wolf.SetActive(true);
			Assert.Same(npc, Eval(Block<PhotonGetNPCById>(b => b.id = Int(7))));
			Assert.Null(Eval(Block<PhotonGetNPCById>(b => b.id = Int(8))));
			// With no explicit target, the id block reads the GameObject passed as the context of
			// Eval.
			Assert.Equal(7, Eval(Block<PhotonGetNPCId>(), wolf));

			// The Hashtable is looked up by name among the event arguments, and "hp" is read from
			// it into the "result" temp variable.
			SetTempVar_plyBlock get = SetTemp("result", Block<PhotonGetHashtable>(h => { h.name = String("props"); h.key = String("hp"); }));
			plyBlox blox = Make(Event("Get", get));
			blox.RunEvent("Get", new plyEventArg("props", new Hashtable { { "hp", 5 } }));
			Assert.Equal(5, blox.GetEvent("Get").GetTempVarValue("result"));
		}

		/// <summary>
		/// Before a room is joined, a view owned by ID 1 counts as mine. Inside a room, only views
		/// owned by the local player do. The crowd-managed character, which has no view, does not
		/// count as mine while Ann is present but does once she is removed.
		/// </summary>
		[Fact]
		public void PhotonViewBlocks()
		{
			GameObject crowd = new GameObject("Crowd");
			crowd.AddComponent<PhotonCharacter>().useCrowdManager = true;
			GameObject other = new GameObject("Other");
			other.AddComponent<PhotonView>().ownerId = 1;
			Assert.Equal(true, Eval(Block<PhotonViewIsMine>(b => b.go = Object(other))));
			PhotonStandIn.JoinRoom("Room", "Me", "Ann");
			GameObject own = Owned("Own", PhotonNetwork.player);
			PhotonView view = own.GetComponent<PhotonView>();
			Assert.Same(view, Eval(Block<PhotonViewObject>(), own));
			// The "from" input takes priority over the context object, so the block reports the
			// other object and its owner.
			Assert.Same(other, Eval(Block<PhotonViewGameObject>(b => b.from = Object(other)), own));
			Assert.Equal(PhotonPlayer.Find(1), Eval(Block<PhotonViewOwner>(b => b.from = Object(other)), own));
			Assert.Equal(true, Eval(Block<PhotonViewIsMine>(), own));
			Assert.Equal(false, Eval(Block<PhotonViewIsMine>(b => b.go = Object(other)), own));
			Assert.Equal(false, Eval(Block<PhotonViewIsMine>(), crowd));
			PhotonStandIn.RemovePlayer(PhotonPlayer.Find(1));
			Assert.Equal(true, Eval(Block<PhotonViewIsMine>(), crowd));
		}

		const string Serializer = "PhotonBlox.PhotonSerializationHandler";

		/// <summary>
		/// Gives the object a controller and a living actor with HP 10, then makes a Serialize
		/// event that runs the agent-sync block.
		/// </summary>
		static plyBlox Synched(GameObject go)
		{
			go.AddComponent<CharacterControllerBase>();
			go.AddComponent<Actor>().actorClass = new ActorClass { HP = new ActorAttribute(10f) };
			return Make(go, Handled(Serializer, "Serialize", Block<PhotonSynchAgent>()));
		}

		/// <summary>
		/// Writing sends the agent's destination on the first frame and null on the next, when it
		/// is unchanged. On a remote copy, the first value received moves the transform directly
		/// and later values only set moveTarget. Once the actor is dead, a received value moves the
		/// transform again.
		/// </summary>
		[Fact]
		public void SyncANavMeshAgentsDestination()
		{
			PhotonStandIn.JoinRoom("Room", "Me", "Ann");
			GameObject hero = Owned("Hero", PhotonNetwork.player);
			NavMeshAgent agent = hero.AddComponent<NavMeshAgent>();
			agent.destination = new Vector3(5, 0, 5);
			plyEvent writer = Synched(hero).GetEvent("Serialize");
			Func<object[]> written = () => ((PhotonStream)writer.GetTempVarValue("stream")).ToArray();
			StandIn.RunFrame();
			Assert.Equal(new object[] { new Vector3(5, 0, 5) }, written());
			StandIn.RunFrame();
			Assert.Equal(new object[] { null }, written()); // an unchanged destination still takes its place in the stream

			GameObject remote = Owned("Remote", PhotonPlayer.Find(1));
			Synched(remote);
			// Feeds a reading stream that holds one position to the handler, as a serialize call
			// from Ann would.
			Action<GameObject, Vector3> receive = (go, v) => go.GetComponent<PhotonSerializationHandler>().OnPhotonSerializeView(new PhotonStream(false, new object[] { v }), new PhotonMessageInfo(PhotonPlayer.Find(1), 0, go.GetComponent<PhotonView>()));
			receive(remote, new Vector3(1, 0, 1));
			Assert.Equal(new Vector3(1, 0, 1), remote.transform.position);
			receive(remote, new Vector3(3, 0, 3));
			// The second position does not move the transform but becomes the controller's move
			// target.
			Assert.Equal(new Vector3(1, 0, 1), remote.transform.position);
			Assert.Equal(new Vector3(3, 0, 3), remote.GetComponent<CharacterControllerBase>().moveTarget);
			// With HP at 0 the next received position moves the transform directly, as the first
			// one did.
			remote.GetComponent<Actor>().actorClass.HP.ConsumableValue = 0f;
			receive(remote, new Vector3(7, 0, 7));
			Assert.Equal(new Vector3(7, 0, 7), remote.transform.position);

			// The description asks for a nav agent and a controller only: an object without an Actor moves too.
			GameObject cart = Owned("Cart", PhotonPlayer.Find(1));
			cart.AddComponent<CharacterControllerBase>();
			Make(cart, Handled(Serializer, "Serialize", Block<PhotonSynchAgent>()));
			receive(cart, new Vector3(1, 0, 1));
			receive(cart, new Vector3(2, 0, 2));
			Assert.Equal(new Vector3(2, 0, 2), cart.GetComponent<CharacterControllerBase>().moveTarget);
		}

		/// <summary>
		/// Adding the serialization handler makes the relay the only observed component and sets
		/// the view to UnreliableOnChange. When the owner writes, the event gets isWriting true,
		/// the stream, the view, the local player as sender and a timeStamp equal to the 0.5 s
		/// frame that was run.
		/// </summary>
		[Fact]
		public void SerializeViewRelay()
		{
			PhotonStandIn.JoinRoom("Room", "Me");
			GameObject go = Owned("Ship", PhotonNetwork.player);
			PhotonView view = go.GetComponent<PhotonView>();
			plyBlox blox = Make(go, Handled(Serializer, "Serialize", Mark()));
			PhotonSerializationHandler relay = go.GetComponent<PhotonSerializationHandler>();
			Assert.Equal(new Component[] { relay }, view.ObservedComponents);
			Assert.Equal(ViewSynchronization.UnreliableOnChange, view.synchronization);
			StandIn.RunFrame(0.5f);
			plyEvent ev = blox.GetEvent("Serialize");
			Assert.Equal(true, ev.GetTempVarValue("ran"));
			Assert.Equal(true, ev.GetTempVarValue("isWriting"));
			Assert.Equal(false, ev.GetTempVarValue("isReading"));
			Assert.IsType<PhotonStream>(ev.GetTempVarValue("stream"));
			Assert.Same(view, ev.GetTempVarValue("view"));
			Assert.Same(PhotonNetwork.player, ev.GetTempVarValue("sender"));
			Assert.Equal(0.5, ev.GetTempVarValue("timeStamp"));
		}

		[Fact]
		public void MissingHashtableOrKeyLogsAnErrorAndStops()
		{
			// Each case gives a Hashtable name, a key and the one error expected. An unknown name
			// and an unknown key each log an error and stop the event before Mark sets "ran".
			foreach (string[] c in new[] { new[] { "nope", "hp", "Error: Name for Hashtable is undefined on Blox (brimeNix.plyBlox)" }, new[] { "props", "mp", "Error: Could not found the key: mp in Hashtable: props." } })
			{
				PhotonGetHashtable get = Block<PhotonGetHashtable>(b => { b.name = String(c[0]); b.key = String(c[1]); });
				plyBlox blox = Make(Event("Get", get, Mark()));
				using (LogCapture log = new LogCapture())
				{
					blox.RunEvent("Get", new plyEventArg("props", new Hashtable { { "hp", 5 } }));
					Assert.Equal(new[] { c[2] }, log.Lines);
				}
				Assert.Null(blox.GetEvent("Get").GetTempVarValue("ran"));
			}
		}

		[Fact]
		public void DialogueResponseIndexMustFitTheNode()
		{
			plyGraphManager m = Dialogue();
			m.BeginGraph(m.GetGraphByName("Talk"));
			StandIn.RunFrame();
			using (LogCapture log = new LogCapture())
			{
				plyBlox ask = Make(Event("Ask", ResponseText(3), Mark()));
				// The log order shows that the missing index is reported when Make builds the
				// blox, before either event runs. When it runs, the unset block is skipped with an
				// error but the event continues, whereas an out-of-range index stops the Ask
				// event.
				plyBlox unset = Make(Event("Unset", Block<DiaQ_DlgResTxt_plyBlock>(), Mark()));
				ask.RunEvent("Ask");
				unset.RunEvent("Unset");
				Assert.Null(ask.GetEvent("Ask").GetTempVarValue("ran"));
				Assert.Equal(true, unset.GetEvent("Unset").GetTempVarValue("ran"));
				Assert.Equal(new[]
				{
					"Error: [Blox] [Unset] [DiaQ_DlgResTxt_plyBlock] Response index must be set",
					"Error: [Blox] [Ask] [DiaQ_DlgResTxt_plyBlock] The given response index is not valid for this dialogue node: 3",
					"Error: [Blox] [Unset] [DiaQ_DlgResTxt_plyBlock] The block is invalid and was not run."
				}, log.Lines);
			}
		}

		/// <summary>
		/// The wolf's HUD, made with showOnTarget set, stays at zero scale until its actor is
		/// targeted and hides again when another target is chosen. The orc's HUD hides on the frame
		/// after HP reaches 0 and returns as soon as HP is restored, without a frame.
		/// </summary>
		[Fact]
		public void CharacterHUDHidesOnDeathAndReturnsOnRestore()
		{
			Actor hero = NewHero();
			Actor orc = NewActor("Orc", 120f);
			CharacterHUD hud = NewHUD(orc, false);
			CharacterHUD picked = NewHUD(NewActor("Wolf", 30f), true);
			StandIn.RunFrame();
			StandIn.RunFrame();
			Assert.Equal(Vector3.one, hud.transform.localScale);
			Assert.Equal(Vector3.zero, picked.transform.localScale);
			orc.actorClass.HP.ConsumableValue = 0f;
			StandIn.RunFrame();
			Assert.Equal(Vector3.zero, hud.transform.localScale);
			orc.actorClass.HP.ConsumableValue = 120f;
			Assert.Equal(Vector3.one, hud.transform.localScale);
			Player.Instance.SelectTarget(picked.target.gameObject);
			StandIn.RunFrame();
			Assert.Equal(Vector3.one, picked.transform.localScale);
			Player.Instance.SelectTarget(orc.gameObject);
			StandIn.RunFrame();
			Assert.Equal(Vector3.zero, picked.transform.localScale);
			Assert.Null(StandIn.lastException);
		}

		[Fact]
		public void CharacterHUDWithoutNameTextAndAfterItIsDestroyed()
		{
			Actor hero = NewHero();
			CharacterHUD gone = NewHUD(NewActor("Orc", 120f), false);
			// This HUD has no name, level or HP widgets assigned; running frames must not throw,
			// and with showOnTarget set and no target chosen it stays hidden.
			CharacterHUD bare = new GameObject("HUD").AddComponent<CharacterHUD>();
			bare.Setup(NewActor("Wolf", 30f), true, true, true, false, true, true, false);
			StandIn.RunFrame();
			StandIn.RunFrame();
			Assert.Null(StandIn.lastException);
			Assert.Equal(Vector3.zero, bare.transform.localScale);
			// After its GameObject is destroyed, the HUD must ignore a later OnActorReady from the
			// hero, so the colour set by hand stays as it is.
			UnityEngine.Object.Destroy(gone.gameObject);
			StandIn.RunFrame();
			Color left = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			gone.nameText.color = left;
			hero.gameObject.SendMessage("OnActorReady", Quiet);
			Assert.Equal(left, gone.nameText.color);
		}
	}
}
