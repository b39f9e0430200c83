/*
 * Exercises the Rune Arena game manager and several small PhotonBlox helpers by building scenes in
 * code and stepping them with StandIn.RunFrame. Arena and Character assemble a three-slot board,
 * six choice circles, a symbol log and eight spells, and Choose queues a player's pick in the Blox
 * "Players" list. The tests then drive the manager directly or through plyBlox blocks built by
 * BloxScene. Expected values come from traced frame timing: fades reach full alpha after one
 * second, and the log keeps SymbolLogMaxLines lines of three symbols each.
 */
using System.Collections.Generic;
using System.Linq;
using brimeNix;
using ExitGames.Client.GUI;
using PhotonBlox;
using plyGame;
using RuneArena;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests.PhotonBlox
{
	public class RuneArenaAndMiscTests
	{
		/// <summary>
		/// Every 0/1 triple, ordered so that entry i spells the bits of i (entry 5 is 1,0,1);
		/// passed to GetSpell they cover all eight spells, and line i of the randomizer log is
		/// checked against entry i.
		/// </summary>
		static readonly int[][] Triples = { new[] { 0, 0, 0 }, new[] { 0, 0, 1 }, new[] { 0, 1, 0 }, new[] { 0, 1, 1 }, new[] { 1, 0, 0 }, new[] { 1, 0, 1 }, new[] { 1, 1, 0 }, new[] { 1, 1, 1 } };

		// The Rune Arena scene: three slots, six clear circles (the first left lit), a symbol log (ref at (0,100), 40 wide, separation (10,5)) and eight spells "S0".."S7".
		static GameManager Arena()
		{
			StandIn.Reset();
			PhotonStandIn.Reset();
			GameObject go = new GameObject("GameManager");
			go.AddComponent<plyBlox>();
			GameManager gm = go.AddComponent<GameManager>();
			gm.slots = Enumerable.Range(0, 3).Select(i => new GameObject("Slot" + i)).ToList();
			gm.circles = Enumerable.Range(0, 6).Select(i => new GameObject("Circle" + i)).ToList();
			gm.circles.ForEach(c => { c.SetActive(c.name == "Circle0"); c.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0); c.AddComponent<CircleAlpha>(); });
			gm.SymbolsSprites = new List<Sprite> { new Sprite(), new Sprite() };
			gm.SymbolsLogPrefab = StandIn.NewAsset("Symbol").AddComponent<LogSymbol>();
			gm.SymbolsLogRef = new GameObject("SymbolRef").AddComponent<LogSymbol>();
			gm.SymbolsLogRef.ImageRef.rectTransform.anchoredPosition = new Vector2(0, 100);
			gm.SymbolsLogRef.ImageRef.rectTransform.sizeDelta = new Vector2(40, 40);
			gm.SymbolsLogRef.transform.SetParent(new GameObject("Log").AddComponent<RectTransform>(), false);
			gm.LogSymbolSeparation = new Vector2(10, 5);
			gm.SymbolLogMaxLines = 2;
			// Spell i acts from slot i % 3 onto slot (i + 1) % 3 with action "S" + i, so spell 4
			// goes from slot 1 to slot 2 as "S4"; these actions match the skill names Character
			// gives.
			gm._spells = Enumerable.Range(0, 8).Select(i => new Spell { Effects = new List<Effect> { new Effect { SourceIndex = i % 3, TargetIndex = (i + 1) % 3, Action = "S" + i } } }).ToList();
			// A plain frame and then a one-second frame let the manager start up;
			// MatchSetupAndReset expects no circle lit afterwards, not even Circle0.
			StandIn.RunFrame();
			StandIn.RunFrame(1f);
			return gm;
		}

		// A player's character in a slot, owned by the Photon player, knowing the skills "S0".."S7".
		static Actor Character(GameManager gm, int slot, PhotonPlayer owner)
		{
			GameObject go = new GameObject("P" + owner.ID);
			go.AddComponent<PhotonView>().ownerId = owner.ID;
			Actor actor = go.AddComponent<Actor>();
			actor.actorClass = new ActorClass { HP = new ActorAttribute(100f) };
			go.AddComponent<CharacterControllerBase>();
			// Skill screenName values equal the spell actions, which is how ResolveATurnIntoASpell
			// checks that a resolved spell queued the right skill.
			go.AddComponent<PhotonCharacter>().skills = Enumerable.Range(0, 8).Select(i => new Skill { def = new BasicDefinition { screenName = "S" + i } }).ToList();
			// Being a child of a slot object is what places a character in that slot;
			// ChoicesFromSlotsPastTheCountAndOutsideTheSlots moves one to a bench to take it out
			// again.
			go.transform.SetParent(gm.slots[slot].transform, false);
			return actor;
		}

		/// <summary>
		/// Queues one player's 0 or 1 pick as a dictionary holding "Selection" and the player's
		/// GameObject; consecutive calls build one turn, ApplyCurrentChoices reads it, and the
		/// tests expect the list empty afterwards.
		/// </summary>
		static void Choose(GameManager gm, int selection, Actor player)
		{
			gm.Blox.CreateList("Players");
			gm.Blox.AddToList("Players", new Dictionary<string, object> { { "Selection", selection }, { "Player", player.gameObject } });
		}

		static LogSymbol[] Symbols()
		{
			return Object.FindObjectsOfType<LogSymbol>();
		}

		/// <summary>
		/// Indices of the lit circles; in these tests the lit circle is slot × 2 + choice, so slot
		/// 1 choosing 1 lights circle 3.
		/// </summary>
		static int[] ActiveCircles(GameManager gm)
		{
			return Enumerable.Range(0, 6).Where(i => gm.circles[i].activeSelf).ToArray();
		}

		[Fact]
		public void MatchSetupAndReset()
		{
			GameManager gm = Arena();
			Assert.Empty(ActiveCircles(gm));
			Assert.Equal(gm.slots.Cast<object>(), gm.Blox.GetList("Slots"));
			// Three reads of NextSlotavailable hand out each slot once in some order, so the
			// values are sorted before comparing.
			Assert.Equal(new[] { 0, 1, 2 }, new[] { gm.NextSlotavailable, gm.NextSlotavailable, gm.NextSlotavailable }.OrderBy(i => i));
			Assert.Equal(GameConfig.Instance.MusicVolumeRatio, AudioController.categoryVolumes["Music"]);
			Assert.Equal(GameConfig.Instance.SfxVolumeRatio, AudioController.categoryVolumes["SFX"]);
			Assert.Equal(GameConfig.Instance.SpeechVolumeRatio, AudioController.categoryVolumes["Voices"]);
			// GetSpell maps each triple to a spell; eight distinct results show the mapping is one
			// to one before the restart.
			Spell[] before = Triples.Select(t => gm.GetSpell(t)).ToArray();
			Assert.Equal(8, before.Distinct().Count());
			// Each of the eight GetSpell calls added a line of three symbols; after 60 frames the
			// log holds SymbolLogMaxLines = 2 lines, so 2 × 3 = 6 symbols.
			for (int i = 0; i < 60; i++) StandIn.RunFrame();
			Assert.Equal(6, Symbols().Length);
			plyBlox blox = BloxScene.Make(BloxScene.Event("Restart", BloxScene.Block<RestartMatch>()), BloxScene.Event("Shuffle", BloxScene.Block<SuffleSlots>()), BloxScene.Event("ResetLog", BloxScene.Block<ResetLog>()));
			// Lighting circle 1 first shows that ResetLog clears the symbols and choicesLog but
			// leaves the circles alone.
			gm.ApplyCurrentChoiceCircle(0, 1);
			gm.choicesLog.Add(new[] { 1, 1, 1 });
			blox.RunEvent("ResetLog");
			StandIn.RunFrame();
			Assert.Empty(Symbols());
			Assert.Empty(gm.choicesLog);
			Assert.Equal(new[] { 1 }, ActiveCircles(gm));
			gm.GetSpell(1, 1, 1);
			gm.choicesLog.Add(new[] { 1, 1, 1 });
			// Restart clears the symbols, the choice log and every circle, and deals the spells
			// out again, so the triple-to-spell mapping differs from before.
			blox.RunEvent("Restart");
			StandIn.RunFrame();
			Assert.Empty(Symbols());
			Assert.Empty(gm.choicesLog);
			Assert.Empty(ActiveCircles(gm));
			Assert.NotEqual(before, Triples.Select(t => gm.GetSpell(t)));
			// Shuffling the slots still yields a permutation of 0..2 from NextSlotavailable.
			blox.RunEvent("Shuffle");
			Assert.Equal(new[] { 0, 1, 2 }, new[] { gm.NextSlotavailable, gm.NextSlotavailable, gm.NextSlotavailable }.OrderBy(i => i));
		}

		[Fact]
		public void SlotPlayerAndWinnerQueries()
		{
			GameManager gm = Arena();
			// Joins a room with the local player and two others; ann is ID 1, and the slot-1 query
			// below shows the local player as ID 3.
			PhotonStandIn.JoinRoom("arena", "me", "ann", "bob");
			// Four evaluations of GetNextAvailableSlot: the first three give each slot once, and
			// the fourth wraps round to the first one's slot.
			int[] next = Enumerable.Range(0, 4).Select(i => (int)BloxScene.Eval(BloxScene.Block<GetNextAvailableSlot>())).ToArray();
			Assert.Equal(new[] { 0, 1, 2 }, next.Take(3).OrderBy(i => i));
			Assert.Equal(next[0], next[3]);
			Actor ann = Character(gm, 0, PhotonPlayer.Find(1));
			Actor me = Character(gm, 1, PhotonNetwork.player);
			StandIn.RunFrame();
			plyBlox q = BloxScene.Make(BloxScene.Event("Q", BloxScene.SetTemp("id", BloxScene.Block<GetPlayerFromSlot>())));
			List<object> ids = new List<object>();
			// The expected IDs 1, 3, 3, 2, 1 trace the slots: ann's 1 from slot 0, the local 3
			// from slot 1, 3 again while slot 2 is empty, owner 2 once an object fills slot 2
			// before the fourth run, then 1 from slot 0.
			for (int i = 0; i < 5; i++)
			{
				if (i == 3)
				{
					GameObject bob = new GameObject("Bob");
					bob.AddComponent<PhotonView>().ownerId = 2;
					bob.transform.SetParent(gm.slots[2].transform, false);
				}
				q.RunEvent("Q");
				ids.Add(q.GetEvent("Q").GetTempVarValue("id"));
			}
			Assert.Equal(new object[] { 1, 3, 3, 2, 1 }, ids);
			// A frame after spawning, the local player's TagObject points at its own character.
			Assert.Same(me.gameObject, PhotonNetwork.player.TagObject);
			// GetWinner gives 3 while both characters live, ann's 1 once the local character's HP
			// reaches 0, and -1 once neither is alive.
			Assert.Equal(3, BloxScene.Eval(BloxScene.Block<GetWinner>()));
			me.actorClass.HP.ConsumableValue = 0;
			Assert.Equal(1, BloxScene.Eval(BloxScene.Block<GetWinner>()));
			ann.actorClass.HP.ConsumableValue = 0;
			Assert.Equal(-1, BloxScene.Eval(BloxScene.Block<GetWinner>()));
		}

		[Fact]
		public void ChoiceCircles()
		{
			GameManager gm = Arena();
			plyBlox blox = BloxScene.Make(BloxScene.Event("Apply", BloxScene.Block<ApplyChoiceCircles>(b => { b.slot = BloxScene.Int(1); b.choice = BloxScene.Int(1); })), BloxScene.Event("Reset", BloxScene.Block<ResetCircles>()));
			// Slot 1 with choice 1 lights circle 3, which then fades in at one alpha unit per
			// second: 0.5 after half a second, clamped to 1 after 1.1 s.
			blox.RunEvent("Apply");
			Assert.Equal(new[] { 3 }, ActiveCircles(gm));
			SpriteRenderer sr = gm.circles[3].GetComponent<SpriteRenderer>();
			StandIn.RunFrame(0.5f);
			Assert.Equal(0.5f, sr.color.a, 0.01f);
			StandIn.RunFrame(0.6f);
			Assert.Equal(1f, sr.color.a);
			blox.RunEvent("Reset");
			Assert.Empty(ActiveCircles(gm));
			// With slot and choice left unset, the block lights circle 0, the slot-0, choice-0
			// circle.
			BloxScene.Run(BloxScene.Block<ApplyChoiceCircles>());
			Assert.Equal(new[] { 0 }, ActiveCircles(gm));
		}

		[Fact]
		public void ResolveATurnIntoASpell()
		{
			GameManager gm = Arena();
			PhotonStandIn.JoinRoom("arena", "me", "ann", "bob");
			Actor[] chars = Enumerable.Range(0, 3).Select(i => Character(gm, i, PhotonNetwork.playerList[i])).ToArray();
			StandIn.RunFrame();
			// Records each triple's action before any turn is applied; the randomizer's first pass
			// must still list these, so applying turns does not reshuffle the spells.
			string[] first = Triples.Select(t => gm.GetSpell(t).Effects[0].Action).ToArray();
			// The picks below, read in slot order, form the triple 0,1,1, so this is the spell the
			// turn must resolve.
			Effect e = gm.GetSpell(0, 1, 1).Effects[0];
			Choose(gm, 1, chars[2]);
			Choose(gm, 0, chars[0]);
			Choose(gm, 1, chars[1]);
			// The choices were given out of slot order, and the log stores them by slot as 0,1,1;
			// the spell's source character then has the effect's skill queued, its target set to
			// the target slot's character, and hint_DoNotMove on.
			gm.ApplyCurrentChoices();
			Assert.Equal(new[] { 0, 1, 1 }, gm.choicesLog.Last());
			Actor source = chars[e.SourceIndex];
			Assert.Equal(e.Action, source.queuedSkill.def.screenName);
			Assert.Same(chars[e.TargetIndex], source.GetComponent<CharacterControllerBase>().target);
			Assert.True(source.GetComponent<CharacterControllerBase>().hint_DoNotMove);
			Assert.Empty(gm.Blox.GetList("Players"));
			// Two players in the last two slots fill the turn in slot order.
			Choose(gm, 0, chars[2]);
			Choose(gm, 1, chars[1]);
			gm.ApplyCurrentChoices();
			// Slot 1 picked 1 and slot 2 picked 0.
			Assert.Equal(new[] { 1, 0 }, gm.choicesLog.Last());
			// SpellsRandomaizerTest logs eight lines for the current mapping, a header, then eight
			// more after reshuffling, 17 lines in all.
			using (LogCapture log = new LogCapture())
			{
				new GameObject("Test").AddComponent<SpellsRandomaizerTest>();
				StandIn.RunFrame();
				StandIn.RunFrame();
				string[] lines = log.Lines;
				Assert.Equal(17, lines.Length);
				Assert.Equal("***************TEST 2*************************", lines[8]);
				for (int i = 0; i < 8; i++)
				{
					string t = string.Join(",", Triples[i]);
					Assert.StartsWith(t + "  Action->" + first[i] + " Source->", lines[i]);
					Assert.StartsWith(t + "  Action->S", lines[i + 9]);
				}
				// Characters 7 to 16 of a line such as "0,0,0  Action->S3 ..." are "Action->S3",
				// so eight distinct slices mean the reshuffled mapping still gives each triple its
				// own spell.
				Assert.Equal(8, lines.Skip(9).Select(l => l.Substring(7, 10)).Distinct().Count());
			}
		}

		[Fact]
		public void ChoiceSymbolLog()
		{
			GameManager gm = Arena();
			Transform log = GameObject.Find("Log").transform;
			// Each GetSpell call appends a line of three symbols, so three calls give nine after
			// the 30 frames.
			gm.GetSpell(0, 1, 1);
			gm.GetSpell(1, 0, 0);
			gm.GetSpell(1, 1, 0);
			for (int i = 0; i < 30; i++) StandIn.RunFrame();
			LogSymbol[] rows = Symbols();
			Assert.Equal(9, rows.Length);
			LogSymbol s = rows.Single(x => x.LineIndex == 1 && x.ImageRef.rectTransform.anchoredPosition.x == 60);
			Assert.Equal(new Vector2(60, 75), s.ImageRef.rectTransform.anchoredPosition);
			Assert.Same(gm.SymbolsSprites[0], s.ImageRef.sprite);
			Assert.Same(log, s.transform.parent);
			// Thirty frames are enough for every new symbol to fade in past 0.85 alpha.
			Assert.All(rows, x => Assert.True(x.ImageRef.color.a > 0.85f));
			gm.GetSpell(0, 0, 1);
			for (int i = 0; i < 120; i++) StandIn.RunFrame();
			rows = Symbols();
			Assert.Equal(new[] { 2, 2, 2, 3, 3, 3 }, rows.Select(x => x.LineIndex).OrderBy(i => i));
			Assert.All(rows.Where(x => x.LineIndex == 2), x => Assert.InRange(x.ImageRef.rectTransform.anchoredPosition.y, 74.9f, 75.1f));
			Assert.All(rows.Where(x => x.LineIndex == 3), x => Assert.Equal(50f, x.ImageRef.rectTransform.anchoredPosition.y));
		}

		[Fact]
		public void SetThePlayersAnimatorFlag()
		{
			StandIn.Reset();
			GameObject hero = new GameObject("Hero") { tag = "Player" };
			Animator anim = hero.AddComponent<Animator>();
			Collider heroCollider = hero.AddComponent<Collider>();
			AnimacionScript ui = new GameObject("UI").AddComponent<AnimacionScript>();
			GameObject trigger = new GameObject("Trigger");
			trigger.AddComponent<AnimateTest>();
			Collider rock = new GameObject("Rock").AddComponent<Collider>();
			StandIn.RunFrame();
			// AnimacionCaminar sets "AnimateX" on the hero's animator; the flag is then cleared so
			// the trigger's effect can be seen on its own.
			ui.AnimacionCaminar();
			Assert.True(anim.GetBool("AnimateX"));
			anim.SetBool("AnimateX", false);
			using (LogCapture log = new LogCapture())
			{
				// A collider that is not the hero's logs the first line and leaves the flag off;
				// the hero's collider logs its name line and the last line and sets the flag.
				trigger.SendMessage("OnTriggerEnter", rock, SendMessageOptions.RequireReceiver);
				Assert.False(anim.GetBool("AnimateX"));
				trigger.SendMessage("OnTriggerEnter", heroCollider, SendMessageOptions.RequireReceiver);
				Assert.Equal(new[] { "no funciona", "AQUI Hero", "funciona" }, log.Lines);
			}
			Assert.True(anim.GetBool("AnimateX"));
		}

		[Fact]
		public void DecorativeMotionAndFades()
		{
			StandIn.Reset();
			Rotator rot = new GameObject("Rune").AddComponent<Rotator>();
			// After three half-second frames: 1.5 s × 60°/s = 90° about z; the texture's y offset
			// is 1.5 × 0.5 = 0.75 regardless of the starting 0.9, while x keeps 0.3; the circle's
			// alpha reaches 0.5 at half a second and stays clamped at 1.
			rot.RotateSpeed = 60f;
			GameObject floor = new GameObject("Floor");
			floor.AddComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.3f, 0.9f));
			floor.AddComponent<ScrollingTexture>().scrollSpeed = 0.5f;
			GameObject circle = new GameObject("Circle");
			SpriteRenderer sr = circle.AddComponent<SpriteRenderer>();
			sr.color = new Color(1, 1, 1, 0);
			circle.AddComponent<CircleAlpha>();
			StandIn.RunFrame(0.5f);
			Assert.Equal(0.5f, sr.color.a, 0.01f);
			StandIn.RunFrame(0.5f);
			StandIn.RunFrame(0.5f);
			Assert.Equal(90f, rot.transform.localEulerAngles.z, 0.01f);
			Assert.Equal(new Vector2(0.3f, 0.75f), floor.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
			Assert.Equal(1f, sr.color.a);
			// Hiding the circle drops its alpha to 0; one more half second brings the offset to
			// 2.0 × 0.5 = 1.0, which wraps to 0.
			circle.SetActive(false);
			StandIn.RunFrame(0.5f);
			Assert.Equal(0f, sr.color.a);
			Assert.Equal(0f, floor.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y, 0.001f);
		}

		[Fact]
		public void ACircleHiddenMidFadeStaysClearAndFadesInWhenLit()
		{
			GameManager gm = Arena();
			SpriteRenderer sr = gm.circles[0].GetComponent<SpriteRenderer>();
			// Circle0 starts active but is hidden at startup with alpha still 0; lighting it for
			// slot 0, choice 0 fades it in from 0, reaching 0.5 after half a second.
			Assert.Equal(0f, sr.color.a);
			gm.ApplyCurrentChoiceCircle(0, 0);
			StandIn.RunFrame(0.5f);
			Assert.Equal(0.5f, sr.color.a, 0.01f);
		}

		[Fact]
		public void SetAnImagesSpriteBlock()
		{
			StandIn.Reset();
			Sprite sprite = new Sprite();
			GameObject self = new GameObject("Icon");
			Image icon = self.AddComponent<Image>();
			Image other = new GameObject("Other").AddComponent<Image>();
			other.sprite = new Sprite();
			UnityObject_Value val = BloxScene.Block<UnityObject_Value>(v => v.value = sprite);
			// Self leaves target unset, so the block sets the sprite of the Image on the blox's
			// own object; Clear gives no value and empties the target's sprite; ByImage names the
			// Image component itself as the target.
			plyBlox blox = BloxScene.Make(self,
				BloxScene.Event("Self", BloxScene.Block<uGUI_SetSprite_plyBlock>(b => b.val = val)),
				BloxScene.Event("Clear", BloxScene.Block<uGUI_SetSprite_plyBlock>(b => b.target = BloxScene.Object(other.gameObject))),
				BloxScene.Event("ByImage", BloxScene.Block<uGUI_SetSprite_plyBlock>(b => { b.target = BloxScene.Any(other); b.val = BloxScene.Block<UnityObject_Value>(v => v.value = sprite); })));
			blox.RunEvent("Self");
			Assert.Same(sprite, icon.sprite);
			blox.RunEvent("Clear");
			Assert.Null(other.sprite);
			blox.RunEvent("ByImage");
			Assert.Same(sprite, other.sprite);
			Sprite next = new Sprite();
			// The target is read from the local variable on each run, so changing "to" between
			// runs sends the second set to the other image.
			plyBlox moving = BloxScene.Make(BloxScene.Event("Set", BloxScene.Block<uGUI_SetSprite_plyBlock>(b => { b.target = BloxScene.Local("to"); b.val = BloxScene.Block<UnityObject_Value>(v => v.value = next); })));
			moving.SetLocalVarValue("to", icon.gameObject);
			moving.RunEvent("Set");
			moving.SetLocalVarValue("to", other.gameObject);
			moving.RunEvent("Set");
			Assert.Same(next, other.sprite);
		}

		/// <summary>
		/// A FriendInfo whose name, online flag and room are set directly for the ToString and
		/// IsInRoom checks.
		/// </summary>
		sealed class Friend : FriendInfo
		{
			public Friend(string name, bool online, string room)
			{
				Name = name;
				IsOnline = online;
				Room = room;
			}
		}

		[Fact]
		public void SmallHelpers()
		{
			StandIn.Reset();
			DestroyListener door = new GameObject("Door").AddComponent<DestroyListener>();
			int raised = 0;
			door.onDestroy.AddListener(() => raised++);
			Object.Destroy(door.gameObject);
			StandIn.RunFrame();
			door.onDestroy.Invoke();
			Assert.Equal(1, raised);
			// Draw sets Gizmos.color to the given color.
			GizmoTypeDrawer.Draw(Vector3.zero, GizmoType.WireSphere, new Color(1, 0, 0, 1), 2f);
			Assert.Equal(new Color(1, 0, 0, 1), Gizmos.color);
			// ToString writes the name, a tab and " is: ", then offline when not online, playing
			// when online with a room, and on master when online with an empty room.
			Assert.Equal("ann\t is: offline", new Friend("ann", false, "Arena").ToString());
			Assert.Equal("bob\t is: playing", new Friend("bob", true, "Arena").ToString());
			Assert.True(new Friend("bob", true, "Arena").IsInRoom);
			Assert.Equal("cy\t is: on master", new Friend("cy", true, "").ToString());
			GameObject parent = new GameObject("Parent");
			GameObject child = new GameObject("Child");
			child.transform.SetParent(parent.transform, false);
			// GetActive follows the hierarchy: the child reads as inactive once its parent is
			// turned off, though its own active flag is untouched.
			Assert.True(child.GetActive());
			parent.SetActive(false);
			Assert.False(child.GetActive());
		}

		[Fact]
		public void SetSpriteOnATargetWithoutImage()
		{
			StandIn.Reset();
			GameObject plain = new GameObject("Plain");
			// stopAllOnError is off, yet the failed set still keeps the following "after" block
			// from logging; a string target is rejected as an invalid component rather than looked
			// up.
			uGUI_SetSprite_plyBlock set = BloxScene.Block<uGUI_SetSprite_plyBlock>(b => { b.target = BloxScene.Object(plain); b.val = BloxScene.Block<UnityObject_Value>(v => v.value = new Sprite()); b.stopAllOnError = false; });
			plyBlox blox = BloxScene.Make(BloxScene.Event("Set", set, BloxScene.Block<Debug_plyBlock>(b => b.label = "after")));
			plyBlox bad = BloxScene.Make(BloxScene.Event("Bad", BloxScene.Block<uGUI_SetSprite_plyBlock>(b => b.target = BloxScene.String("icon"))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Set");
				bad.RunEvent("Bad");
				Assert.Equal(new[] { "Error: [Blox] [Set] [uGUI_SetSprite_plyBlock] The component could not be found on the target object.", "Error: [Blox] [Bad] [uGUI_SetSprite_plyBlock] The specified component is not valid." }, log.Lines);
			}
			// The Image is looked up on each run, so adding it later lets the same event set the
			// sprite and reach the "after" block.
			Image late = plain.AddComponent<Image>();
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Set");
				Assert.Equal(new[] { "after" }, log.Lines);
			}
			Assert.NotNull(late.sprite);
		}

		[Fact]
		public void ChoicesFromSlotsPastTheCountAndOutsideTheSlots()
		{
			GameManager gm = Arena();
			PhotonStandIn.JoinRoom("arena", "me", "ann");
			// Every spell now acts from slot 0 onto slot 2, so whichever spell is chosen is queued
			// on a.
			gm._spells.ForEach(s => s.Effects[0] = new Effect { SourceIndex = 0, TargetIndex = 2, Action = s.Effects[0].Action });
			Actor a = Character(gm, 0, PhotonNetwork.playerList[0]);
			Actor b = Character(gm, 2, PhotonNetwork.playerList[1]);
			StandIn.RunFrame();
			Choose(gm, 0, a);
			Choose(gm, 1, b);
			// Two choices are logged as [0, 1], and the spell queued is the one keyed 0,1,1.
			gm.ApplyCurrentChoices();
			Assert.Equal(new[] { 0, 1 }, gm.choicesLog.Last());
			Assert.Equal(gm.GetSpell(0, 1, 1).Effects[0].Action, a.queuedSkill.def.screenName);
			// Moving b out of every slot makes the next apply log "Not found!" and record b's 1
			// before a's 0.
			b.transform.SetParent(new GameObject("Bench").transform, false);
			Choose(gm, 0, a);
			Choose(gm, 1, b);
			using (LogCapture log = new LogCapture())
			{
				gm.ApplyCurrentChoices();
				Assert.Contains("Error: Not found!", log.Lines);
			}
			Assert.Equal(new[] { 1, 0 }, gm.choicesLog.Last());
		}

		[Fact]
		public void DestroyListenerOutsidePlayAndGizmoOfNoShape()
		{
			StandIn.Reset();
			DestroyListener door = new GameObject("Door").AddComponent<DestroyListener>();
			int raised = 0;
			door.onDestroy.AddListener(() => raised++);
			// With isPlaying false, destroying the object raises no onDestroy.
			StandIn.isPlaying = false;
			Object.Destroy(door.gameObject);
			StandIn.RunFrame();
			Assert.Equal(0, raised);
			// 9 names no GizmoType member, and Draw still sets the color.
			GizmoTypeDrawer.Draw(Vector3.zero, (GizmoType)9, new Color(0, 0, 1, 1), 1f);
			Assert.Equal(new Color(0, 0, 1, 1), Gizmos.color);
			Assert.False(new Friend("ann", false, "Arena").IsInRoom);
		}
	}
}
