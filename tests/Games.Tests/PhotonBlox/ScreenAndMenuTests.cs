/*
 * Tests the screen system that shows, hides and fades UI screens built from ScreenManager
 * templates, together with its button components, the FenleVik screen buttons and their Blox event
 * relay, and the queued GameMessage toast. Fresh resets StandIn, PhotonStandIn and the screen
 * classes' static collections and events, Manager registers a ScreenManager resource and a root
 * canvas, and Template adds a hidden screen asset to its list. Tests then step time in 0.1-second
 * frames with Frames and check alpha, names, parents and which screen is current. Fades take one
 * second, so most checks wait 1.1 or 1.2 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using brimeNix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests.PhotonBlox
{
	public class ScreenAndMenuTests
	{
		// Statics of the screen classes outlive StandIn.Reset: start each case from none.
		internal static void Fresh()
		{
			StandIn.Reset();
			StandIn.buildScenes = new[] { "00-bootstrap", "MainMenu", "Arena", "Help", "Options", "Credits" };
			PhotonStandIn.Reset();
			ClearStatics(typeof(UIScreen), "activeScreens", "history", "mCanvas");
			ClearStatics(typeof(FenleVik.Screen), "screens");
			ClearStatics(typeof(GameMessage), "messageQueue");
			ClearStatics(typeof(Scoreboard), "empty", "used", "unUsed");
			UIScreen.onScreenChange.RemoveAllListeners();
			FenleVik.Screen.onScreenShow.RemoveAllListeners();
			FenleVik.Screen.onScreenHide.RemoveAllListeners();
			FenleVik.Screen.onHideAll.RemoveAllListeners();
		}

		/// <summary>
		/// Empties each named private static field: lists and dictionaries are cleared in place, so
		/// the class keeps its own collection object, and any other value is set to null.
		/// </summary>
		static void ClearStatics(Type t, params string[] names)
		{
			foreach (string n in names)
			{
				FieldInfo f = t.GetField(n, BindingFlags.Static | BindingFlags.NonPublic);
				object v = f.GetValue(null);
				if (v is IList l) l.Clear();
				else if (v is IDictionary d) d.Clear();
				else f.SetValue(null, null);
			}
		}

		internal static void Frames(float seconds)
		{
			// Runs 0.1-second frames until the span is covered; the 0.001 slack stops float drift
			// from adding a frame, so Frames(1.1f) runs 11 frames rather than 12.
			for (float t = 0f; t < seconds - 0.001f; t += 0.1f) StandIn.RunFrame(0.1f);
		}

		static ScreenManager Manager()
		{
			ScreenManager sm = ScriptableObject.CreateInstance<ScreenManager>();
			// Screens without their own Canvas are parented to this Root canvas, as
			// NavigateUIScreens checks.
			StandIn.RegisterResource("ScreenManager", sm);
			new GameObject("Root").AddComponent<Canvas>();
			return sm;
		}

		/// <summary>
		/// Adds a screen asset to the manager's list with a zero-alpha CanvasGroup and empty text,
		/// button and content arrays; with ownCanvas, Show names the screen "Canvas [id]" and
		/// leaves it without a parent.
		/// </summary>
		static UIScreen Template(ScreenManager sm, string id, bool persistent = false, bool ownCanvas = false)
		{
			GameObject t = StandIn.NewAsset(id);
			UIScreen ui = t.AddComponent<UIScreen>();
			t.GetComponent<CanvasGroup>().alpha = 0f;
			ui.textContent = new TextMeshProUGUI[0];
			ui.buttons = new Button[0];
			ui.content = new GameObject[0];
			if (ownCanvas) t.AddComponent<Canvas>();
			sm.list.Add(new ScreenManager.Screen { Id = id, Persistent = persistent, Object = ui });
			return ui;
		}

		internal static T Child<T>(GameObject parent, string name) where T : Component
		{
			GameObject g = new GameObject(name);
			g.transform.SetParent(parent.transform, false);
			return g.AddComponent<T>();
		}

		[Fact]
		public void NavigateUIScreens()
		{
			Fresh();
			ScreenManager sm = Manager();
			Template(sm, "Home");
			Template(sm, "Shop");
			Template(sm, "Pop", ownCanvas: true);
			int changes = 0;
			// Five shows follow: Home, Pop, Shop, Pop again through GoBack, and Home from
			// ShowScreen, so changes ends at 5.
			UIScreen.onScreenChange.AddListener(() => changes++);
			UIScreen home = UIScreen.Show("Home", false);
			Assert.Equal("Screen [Home]", home.name);
			Assert.Same(GameObject.Find("Root").transform, home.transform.parent);
			Assert.Equal(0f, home.group.alpha);
			// A new screen starts at alpha 0 and fades to 1 within 1.1 s.
			Frames(1.1f);
			Assert.Equal(1f, home.group.alpha);
			UIScreen pop = UIScreen.Show("Pop", false);
			Assert.Equal("Canvas [Pop]", pop.name);
			Assert.Null(pop.transform.parent);
			ButtonShowScreen button = new GameObject("B").AddComponent<ButtonShowScreen>();
			button.screenID = "Shop";
			// Showing Shop hides the other screens; after 1.2 s both earlier screens are
			// destroyed, which Unity's == null reports.
			button.OnPointerDown(null);
			Frames(1.2f);
			Assert.True(home == null && pop == null);
			UIScreen shop = UIScreen.current;
			Assert.Equal("Shop", shop.id);
			Assert.Equal(1f, shop.group.alpha);
			// GoBack returns to the screen shown before Shop, so a new Pop becomes current.
			new GameObject("Back").AddComponent<ButtonGoBack>().OnPointerDown(null);
			Frames(1.2f);
			Assert.True(shop == null);
			Assert.Equal("Pop", UIScreen.current.id);
			ShowScreen starter = new GameObject("S").AddComponent<ShowScreen>();
			starter.screenID = "Home";
			starter.hideOthers = false;
			// ShowScreen acts on its first frame, and hideOthers false leaves Pop in place.
			StandIn.RunFrame();
			Assert.Equal("Screen [Home]", UIScreen.current.name);
			Assert.Equal(5, changes);
			Assert.Throws<KeyNotFoundException>(() => UIScreen.Show("Nope", false));
		}

		[Fact]
		public void FillAndOperateOneScreen()
		{
			Fresh();
			ScreenManager sm = Manager();
			UIScreen t = Template(sm, "Info");
			t.textContent = new[] { Child<TextMeshProUGUI>(t.gameObject, "T0"), Child<TextMeshProUGUI>(t.gameObject, "T1") };
			t.buttons = new[] { Child<Button>(t.gameObject, "Ok") };
			t.content = new[] { new GameObject("C") };
			t.content[0].transform.SetParent(t.transform, false);
			UIScreen ui = UIScreen.Show("Info", false);
			// Extra values are ignored, so three strings fill the two text fields; a single int
			// sets the first field to "5", and floats format as "1.5" and "2".
			ui.SetText("a", "b", "c");
			Assert.Equal(new[] { "a", "b" }, Array.ConvertAll(ui.textContent, x => x.text));
			ui.SetText(5);
			Assert.Equal("5", ui.textContent[0].text);
			ui.SetText(1.5f, 2f);
			Assert.Equal(new[] { "1.5", "2" }, Array.ConvertAll(ui.textContent, x => x.text));
			string clicked = "";
			// Each SetActions replaces the button's previous action, and ClearActions removes it,
			// so only "y" ever runs.
			ui.SetActions(() => clicked += "x");
			ui.SetActions(() => clicked += "y");
			ui.buttons[0].onClick.Invoke();
			ui.ClearActions();
			ui.buttons[0].onClick.Invoke();
			Assert.Equal("y", clicked);
			ui.ToggleContent(false);
			Assert.False(ui.content[0].activeSelf);
			ui.ToggleContent(true);
			Frames(1.1f);
			// Showing a screen that is already up returns the same instance.
			Assert.Same(ui, UIScreen.Show("Info", true));
			Assert.True(ui.content[0].activeSelf);
			Frames(1.1f);
			// Hide turns the content off at once and fades alpha at one unit per second, 0.5 after
			// half a second, then destroys the screen; a later Show builds a new instance.
			ui.Hide();
			Assert.False(ui.content[0].activeSelf);
			Frames(0.5f);
			Assert.Equal(0.5f, ui.group.alpha, 3);
			Frames(0.7f);
			Assert.True(ui == null);
			Assert.NotSame(ui, UIScreen.Show("Info", false));
		}

		[Fact]
		public void PersistentScreensIgnoreHideAndGoBackFallsBack()
		{
			Fresh();
			ScreenManager sm = Manager();
			Template(sm, "Hud", persistent: true);
			Template(sm, "Home");
			UIScreen hud = UIScreen.Show("Hud", false);
			Frames(1.1f);
			// With no earlier screen, GoBack keeps the HUD current; GoBack with an id falls back
			// to that screen.
			UIScreen.GoBack();
			Assert.Same(hud, UIScreen.current);
			UIScreen.GoBack("Home");
			Assert.Equal("Home", UIScreen.current.id);
			// Persistent screens ignore Hide and HideAll: the HUD stays at full alpha while Home
			// goes, leaving no current screen.
			UIScreen.Hide("Hud");
			UIScreen.HideAll();
			Frames(1.2f);
			Assert.True(hud != null && hud.group.alpha == 1f);
			Assert.True(UIScreen.current == null);
			using (LogCapture log = new LogCapture())
			{
				// Home is already gone, so hiding it again only warns.
				UIScreen.Hide("Home");
				Assert.Equal(new[] { "Warning: Could not find Screen with id [Home]." }, log.Lines);
			}
			// ForceHide hides and destroys even a persistent screen.
			UIScreen.ForceHide("Hud");
			Frames(1.2f);
			Assert.True(hud == null);
		}

		[Fact]
		public void FenleVikScreenButtonsAndScreenEventRelay()
		{
			Fresh();
			ScreenManager sm = Manager();
			Template(sm, "Home");
			Template(sm, "Shop");
			// Each relay is a Blox event handled by FenleVik.ScreenEventHandler for one screen
			// signal; the Mark block lets the test see that the hide-all event ran.
			plyEvent show = Relay("On Show Screen");
			plyEvent hide = Relay("On Hide Screen");
			plyEvent hideAll = Relay("On Hide All Screens", BloxScene.Mark());
			BloxScene.Make(show, hide, hideAll);
			FenleVik.ButtonShowScreen showHome = new GameObject("B1").AddComponent<FenleVik.ButtonShowScreen>();
			showHome.screenID = "Home";
			// Showing through FenleVik.ButtonShowScreen raises both hide-all and the show event,
			// which carries the name, the shown object and the persistent flag.
			showHome.OnPointerDown(null);
			Assert.Equal(true, hideAll.GetTempVarValue("ran"));
			Assert.Equal("Home", show.GetTempVarValue("screenName"));
			Assert.Same(UIScreen.current.gameObject, show.GetTempVarValue("screenObject"));
			Assert.Equal(false, show.GetTempVarValue("isPersistent"));
			FenleVik.ButtonToggleScreen toggleShop = new GameObject("B2").AddComponent<FenleVik.ButtonToggleScreen>();
			toggleShop.screenID = "Shop";
			toggleShop.hideOthers = false;
			toggleShop.OnPointerDown(null);
			Assert.Equal("Shop", show.GetTempVarValue("screenName"));
			FenleVik.ButtonHideScreen hideShop = new GameObject("B3").AddComponent<FenleVik.ButtonHideScreen>();
			hideShop.screenID = "Shop";
			hideShop.delay = 1f;
			// With a delay of 1, the hide event has not fired at 0.5 s but has fired by 1.1 s.
			hideShop.OnPointerDown(null);
			Frames(0.5f);
			Assert.Null(hide.GetTempVarValue("screenName"));
			Frames(0.6f);
			Assert.Equal("Shop", hide.GetTempVarValue("screenName"));
			toggleShop.screenID = "Home";
			// Toggling a screen that is showing hides it.
			toggleShop.OnPointerDown(null);
			Assert.Equal("Home", hide.GetTempVarValue("screenName"));
			Frames(1.2f);
			Assert.True(GameObject.Find("Screen [Home]") == null && GameObject.Find("Screen [Shop]") == null);
		}

		static plyEvent Relay(string ident, params plyBlock[] blocks)
		{
			return BloxScene.Handled("FenleVik.ScreenEventHandler", ident, blocks);
		}

		static GameMessage Toast()
		{
			GameObject go = new GameObject("Messages");
			// Built inactive so that group and text are assigned before GameMessage is enabled.
			go.SetActive(false);
			GameMessage msg = go.AddComponent<GameMessage>();
			msg.group = Child<CanvasGroup>(go, "Panel");
			msg.text = Child<Text>(msg.group.gameObject, "Text");
			go.SetActive(true);
			return msg;
		}

		[Fact]
		public void ToastMessage()
		{
			Fresh();
			using (LogCapture log = new LogCapture())
			{
				// A message shown with no instance warns but stays queued, and the instance shows
				// "Early" after its first frame.
				GameMessage.Show("Early");
				Assert.Equal(new[] { "Warning: There is no instance GameMessages set." }, log.Lines);
			}
			GameMessage msg = Toast();
			GameObject go = msg.gameObject;
			GameObject panel = msg.group.gameObject;
			Assert.False(panel.activeSelf);
			StandIn.RunFrame(0.1f);
			Assert.True(panel.activeSelf);
			Assert.Equal("Early", msg.text.text);
			// Timing: the fade-in is done by 1 s with the panel at scale one, alpha is still full
			// at 2.5 s, and by 5.9 s the message has faded out and the panel is hidden.
			Frames(1f);
			Assert.Equal(1f, msg.group.alpha);
			Assert.Equal(Vector3.one, panel.transform.localScale);
			Frames(1.5f);
			Assert.Equal(1f, msg.group.alpha);
			Frames(3.4f);
			Assert.Equal(0f, msg.group.alpha);
			Assert.False(panel.activeSelf);
			// OnNotEnoughMana shows a fixed mana message; a direct Show replaces the text at once
			// and restarts the fade from 0.
			go.SendMessage("OnNotEnoughMana", SendMessageOptions.RequireReceiver);
			Assert.True(panel.activeSelf);
			Assert.Equal("You don't have enough mana.", msg.text.text);
			GameMessage.Show("Hi");
			Assert.Equal("Hi", msg.text.text);
			Assert.Equal(0f, msg.group.alpha);
			// After a scene reload, the next instance does not replay the queue that was played.
			UnityEngine.Object.Destroy(go);
			StandIn.RunFrame();
			GameMessage next = Toast();
			StandIn.RunFrame(0.1f);
			Assert.False(next.group.gameObject.activeSelf);
		}
	}
}
