/*
 * Runs the LoadSaveBlox_BrainCloud blocks inside plyBlox events against the in-process
 * BrainCloudServer. The tests check which outcome events fire, with which reason code and which
 * response body. Scene adds one handler event per outcome name, and Relayed and Got read those
 * handlers' log lines and stored JSON back. Server answers arrive when Frame advances StandIn,
 * which is why the tests mostly use Do (run the event, then a frame) and some check state between
 * RunEvent and Frame. Fresh is called at the start of every test so that accounts and sessions do
 * not leak between them.
 */
using System.Collections.Generic;
using System.Linq;
using BrainCloud;
using brimeNix;
using LitJson;
using LoadSaveBlox_BrainCloud;
using Xunit;
using static Games.Tests.BloxScene;

namespace Games.Tests.PhotonBlox
{
	public class BrainCloudBlockTests
	{
		/// <summary>
		/// These names must match the handler events the blocks raise, or a result goes unrelayed
		/// and Got finds no local.
		/// </summary>
		static readonly string[] outcomes = { "On Auth Success", "On Auth Error", "On Success", "On Error", "On Read Leaderboard",
			"On Read All Player Stats", "On Experience Change", "On XP Level Meta Data", "On Player State", "On Read Achievements", "On Logout" };

		// The given events plus one relay event per outcome: it logs "<outcome>:<reasonCode>" and keeps "response" in a local variable named after the outcome.
		static plyBlox Scene(params plyEvent[] events)
		{
			List<plyEvent> all = new List<plyEvent>(events);
			foreach (string o in outcomes)
			{
				// reasonCode and response are temp variables the handler event receives, copied
				// here into a log line and a named local.
				all.Add(Handled("LoadSaveBlox_BrainCloud.EventHandler", o, Block<Debug_plyBlock>(d => { d.label = o + ":"; d.val = Temp("reasonCode"); }), SetLocal(o, Temp("response"))));
			}
			return Make(all.ToArray());
		}

		static void Fresh()
		{
			UnityEngine.StandIn.Reset();
			BrainCloudServer.Reset();
			// Drops any LoadSave session and User left by a previous test, after the server has
			// been reset.
			LoadSave.Logout();
		}

		static void Frame()
		{
			UnityEngine.StandIn.RunFrame();
		}

		// The game's XP levels as its back-office stores them: level i needs 50·i·(i+1) points.
		internal static void Levels(params string[] titles)
		{
			// Levels 0 to 4 need 0, 100, 300, 600 and 1000 points, so 150 XP is level 1, 350 is
			// level 2 and 700 is level 3.
			for (int i = 0; i < titles.Length; i++) BrainCloudServer.xpLevels.Add(new BrainCloudServer.XpLevel { level = i, experience = 50 * i * (i + 1), statusTitle = titles[i] });
		}

		static void Do(plyBlox b, string ev)
		{
			b.RunEvent(ev);
			Frame();
		}

		static string[] Relayed(LogCapture log)
		{
			// Keeps only the relay lines, dropping block errors and other Debug output.
			return log.Lines.Where(l => l.StartsWith("On ")).ToArray();
		}

		static JsonData Got(plyBlox b, string outcome)
		{
			// The local holds the response as a raw JSON string.
			return JsonMapper.ToObject((string)b.GetLocalVarValue(outcome));
		}

		static IncrementXP XP(int n) { return Block<IncrementXP>(x => x.amount = Int(n)); }
		static Logout Out() { return Block<Logout>(); }
		static ResetEmailPassword Reset(string email) { return Block<ResetEmailPassword>(r => r.name = String(email)); }

		static AuthenticateEmailPassword Email(string email, string pass, bool create)
		{
			return Block<AuthenticateEmailPassword>(a => { a.email = String(email); a.pass = String(pass); a.create = Bool(create); });
		}

		static AuthenticateUniversal Universal(string id, string pass, bool create)
		{
			return Block<AuthenticateUniversal>(a => { a.user = String(id); a.pass = String(pass); a.create = Bool(create); });
		}

		static PostScoreToLeaderboard Post(int score, string json)
		{
			// A null json leaves the field unset rather than holding an empty string.
			return Block<PostScoreToLeaderboard>(p => { p.id = String("top"); p.score = Int(score); p.json = json == null ? null : String(json); });
		}

		[Fact]
		public void SignInAndPasswordReset()
		{
			Fresh();
			plyBlox b = Scene(Event("Email", Email("ann@x.org", "pw", true)), Event("Wrong", Email("ann@x.org", "bad", false)),
				Event("Uni", Universal("bob", "pw", true)), Event("Unknown", Universal("cy", "pw", false)),
				Event("Reset", Reset("ann@x.org")), Event("Out", Out()));
			using (LogCapture log = new LogCapture())
			{
				b.RunEvent("Email");
				// Right after RunEvent the request has not been answered, so the session exists
				// only after the frame.
				Assert.False(BrainCloudWrapper.GetBC().IsAuthenticated());
				Frame();
				Assert.True(BrainCloudWrapper.GetBC().IsAuthenticated());
				Assert.Equal("true", (string)Got(b, "On Auth Success")["data"]["newUser"]);
				// A newly created account starts with an empty player name.
				Assert.Equal("", User.current.playerName);
				Do(b, "Reset");
				Do(b, "Out");
				Do(b, "Wrong");
				Do(b, "Unknown");
				Do(b, "Reset");
				Do(b, "Uni");
				// The first Reset, made while signed in, fires no outcome and logs the error
				// below. The second, made while signed out, fires On Success. The wrong password
				// gives 40307, and the unknown universal id without create gives 40208.
				Assert.Equal(new[] { "On Auth Success:", "On Logout:", "On Auth Error:40307", "On Auth Error:40208", "On Success:", "On Auth Success:" }, Relayed(log));
				Assert.Contains("Error: [Blox] [Reset] [ResetEmailPassword] You need to be Authenticated to BrainCloud before do this.", log.Lines);
			}
			Assert.True(BrainCloudWrapper.GetBC().IsAuthenticated());
			Assert.NotNull(User.current);
			// Accounts are keyed by type and id, and the failed sign-ins created none.
			Assert.Equal(new[] { "Email:ann@x.org", "Universal:bob" }, BrainCloudServer.accounts.Keys);
		}

		[Fact]
		public void SessionStateAndLogout()
		{
			Fresh();
			Assert.False((bool)Eval(Block<IsInitialized>()));
			plyBlox b = Scene(Event("In", Universal("ann", "pw", true)), Event("Out", Out()));
			// Building the blox makes IsInitialized true.
			Assert.True((bool)Eval(Block<IsInitialized>()));
			using (LogCapture log = new LogCapture())
			{
				b.RunEvent("Out");
				// With no session, Logout fires On Logout at once, without a frame.
				Assert.Equal(new[] { "On Logout:" }, Relayed(log));
				Do(b, "In");
				Assert.True((bool)Eval(Block<IsAuthenticated>()));
				b.RunEvent("Out");
				// With a session, the user is cleared only when the frame delivers the logout.
				Assert.NotNull(User.current);
				Frame();
				Assert.False((bool)Eval(Block<IsAuthenticated>()));
				Assert.Null(User.current);
				Assert.Null(BrainCloudServer.session);
				Assert.Equal(new[] { "On Logout:", "On Auth Success:", "On Logout:" }, Relayed(log));
			}
		}

		[Fact]
		public void PlayerStatistics()
		{
			Fresh();
			Levels("Novice", "Apprentice");
			Dictionary<string, object> gains = new Dictionary<string, object> { { "wood", 5 }, { "iron", 2 } };
			plyBlox b = Scene(Event("In", Universal("ann", "pw", true)),
				Event("Inc", SetTemp("gains", Any(gains)), Block<IncrementStats>(i => i.name = String("gains"))),
				Event("Read", Block<ReadAllPlayerStats>(), XP(150)), Event("Reset", Block<ResetPlayerStats>()));
			using (LogCapture log = new LogCapture())
			{
				Do(b, "In");
				Do(b, "Inc");
				Do(b, "Inc");
				// The two Inc runs add the gains twice: wood 5 + 5 and iron 2 + 2.
				Assert.Equal(10, User.current.statistics["wood"]);
				Assert.Equal(4, User.current.statistics["iron"]);
				User.current.statistics.Clear();
				Do(b, "Read");
				// Read restores the cleared statistics from the server, and the same event's
				// XP(150) gives level 1.
				Assert.Equal(10, User.current.statistics["wood"]);
				Assert.Equal(1, User.current.experienceLevel);
				Do(b, "Reset");
				Assert.Equal(new object[] { 0, 0 }, User.current.statistics.Values.ToArray());
				Assert.Equal(0, User.current.experiencePoints);
				Assert.Equal(0, User.current.experienceLevel);
				// Each Inc reports through On Read All Player Stats. Read and Reset each fire that
				// event and then On Experience Change.
				Assert.Equal(new[] { "On Auth Success:", "On Read All Player Stats:", "On Read All Player Stats:", "On Read All Player Stats:",
					"On Experience Change:", "On Read All Player Stats:", "On Experience Change:" }, Relayed(log));
			}
		}

		[Fact]
		public void Experience()
		{
			Fresh();
			Levels("Novice", "Apprentice", "Adept", "Veteran", "Master");
			plyBlox b = Scene(Event("In", Universal("ann", "pw", true)), Event("Xp", XP(350)), Event("Levels", Block<ReadXPLevelsMetaData>()));
			using (LogCapture log = new LogCapture())
			{
				Do(b, "In");
				Do(b, "Xp");
				Assert.Equal(350, User.current.experiencePoints);
				// 350 is at least 300 but below 600, so level 2; 700 reaches level 3.
				Assert.Equal(2, User.current.experienceLevel);
				Do(b, "Xp");
				Assert.Equal(700, User.current.experiencePoints);
				Assert.Equal(3, User.current.experienceLevel);
				Do(b, "Levels");
				Assert.Equal(new[] { "Novice", "Apprentice", "Adept", "Veteran", "Master" }, LoadSave.xpLevels.Select(l => l.statusTitle));
				Assert.Equal(5, Got(b, "On XP Level Meta Data")["data"]["xp_levels"].Count);
				Assert.Equal(new[] { "On Auth Success:", "On Experience Change:", "On Experience Change:", "On XP Level Meta Data:" }, Relayed(log));
			}
		}

		[Fact]
		public void Achievements()
		{
			Fresh();
			BrainCloudServer.achievements.Add(new BrainCloudServer.AchievementDef { id = "FIRST_LOGIN", title = "Welcome" });
			BrainCloudServer.achievements.Add(new BrainCloudServer.AchievementDef { id = "MASTER", title = "Master", description = "Reach the last level.", imageUrl = "" });
			LoopWithAchievements loop = With(Block<LoopWithAchievements>(), Block<Debug_plyBlock>(d => d.val = Temp("id")), Block<Debug_plyBlock>(d => d.val = Temp("awarded")));
			plyBlox b = Scene(Event("In", Universal("ann", "pw", true)), Event("Read", Block<ReadAchievements>()), Event("Loop", loop));
			using (LogCapture log = new LogCapture())
			{
				Do(b, "In");
				// Awards FIRST_LOGIN on the server side only, so Read must report it.
				BrainCloudServer.session.awarded.Add("FIRST_LOGIN");
				Do(b, "Read");
				Assert.Equal(new[] { "FIRST_LOGIN", "MASTER" }, LoadSave.achievements.Select(a => a.id));
				b.RunEvent("Loop");
				// The loop runs without a frame and logs each id with its awarded flag, in
				// definition order.
				Assert.Equal(new[] { "On Auth Success:", "On Read Achievements:", "FIRST_LOGIN", "True", "MASTER", "False" }, log.Lines);
			}
			plyEvent ev = b.GetEvent("Loop");
			// After the loop the event's temps hold the last achievement's fields.
			Assert.Equal("Master", ev.GetTempVarValue("title"));
			Assert.Equal("Reach the last level.", ev.GetTempVarValue("description"));
			Assert.Equal("", ev.GetTempVarValue("imageUrl"));
		}

		[Fact]
		public void Leaderboards()
		{
			Fresh();
			plyBlox b = Scene(Event("Ann", Universal("ann", "pw", true)), Event("Bob", Universal("bob", "pw", true)), Event("Out", Out()),
				Event("Post30", Post(30, null)), Event("Post50", Post(50, "{\"hero\":\"mage\"}")),
				Event("Page", Block<GetLeaderboardPage>(g => g.from = String("top"))),
				Event("Reset", Block<ResetLeaderboardScore>(r => r.from = String("top"))));
			Do(b, "Ann");
			Do(b, "Post30");
			Do(b, "Out");
			Do(b, "Bob");
			Do(b, "Post50");
			using (LogCapture log = new LogCapture())
			{
				// Two page requests before a single frame produce one On Read Leaderboard, as the
				// final relay list shows.
				b.RunEvent("Page");
				b.RunEvent("Page");
				Frame();
				JsonData page = Got(b, "On Read Leaderboard")["data"];
				Assert.Equal(2, (int)page["leaderboardSize"]);
				// Entries are ordered by score, highest first, and the optional json comes back
				// under data.
				Assert.Equal(new[] { 50, 30 }, new[] { (int)page["leaderboard"][0]["score"], (int)page["leaderboard"][1]["score"] });
				Assert.Equal("mage", (string)page["leaderboard"][0]["data"]["hero"]);
				// Bob is still signed in, so the reset removes his 50 and fires no relayed
				// outcome.
				Do(b, "Reset");
				Do(b, "Page");
				page = Got(b, "On Read Leaderboard")["data"];
				Assert.Equal(1, page["leaderboard"].Count);
				Assert.Equal(30, (int)page["leaderboard"][0]["score"]);
				Assert.Equal(new[] { "On Read Leaderboard:", "On Read Leaderboard:" }, Relayed(log));
			}
		}

		[Fact]
		public void PlayerStateAndProfile()
		{
			Fresh();
			Dictionary<string, object> attrs = new Dictionary<string, object> { { "hat", "red" }, { "size", 3 } };
			plyBlox b = Scene(Event("In", Universal("ann", "pw", true)), Event("Name", Block<UpdatePlayerName>(n => n.name = String("Annie"))),
				Event("Attrs", SetTemp("attrs", Any(attrs)), Block<UpdateAttributes>(u => u.name = String("attrs"))),
				Event("State", Block<ReadPlayerState>()));
			using (LogCapture log = new LogCapture())
			{
				Do(b, "In");
				Do(b, "Name");
				Assert.Equal("Annie", User.current.playerName);
				Do(b, "Name");
				Do(b, "Attrs");
				Do(b, "State");
				JsonData state = Got(b, "On Player State")["data"];
				Assert.Equal("Annie", (string)state["playerName"]);
				Assert.Equal("red", (string)state["attributes"]["hat"]);
				Assert.Equal(3, (int)state["attributes"]["size"]);
				// Each UpdatePlayerName run and the attribute update report On Success.
				Assert.Equal(new[] { "On Auth Success:", "On Success:", "On Success:", "On Player State:" }, Relayed(log));
			}
		}

		[Fact]
		public void UpdateAttributesWithoutADictionaryReachesTheErrorEvent()
		{
			Fresh();
			plyBlox b = Scene(Event("In", Universal("ann", "pw", true)), Event("Attrs", SetTemp("attrs", Any("red")), Block<UpdateAttributes>(u => u.name = String("attrs"))));
			Do(b, "In");
			using (LogCapture log = new LogCapture())
			{
				Do(b, "Attrs");
				// A string where a dictionary is expected fires On Error with reason 40001.
				Assert.Equal(new[] { "On Error:40001" }, Relayed(log));
			}
		}

		[Fact]
		public void LocalValidationRefusesBeforeAnyRequest()
		{
			(plyEvent pre, plyBlock block, string outcome, int reason)[] cases = {
				(null, Email("", "pw", true), "On Auth Error", 0),
				(null, Email("ann.x.org", "pw", true), "On Auth Error", 1),
				(null, Universal("bob", "", true), "On Auth Error", 0),
				(Event("In", Universal("cy", "pw", true)), Block<UpdatePlayerName>(n => n.name = String("Bo")), "On Error", 1) };
			// Each case is refused before any request: the outcome fires once with a local reason
			// code, status stays 0, and the event stops before setting "after".
			foreach (var c in cases)
			{
				Fresh();
				plyEvent go = Event("Go", c.block, SetLocal("after", Int(1)));
				plyBlox b = c.pre == null ? Scene(go) : Scene(c.pre, go);
				if (c.pre != null) Do(b, "In");
				using (LogCapture log = new LogCapture())
				{
					Do(b, "Go");
					// Running Go a second time still yields a single relay line.
					Do(b, "Go");
					Assert.Equal(new[] { c.outcome + ":" + c.reason }, Relayed(log));
				}
				Assert.False(b.LocalVariableDefined("after"));
				Assert.Equal(0, b.GetEvent(c.outcome).GetTempVarValue("status"));
				Assert.False(string.IsNullOrEmpty((string)Got(b, c.outcome)["status_message"]));
			}
			Assert.Equal(new[] { "Universal:cy" }, BrainCloudServer.accounts.Keys);
			// Only the precondition sign-in created an account, and the refused name left its
			// player name empty.
			Assert.Equal("", BrainCloudServer.accounts["Universal:cy"].playerName);
		}

		[Fact]
		public void ServerFailuresReachTheErrorEvent()
		{
			Fresh();
			plyBlox b = Scene(Event("In", Universal("ann", "pw", true)), Event("Out", Out()),
				Event("Page", Block<GetLeaderboardPage>(g => g.from = String("none"))),
				Event("Inc", SetTemp("bad", Any(new Dictionary<string, object> { { "wood", "lots" } })), Block<IncrementStats>(i => i.name = String("bad"))),
				Event("Reset", Reset("nobody@x.org")));
			Do(b, "In");
			using (LogCapture log = new LogCapture())
			{
				Do(b, "Page");
				Do(b, "Page");
				Do(b, "Inc");
				Do(b, "Out");
				Do(b, "Reset");
				// The unknown leaderboard fails on each request, a non-numeric stat gives 40001,
				// and the password reset for an unknown email, sent while signed out, gives 40209.
				Assert.Equal(new[] { "On Error:40410", "On Error:40410", "On Error:40001", "On Logout:", "On Error:40209" }, Relayed(log));
			}
			JsonData body = Got(b, "On Error");
			Assert.Equal(400, (int)body["status"]);
			Assert.Equal(40209, (int)body["reason_code"]);
			// The HTTP status is exposed both in the JSON body and as the "status" temp variable.
			Assert.Equal(400, b.GetEvent("On Error").GetTempVarValue("status"));
		}

		[Fact]
		public void BlocksNeedASessionAndTheirFields()
		{
			Fresh();
			using (LogCapture log = new LogCapture())
			{
				plyBlox b = Scene(Event("In", Universal("ann", "pw", true)), Event("Out", Out()),
					Event("Go", Block<ReadAllPlayerStats>(), XP(5), Block<GetLeaderboardPage>(), Block<LoopWithAchievements>(), SetLocal("after", Int(1))));
				Do(b, "In");
				Do(b, "In");
				Do(b, "Out");
				Do(b, "Go");
				const string need = "You need to be Authenticated to BrainCloud before do this.";
				// The missing Leaderboard Id is logged when the blox is built, before any event
				// runs. The second In is refused without a relay. After logout, each block in Go
				// logs its own error and the event never reaches SetLocal.
				Assert.Equal(new[] {
					"Error: [Blox] [Go] [GetLeaderboardPage] A Leaderboard Id must be set.",
					"On Auth Success:",
					"Error: [Blox] [In] [AuthenticateUniversal] You are already authenticated with BrainCloud",
					"On Logout:",
					"Error: [Blox] [Go] [ReadAllPlayerStats] " + need,
					"Error: [Blox] [Go] [IncrementXP] " + need,
					"Error: [Blox] [Go] [GetLeaderboardPage] The block is invalid and was not run.",
					"Error: [Blox] [Go] [LoopWithAchievements] " + need }, log.Lines);
				Assert.False(b.LocalVariableDefined("after"));
			}
		}
	}
}
