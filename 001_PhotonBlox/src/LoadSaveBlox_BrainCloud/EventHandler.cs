/*
 * Hands brainCloud outcomes to visual-script events. Each static method is called by a block when
 * its reply (or failure) arrives, and runs the events registered for that outcome on every enabled
 * handler, with the reply as "response" (failures also pass "status" and "reasonCode"). Events
 * are grouped by identifier as they are registered; CheckEvents keeps the component enabled only
 * while it holds at least one event, and only enabled handlers are reached.
 */
using System.Collections.Generic;
using UnityEngine;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[AddComponentMenu("")]
	public class EventHandler : plyEventHandler
	{
		private static readonly string[] identifiers = {
			"On Auth Success", "On Auth Error", "On Success", "On Error", "On Read Leaderboard",
			"On Read All Player Stats", "On Experience Change", "On XP Level Meta Data",
			"On Player State", "On Read Achievements", "On Logout" };

		private static List<EventHandler> handlers = new List<EventHandler>();

		private Dictionary<string, List<plyEvent>> events = new Dictionary<string, List<plyEvent>>();

		void OnEnable()
		{
			handlers.Add(this);
		}

		void OnDisable()
		{
			handlers.Remove(this);
		}

		public override void StateChanged()
		{
			events = new Dictionary<string, List<plyEvent>>();
		}

		public override void AddEvent(plyEvent e)
		{
			// Events with any other identifier are ignored.
			if (System.Array.IndexOf(identifiers, e.uniqueIdent) < 0)
				return;
			if (!events.ContainsKey(e.uniqueIdent))
				events.Add(e.uniqueIdent, new List<plyEvent>());
			events[e.uniqueIdent].Add(e);
		}

		public override void CheckEvents()
		{
			enabled = events.Count > 0;
			foreach (var list in events.Values)
				list.TrimExcess();
		}

		private static void Raise(string identifier, params plyEventArg[] args)
		{
			// A copy, because running events may enable or disable handlers.
			foreach (var h in handlers.ToArray())
			{
				if (h.events.ContainsKey(identifier))
					h.RunEvents(h.events[identifier], args);
			}
		}

		private static void RaiseError(string identifier, int status, int reasonCode, string response)
		{
			Raise(identifier, new plyEventArg("status", status), new plyEventArg("reasonCode", reasonCode), new plyEventArg("response", response));
		}

		public static void AuthSuccess(string response, object cbObject)
		{
			Raise("On Auth Success", new plyEventArg("response", response));
		}

		public static void AuthError(int status, int reasonCode, string response, object cbObject)
		{
			RaiseError("On Auth Error", status, reasonCode, response);
		}

		public static void Success(string response, object cbObject)
		{
			Raise("On Success", new plyEventArg("response", response));
		}

		public static void Error(int status, int reasonCode, string response, object cbObject)
		{
			RaiseError("On Error", status, reasonCode, response);
		}

		public static void ReadLeaderboard(string response, object cbObject)
		{
			Raise("On Read Leaderboard", new plyEventArg("response", response));
		}

		public static void ReadAllPlayerStats(string response, object cbObject)
		{
			Raise("On Read All Player Stats", new plyEventArg("response", response));
		}

		public static void ExperienceChange(string response, object cbObject)
		{
			Raise("On Experience Change", new plyEventArg("response", response));
		}

		public static void XPLevelMetaData(string response, object cbObject)
		{
			Raise("On XP Level Meta Data", new plyEventArg("response", response));
		}

		public static void PlayerState(string response, object cbObject)
		{
			Raise("On Player State", new plyEventArg("response", response));
		}

		public static void ReadAchievements(string response, object cbObject)
		{
			Raise("On Read Achievements", new plyEventArg("response", response));
		}

		public static void Logout()
		{
			Raise("On Logout");
		}
	}
}
