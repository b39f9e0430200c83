/*
 * Tests for the menu, options, splash, music and scoreboard components and for the input handler
 * that stops UI clicks from reaching the game. Most tests start with Fresh and make a
 * MenuSoundsPlayer through the Player helper, and volumes are checked as products of the
 * GameConfig ratios and each clip's own volume. Scene changes, quit requests, drawn text and
 * one-shot sounds are read back from StandIn after frames are run. The scoreboard tests join a
 * room through PhotonStandIn, set player and room custom properties and check the rows,
 * placeholders and texts the board builds under each faction column.
 */
using System;
using System.Collections.Generic;
using BrainCloud;
using GameWrapper;
using LoadSaveBlox_BrainCloud;
using plyGame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Games.Tests.PhotonBlox.ScreenAndMenuTests;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Games.Tests.PhotonBlox
{
	public class MenuAndRoomTests
	{
		/// <summary>
		/// Sets all three volume ratios in GameConfig before the player exists, so later one-shots
		/// and music are scaled by them.
		/// </summary>
		static MenuSoundsPlayer Player(float sfx, float music = 1f, float speech = 1f)
		{
			GameConfig.Instance.SfxVolumeRatio = sfx;
			GameConfig.Instance.MusicVolumeRatio = music;
			GameConfig.Instance.SpeechVolumeRatio = speech;
			GameObject go = new GameObject("MenuSounds");
			MenuSoundsPlayer p = go.AddComponent<MenuSoundsPlayer>();
			// One-shots go through this child AudioSource; music plays on the AudioSource of the
			// MenuSoundsPlayer object itself.
			p.SfxPlayer = Child<AudioSource>(go, "Sfx");
			p.SelectionSound = new AudioClip();
			p.BackSound = new AudioClip();
			return p;
		}

		[Fact]
		public void MainMenu()
		{
			Fresh();
			MenuSoundsPlayer p = Player(0.5f);
			p.DefaultFxVolume = 0.8f;
			AudioSource music = p.GetComponent<AudioSource>();
			music.Play();
			GameWrapper.MainMenu menu = new GameObject("Menu").AddComponent<GameWrapper.MainMenu>();
			menu.PlayButtonScene = "Arena";
			menu.OnPlayButtonClicked();
			Assert.Same(p.SelectionSound, p.SfxPlayer.lastOneShot);
			// The selection sound plays at the SFX ratio times DefaultFxVolume: 0.5 × 0.8 = 0.4.
			Assert.Equal(0.4f, p.SfxPlayer.lastOneShotVolume, 4);
			Assert.False(music.isPlaying);
			StandIn.RunFrame();
			Assert.Equal("Arena", StandIn.loadedScene);
			// The menu is gone after the scene change while the sound player remains, and the
			// Help, Options and Credits buttons then reach it from new menus.
			Assert.True(menu == null && p != null);
			Action<GameWrapper.MainMenu>[] clicks = { m => m.OnHelpButtonClicked(), m => m.OnOptionsButtonClicked(), m => m.OnCreditsButtonClicked() };
			string[] scenes = { "Help", "Options", "Credits" };
			for (int i = 0; i < clicks.Length; i++)
			{
				p.SfxPlayer.lastOneShot = null;
				clicks[i](new GameObject("Menu").AddComponent<GameWrapper.MainMenu>());
				StandIn.RunFrame();
				Assert.Same(p.SelectionSound, p.SfxPlayer.lastOneShot);
				Assert.Equal(scenes[i], StandIn.loadedScene);
			}
			Assert.False(StandIn.quitRequested);
			new GameObject("Menu").AddComponent<GameWrapper.MainMenu>().OnQuitButtonClicked();
			Assert.True(StandIn.quitRequested);
		}

		/// <summary>
		/// Adds a child control named after the option and tags it with an OptionSelection for that
		/// option, so selecting the control tells the options screen which option is active.
		/// </summary>
		static T Control<T>(GameObject parent, OptionSelection.Names name) where T : Component
		{
			T c = Child<T>(parent, name.ToString());
			c.gameObject.AddComponent<OptionSelection>().OptionName = name;
			return c;
		}

		[Fact]
		public void OptionsScreen()
		{
			Fresh();
			MenuSoundsPlayer p = Player(1f);
			GameConfig.Instance.HelpEnabled = true;
			GameObject go = new GameObject("Options");
			// The object stays inactive while the fields are wired, so the Options component
			// starts with all its controls assigned.
			go.SetActive(false);
			Options o = go.AddComponent<Options>();
			o.FXs = Control<Slider>(go, OptionSelection.Names.Fx);
			o.Music = Control<Slider>(go, OptionSelection.Names.Music);
			o.Speech = Control<Slider>(go, OptionSelection.Names.Speech);
			o.HelpEnabled = Control<Toggle>(go, OptionSelection.Names.Help);
			o.Quit = Control<Button>(go, OptionSelection.Names.Quit);
			o.TestFxClip = new AudioClip();
			o.TestFxDelay = 1f;
			o.TestFxVolume = 0.8f;
			go.SetActive(true);
			StandIn.RunFrame(0.1f);
			// After one frame the controls show the stored settings: FX at 1 and Help on.
			Assert.Equal(1f, o.FXs.value);
			Assert.True(o.HelpEnabled.isOn);
			o.OnFxValueChanged(0.5f);
			o.OnMusicValueChanged(0.3f);
			o.OnSpeechValueChanged(0.25f);
			o.OnHelpEnabledToggle(false);
			// A music change is applied straight to the music source's volume.
			Assert.Equal(0.3f, p.GetComponent<AudioSource>().volume);
			// Selecting the FX slider repeats the test clip about every second (TestFxDelay 1),
			// each time at the new FX ratio times TestFxVolume: 0.5 × 0.8 = 0.4.
			o.FXs.GetComponent<OptionSelection>().OnSelect(null);
			AudioSource sfx = p.SfxPlayer;
			for (int i = 0; i < 2; i++)
			{
				sfx.lastOneShot = null;
				Frames(1.2f);
				Assert.Same(o.TestFxClip, sfx.lastOneShot);
				Assert.Equal(0.4f, sfx.lastOneShotVolume, 4);
			}
			// Selecting the Quit button stops the test clip repeating.
			o.Quit.GetComponent<OptionSelection>().OnSelect(null);
			sfx.lastOneShot = null;
			Frames(1.2f);
			Assert.Null(sfx.lastOneShot);
			o.OnQuitButtonClicked();
			Assert.Same(p.BackSound, sfx.lastOneShot);
			// Quitting saves each value under its own PlayerPrefs key, with Help stored as 0 or 1,
			// and returns to MainMenu after one frame.
			Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume", 1f));
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("SfxVolume", 1f));
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("SpeechVolume", 1f));
			Assert.Equal(0, PlayerPrefs.GetInt("HelpEnabled", 1));
			StandIn.RunFrame();
			Assert.Equal("MainMenu", StandIn.loadedScene);
		}

		[Fact]
		public void SplashScreen()
		{
			Fresh();
			MenuSoundsPlayer p = Player(0.5f);
			Splash s = new GameObject("Splash").AddComponent<Splash>();
			s.StartSound = new AudioClip();
			StandIn.RunFrame(0.1f);
			Assert.Null(p.SfxPlayer.lastOneShot);
			// The StartSound plays only once the Start button is pressed, at the SFX ratio 0.5
			// with no other factor here.
			Input.SetButton("Start", true, true);
			StandIn.RunFrame(0.1f);
			Assert.Same(s.StartSound, p.SfxPlayer.lastOneShot);
			Assert.Equal(0.5f, p.SfxPlayer.lastOneShotVolume);
			p.SfxPlayer.lastOneShot = null;
			// The bootstrap scene is not loaded at 0.8 s after the press but is by 1.2 s, and no
			// second start sound plays in the meantime.
			Frames(0.8f);
			Assert.Null(StandIn.loadedScene);
			Frames(0.4f);
			Assert.Equal("00-bootstrap", StandIn.loadedScene);
			Assert.Null(p.SfxPlayer.lastOneShot);
			// CallMenu loads MainMenu directly, with no Start press.
			new GameObject("Splash").AddComponent<Splash>().CallMenu();
			StandIn.RunFrame();
			Assert.Equal("MainMenu", StandIn.loadedScene);
		}

		[Fact]
		public void PersistentMenuAudioPlayer()
		{
			Fresh();
			MenuSoundsPlayer p = Player(0.5f, 0.6f, 0.25f);
			p.DefaultFxVolume = 0.8f;
			p.BackSoundVolume = 0.5f;
			AudioSource sfx = p.SfxPlayer;
			AudioClip clip = new AudioClip(), song = new AudioClip();
			// FX one-shots play at 0.5 × 0.8 = 0.4; the speech one-shot plays at the speech ratio
			// times its own volume, 0.25 × 0.8 = 0.2.
			p.PlaySoundFxOneShot(clip);
			Assert.Equal(0.4f, sfx.lastOneShotVolume, 4);
			p.PlaySoundSpeechOneShot(clip, 0.8f);
			Assert.Equal(0.2f, sfx.lastOneShotVolume, 4);
			AudioSource music = p.GetComponent<AudioSource>();
			// With a 0.5 s delay the song is not playing after 0.4 s but is after 0.6 s. It then
			// loops at the music ratio, 0.6.
			p.PlayMusic(song, true, 0.5f);
			Frames(0.4f);
			Assert.False(music.isPlaying);
			Frames(0.2f);
			Assert.Same(song, music.clip);
			Assert.True(music.isPlaying && music.loop);
			Assert.Equal(0.6f, music.volume);
			p.OnGamePause(null);
			Assert.False(music.isPlaying);
			p.OnGameResume(null);
			Assert.True(music.isPlaying);
			AudioClip next = new AudioClip();
			// With a zero delay the new clip replaces the old one and plays after a single frame.
			p.PlayMusic(next, true, 0f);
			StandIn.RunFrame();
			Assert.True(music.clip == next && music.isPlaying);
			// The back sound plays at BackSoundVolume times the SFX ratio, 0.5 × 0.5 = 0.25. The
			// Credits scene loads between 0.8 s and 1.1 s later, and with the true argument the
			// player is gone after the load, unlike in MainMenu.
			p.PlayBackSound("Credits", true);
			Assert.Same(p.BackSound, sfx.lastOneShot);
			Assert.Equal(0.25f, sfx.lastOneShotVolume, 4);
			Frames(0.8f);
			Assert.Null(StandIn.loadedScene);
			Frames(0.3f);
			Assert.Equal("Credits", StandIn.loadedScene);
			Assert.True(p == null);
		}

		[Fact]
		public void StoryStillsHelpHints()
		{
			Fresh();
			GameConfig.Instance.HelpEnabled = true;
			new GameObject("Hints").AddComponent<StoryStillsHelpText>();
			StandIn.RunFrame();
			// With help on, the hints draw at GUI depth -1 as two lines; with help off, nothing is
			// drawn.
			Assert.Equal(-1, GUI.depth);
			Assert.Equal(new[] { "Enter:  Next", "Escape: Skip" }, StandIn.drawnText);
			GameConfig.Instance.HelpEnabled = false;
			StandIn.RunFrame();
			Assert.Empty(StandIn.drawnText);
		}

		/// <summary>
		/// The team colour is stored in the faction's vars under "teamColor", which the scoreboard
		/// uses to colour rows and column titles.
		/// </summary>
		static ActorFaction Faction(string id, string title, Color color)
		{
			ActorFaction f = new ActorFaction { id = id };
			f.def.screenName = title;
			f.vars["teamColor"] = color;
			return f;
		}

		/// <summary>
		/// A column's score is read from the room property named after the faction plus "Score",
		/// for example "RedScore".
		/// </summary>
		static Scoreboard.FactionData Column(GameObject board, string faction)
		{
			return new Scoreboard.FactionData
			{
				factionName = faction,
				propertyName = faction + "Score",
				content = Child<RectTransform>(board, faction),
				nameText = Child<Text>(board, faction + "Name"),
				scoreText = Child<Text>(board, faction + "Score")
			};
		}

		/// <summary>
		/// A row prefab is an Image with a Content CanvasGroup that holds Name, Rank and
		/// Stats/Kills texts, which Cell reads by path.
		/// </summary>
		static GameObject RowPrefab()
		{
			GameObject row = StandIn.NewAsset("Row");
			row.AddComponent<Image>();
			CanvasGroup content = Child<CanvasGroup>(row, "Content");
			Child<Text>(content.gameObject, "Name");
			Child<Text>(content.gameObject, "Rank");
			Child<Text>(Child<RectTransform>(content.gameObject, "Stats").gameObject, "Kills");
			return row;
		}

		static string Cell(Transform row, string path)
		{
			return row.Find("Content/" + path).GetComponent<Text>().text;
		}

		static Scoreboard Board()
		{
			GameObject go = new GameObject("Board");
			// The board is made inactive so that its prefab, placeholder count and columns are set
			// before it starts.
			go.SetActive(false);
			Scoreboard board = go.AddComponent<Scoreboard>();
			board.itemPrefab = RowPrefab();
			// Each column keeps two placeholder rows named "-Empty-0" and "-Empty-1" alongside its
			// player rows.
			board.minimunItems = 2;
			board.spectatorsText = Child<Text>(go, "Spectators");
			board.factions = new[] { Column(go, "Red"), Column(go, "Blue") };
			go.SetActive(true);
			return board;
		}

		[Fact]
		public void RoomScoreboard()
		{
			Fresh();
			BrainCloudServer.Reset();
			// The three XP level names are loaded through BrainCloud, so a Rank property of 2
			// shows "Adept" and 0 shows "Novice".
			BrainCloudBlockTests.Levels("Novice", "Apprentice", "Adept");
			brimeNix.plyBlox levels = BloxScene.Make(BloxScene.Event("Levels", BloxScene.Block<ReadXPLevelsMetaData>()));
			BrainCloudWrapper.GetBC().AuthenticationService.AuthenticateUniversal("me", "pw", true, null, null, null);
			StandIn.RunFrame();
			levels.RunEvent("Levels");
			StandIn.RunFrame();
			Color red = new Color(1f, 0f, 0f, 1f), blue = new Color(0f, 0f, 1f, 1f);
			ActorFactionManager.Instance.factions = new List<ActorFaction> { Faction("Red", "Red Team", red), Faction("Blue", "Blue Team", blue) };
			PhotonStandIn.JoinRoom("Room", "Me", "Ann", "Bob", "Cid");
			PhotonPlayer[] ps = PhotonNetwork.playerList;
			// The test expects ps[0] to be Ann and ps[1] to be Bob, listed under Red and Blue. The
			// two players with no faction are counted as spectators: "2 Spectators", then "1"
			// after one of them leaves.
			ps[0].SetCustomProperties(new Hashtable { { "Faction", "Red" }, { "Rank", 2 }, { "Kills", 5 } });
			ps[1].SetCustomProperties(new Hashtable { { "Faction", "BlueTeam" }, { "Rank", 0 } });
			Scoreboard board = Board();
			StandIn.RunFrame();
			// The room score is set after the board is built; Red then shows 7, and Blue, with no
			// property, shows 0.
			PhotonNetwork.room.SetCustomProperties(new Hashtable { { "RedScore", 7 } });
			Scoreboard.FactionData r = board.factions[0], b = board.factions[1];
			// Player rows come before the placeholders when the board is first built.
			Assert.Equal(new[] { "Ann", "-Empty-0", "-Empty-1" }, Names(r.content));
			Assert.Equal(new[] { "Bob", "-Empty-0", "-Empty-1" }, Names(b.content));
			Transform ann = r.content.GetChild(0), bob = b.content.GetChild(0);
			Assert.Equal(new[] { "Ann", "Adept", "5" }, new[] { Cell(ann, "Name"), Cell(ann, "Rank"), Cell(ann, "Stats/Kills") });
			Assert.Equal(new[] { "Bob", "Novice", "0" }, new[] { Cell(bob, "Name"), Cell(bob, "Rank"), Cell(bob, "Stats/Kills") });
			Assert.Equal(1f, ann.Find("Content").GetComponent<CanvasGroup>().alpha);
			Assert.Equal(red, ann.GetComponent<Image>().color);
			Transform placeholder = r.content.GetChild(1);
			// A placeholder row has its content hidden (alpha 0) and the default item colour,
			// while a player row is visible and takes its faction's colour.
			Assert.Equal(0f, placeholder.Find("Content").GetComponent<CanvasGroup>().alpha);
			Assert.Equal(board.defaultItemColor, placeholder.GetComponent<Image>().color);
			Assert.Equal(new[] { "Red Team", "Blue Team" }, new[] { r.nameText.text, b.nameText.text });
			Assert.Equal(blue, b.nameText.color);
			Assert.Equal(new[] { "7", "0" }, new[] { r.scoreText.text, b.scoreText.text });
			Assert.Equal("2 Spectators", board.spectatorsText.text);
			PhotonStandIn.RemovePlayer(ps[2]);
			Assert.Equal("1 Spectators", board.spectatorsText.text);
		}

		[Fact]
		public void ScoreboardRowsFollowJoinsLeavesAndReloads()
		{
			Fresh();
			ActorFactionManager.Instance.factions = new List<ActorFaction> { Faction("Red", "Red Team", Color.white), Faction("Blue", "Blue Team", Color.black) };
			PhotonStandIn.JoinRoom("Room", "Me", "Ann", "Bob");
			PhotonPlayer[] ps = PhotonNetwork.playerList;
			ps[0].SetCustomProperties(new Hashtable { { "Faction", "Red" } });
			Scoreboard board = Board();
			StandIn.RunFrame();
			Transform red = board.factions[0].content, blue = board.factions[1].content;
			// A player who joins Blue after the board is built is appended after the placeholders.
			// The row leaves when the player switches faction or leaves the room, and an unknown
			// faction such as Green causes no exception.
			ps[1].SetCustomProperties(new Hashtable { { "Faction", "Blue" } });
			Assert.Equal(new[] { "-Empty-0", "-Empty-1", "Bob" }, Names(blue));
			ps[1].SetCustomProperties(new Hashtable { { "Faction", "Red" } });
			Assert.DoesNotContain("Bob", Names(blue));
			PhotonStandIn.RemovePlayer(ps[0]);
			Assert.DoesNotContain("Ann", Names(red));
			ps[2].SetCustomProperties(new Hashtable { { "Faction", "Green" } });
			Assert.Null(StandIn.lastException);
			// A board made after the old one is destroyed lists Bob under Red, his last faction.
			// With useFactions off, all players go into the single column, and a player who leaves
			// is removed from it.
			UnityEngine.Object.Destroy(board.gameObject);
			StandIn.RunFrame();
			Scoreboard last = Board();
			Assert.True(last.factions[0].content.Find("Bob") != null);
			last.useFactions = false;
			last.singleFaction = Column(last.gameObject, "All");
			last.UpdateContent();
			Assert.True(last.singleFaction.content.Find("Bob") != null);
			PhotonStandIn.RemovePlayer(ps[1]);
			Assert.Null(last.singleFaction.content.Find("Bob"));
		}

		/// <summary>
		/// Returns the child names in order, which the tests use to check row order as well as
		/// membership.
		/// </summary>
		static string[] Names(Transform t)
		{
			string[] n = new string[t.childCount];
			for (int i = 0; i < n.Length; i++) n[i] = t.GetChild(i).name;
			return n;
		}

		[Fact]
		public void StopUIClicksReachingTheGameWorld()
		{
			Fresh();
			plyInput.MouseInputHandled = false;
			EventSystem es = new GameObject("Events").AddComponent<EventSystem>();
			new GameObject("Input").AddComponent<plyInputHandler>();
			StandIn.RunFrame();
			Assert.False(plyInput.MouseInputHandled);
			// While the pointer is over a UI object, plyInput.MouseInputHandled is set on the next
			// frame; once the pointer leaves, it is cleared.
			es.pointerOverGameObject = true;
			StandIn.RunFrame();
			Assert.True(plyInput.MouseInputHandled);
			// A touch that begins while over the UI logs one "plyInput" line and keeps the input
			// marked as handled.
			Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
			using (LogCapture log = new LogCapture())
			{
				StandIn.RunFrame();
				Assert.Equal(new[] { "plyInput" }, log.Lines);
			}
			Assert.True(plyInput.MouseInputHandled);
			es.pointerOverGameObject = false;
			StandIn.RunFrame();
			Assert.False(plyInput.MouseInputHandled);
			// With the EventSystem switched off, the handler must still run a frame without
			// throwing.
			es.gameObject.SetActive(false);
			StandIn.RunFrame();
			Assert.Null(StandIn.lastException);
		}
	}
}
