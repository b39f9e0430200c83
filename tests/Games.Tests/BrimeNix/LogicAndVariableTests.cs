/*
 * Each case builds a blox from blocks with the BloxScene helpers, runs one or more events with
 * RunEvent or StandIn.RunFrame, and then reads the temp, local, global and list values the blocks
 * left behind. Error lines are captured with LogCapture and compared in the form "Error: [Blox]
 * [event] [block type] message". Many events end with SetTemp("after", Int(1)): when that temp is
 * undefined afterwards, the chain stopped before its last block. The private helpers at the end
 * build the common blocks, some by setting named fields through reflection. Most cases call
 * StandIn.Reset first, so state from an earlier case is not read.
 */
using System;
using System.Collections.Generic;
using brimeNix;
using cyveTra;
using Games.Tests.CyveTra;
using UnityEngine;
using Xunit;
using static Games.Tests.BloxScene;

namespace Games.Tests.BrimeNix
{
	/// <summary>
	/// The helpers Two, Pair and Meta find a block's fields by name at run time. A renamed field
	/// makes GetField return null, and the SetValue call on that null then throws.
	/// </summary>
	public class LogicAndVariableTests
	{
		/// <summary>
		/// Each line evaluates one comparison block through Two, which wraps it in Eval. The
		/// expected value is the block's result.
		/// </summary>
		[Fact]
		public void ComparisonsAndBooleanLogic()
		{
			StandIn.Reset();
			Assert.Equal(false, Two<ANDComparison_plyBlock>(Bool(true), Bool(false)));
			Assert.Equal(true, Two<ANDComparison_plyBlock>(Bool(true), Bool(true)));
			Assert.Equal(true, Two<Color_IsEqualComparison_plyBlock>(Color(new Color(1, 0, 0, 1)), Color(new Color(1, 0, 0, 1))));
			Assert.Equal(false, Two<Rect_IsEqualComparison_plyBlock>(R(0, 0, 2, 2), R(0, 0, 2, 3)));
			Assert.Equal(true, Two<String_IsEqualComparison_plyBlock>(String("a"), String("a")));
			Assert.Equal(true, Two<Vector2_IsEqualComparison_plyBlock>(V2(1, 2), V2(1, 2)));
			Assert.Equal(false, Two<Vector3_IsEqualComparison_plyBlock>(V3(1, 2, 3), V3(1, 2, 4)));
			Assert.Equal(true, Two<Int_IsEqualComparison_plyBlock>(Int(3), Int(3)));
			Assert.Equal(false, Two<Float_IsEqualComparison_plyBlock>(Float(0.5f), Float(0.25f)));
			// The literal 1.0000001f rounds to the next float above 1, so the two values differ by
			// one step. Only an approximate comparison can call them equal.
			Assert.Equal(true, Two<Approximately_plyBlock>(Float(1f), Float(1.0000001f)));
			// Mixed number types compare by value: 2 < 3.5 holds, and so does 2.5 > 2 below.
			Assert.Equal(true, Two<IsSmallerComparison_plyBlock>(Int(2), Float(3.5f)));
			// Two strings compare as text, so "apple" comes before "banana".
			Assert.Equal(true, Two<IsSmallerEqualComparison_plyBlock>(String("apple"), String("banana")));
			Assert.Equal(true, Two<IsBiggerComparison_plyBlock>(Float(2.5f), Int(2)));
			// a string on either side compares as text: "2" >= "10"
			Assert.Equal(true, Two<IsBiggerEqualComparison_plyBlock>(Int(2), String("10")));
			// The point (5,5) lies inside the rect from (0,0) with size 10 by 10.
			Assert.Equal(true, Two<Rect_Contains_plyBlock>(R(0, 0, 10, 10), V2(5, 5)));
			// The local "none" is never set, so the not-null check is expected to give false.
			Assert.Equal(false, Eval(Block<IsVariableValueNotNull_plyBlock>(b => b.v = Local("none"))));

			// IsSmaller is given two Vector2 values, a pair the test expects the block to reject.
			IsSmallerComparison_plyBlock bad = Block<IsSmallerComparison_plyBlock>(b => { b.var1 = V2(1, 1); b.var2 = V2(2, 2); });
			plyBlox blox = Make(Event("Cmp", bad, SetTemp("after", Int(1))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Cmp");
				// One error line is expected, and the later SetTemp never runs, so "after" stays
				// undefined.
				Assert.Equal(new[] { "Error: [Blox] [Cmp] [IsSmallerComparison_plyBlock] Could not compare the values in this way." }, log.Lines);
			}
			Assert.False(blox.GetEvent("Cmp").TempVariableDefined("after"));
		}

		/// <summary>
		/// This case writes globals once and reads them back through each typed getter.
		/// </summary>
		[Fact]
		public void GlobalVariables()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Blox");
			// gScore holds the int 5, so the reads give 5, 5f, "5", true and 5. Reading "gMade",
			// which is not yet defined, gives null and creates it with type SystemObject.
			// Converting gScore to a Rect logs an error but still yields a default Rect, and the
			// chain goes on. The missing "gNone" ends the event before "after".
			plyBlox blox = Make(go, Event("Globals",
				Block<SetGlobalVar_plyBlock>(b => { b.varName = "gScore"; b.toValue = Int(5); b.persist = true; }),
				Block<SetGlobalVar_plyBlock>(b => { b.varName = "gSelf"; b.toValue = Object(go); }),
				SetTemp("defined", Block<GlobalVarDefined_plyBlock>(b => b.varName = "gScore")),
				SetTemp("int", Block<GetGlobalVar_asInt_plyBlock>(b => b.varName = "gScore")),
				SetTemp("float", Block<GetGlobalVar_asFloat_plyBlock>(b => b.varName = "gScore")),
				SetTemp("string", Block<GetGlobalVar_asString_plyBlock>(b => b.varName = "gScore")),
				SetTemp("bool", Block<GetGlobalVar_asBool_plyBlock>(b => b.varName = "gScore")),
				SetTemp("object", Block<GetGlobalVar_asSystemObject_plyBlock>(b => b.varName = "gScore")),
				SetTemp("blox", Block<GetGlobalVar_asBlox_plyBlock>(b => b.varName = "gSelf")),
				SetTemp("made", Block<GlobalVar_plyBlock>(b => b.varName = "gMade")),
				SetTemp("rect", Block<GetGlobalVar_asRect_plyBlock>(b => b.varName = "gScore")),
				Block<GetGlobalVar_asVector2_plyBlock>(b => { b.varName = "gNone"; b.stopAllOnError = false; }),
				SetTemp("after", Int(1))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Globals");
				Assert.Equal(new[]
				{
					"Error: [Blox] [Globals] [GetGlobalVar_asRect_plyBlock] The variable value can't be converted [gScore] [Int]",
					"Error: [Blox] [Globals] [GetGlobalVar_asVector2_plyBlock] The variable could not be found [gNone]"
				}, log.Lines);
			}
			plyEvent ev = blox.GetEvent("Globals");
			Assert.Equal(new object[] { true, 5, 5f, "5", true, 5, blox, null, new Rect() },
				Temps(ev, "defined", "int", "float", "string", "bool", "object", "blox", "made", "rect"));
			Assert.False(ev.TempVariableDefined("after"));
			// blox.BloxGlobal is the same object as plyBloxGlobal.Instance, so globals written by
			// one blox are seen by every other blox.
			Assert.Same(plyBloxGlobal.Instance, blox.BloxGlobal);
			Assert.True(blox.BloxGlobal.GetVariable("gScore").persist);
			Assert.True(blox.BloxGlobal.VariableDefined("gMade"));
			Assert.Equal(VariableType.SystemObject, blox.BloxGlobal.GetVariable("gMade").type);
		}

		/// <summary>
		/// This case sets local variables on its own blox and, through a target, on another blox.
		/// </summary>
		[Fact]
		public void LocalVariables()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Self");
			plyBlox other = Make(new GameObject("Other"));
			// The event is named "Start" and runs from StandIn.RunFrame rather than RunEvent. "hp"
			// is written to other through b.target, which is why self does not define it
			// afterwards. Reading the Vector3 (1,2,3) as a Vector2 drops z and gives (1,2).
			// Reading the int 9 as a string gives "9". Asking for a blox from the GameObject "me"
			// yields the plyBlox on it, which is self.
			plyBlox self = Make(go, Event("Start",
				SetLocal("pos", V3(1, 2, 3)),
				SetLocal("me", Object(go)),
				Block<SetLocalVar_plyBlock>(b => { b.varName = "hp"; b.toValue = Int(9); b.target = Blox(other); b.persist = true; }),
				SetTemp("pos", Block<GetLocalVar_asVector3_plyBlock>(b => b.varName = "pos")),
				SetTemp("xy", Block<GetLocalVar_asVector2_plyBlock>(b => b.varName = "pos")),
				SetTemp("hp", Block<GetLocalVar_asInt_plyBlock>(b => { b.varName = "hp"; b.target = Blox(other); })),
				SetTemp("otherHas", Block<LocalVarDefined_plyBlock>(b => { b.varName = "hp"; b.target = Blox(other); })),
				SetTemp("selfHas", Block<LocalVarDefined_plyBlock>(b => b.varName = "hp")),
				SetTemp("go", Block<GetLocalVar_asGameObject_plyBlock>(b => b.varName = "me")),
				SetTemp("blox", Block<GetLocalVar_asBlox_plyBlock>(b => b.varName = "me")),
				SetTemp("object", Block<GetLocalVar_asUnityObject_plyBlock>(b => b.varName = "me")),
				SetTemp("text", Block<GetLocalVar_asString_plyBlock>(b => { b.varName = "hp"; b.target = Blox(other); })),
				SetTemp("made", Local("made"))));
			StandIn.RunFrame();
			// The frame run must not record an exception; otherwise the temps below would not be
			// meaningful.
			Assert.Null(StandIn.lastException);
			Assert.Equal(new object[] { new Vector3(1, 2, 3), new Vector2(1, 2), 9, true, false, go, self, go, "9", null },
				Temps(self.GetEvent("Start"), "pos", "xy", "hp", "otherHas", "selfHas", "go", "blox", "object", "text", "made"));
			Assert.True(other.GetLocalVariable("hp").persist);
			Assert.False(self.LocalVariableDefined("hp"));
			// Reading the undefined local "made" returns null but defines it, the same as the
			// undefined global earlier.
			Assert.True(self.LocalVariableDefined("made"));
			using (LogCapture log = new LogCapture())
			{
				// Eval runs on a fresh GameObject, so "nope" cannot exist there. The read gives
				// the default 0f and logs one error under the event name "Eval".
				Assert.Equal(0f, Eval(Block<GetLocalVar_asFloat_plyBlock>(b => b.varName = "nope")));
				Assert.Equal(new[] { "Error: [Blox] [Eval] [GetLocalVar_asFloat_plyBlock] The variable could not be found [nope]" }, log.Lines);
			}
		}

		/// <summary>
		/// Temp variables belong to one event, while return values can be read across events.
		/// </summary>
		[Fact]
		public void TempVariablesAndEventReturnValue()
		{
			StandIn.Reset();
			// In Calc, n=4 is read as a float to give 4f. The string "7" parses to the int 7,
			// V2(1,2) widens to (1,2,0), and reading "fresh" gives null but defines it. The
			// event's return value is set to 4.
			plyBlox blox = Make(
				Event("Calc",
					SetTemp("n", Int(4)),
					SetTemp("s", String("7")),
					SetTemp("v", V2(1, 2)),
					SetTemp("f", Block<GetTempVar_asFloat_plyBlock>(b => b.varName = "n")),
					SetTemp("i", TempInt("s")),
					SetTemp("v3", Block<GetTempVar_asVector3_plyBlock>(b => b.varName = "v")),
					SetTemp("copy", Block<GetTempVar_plyBlock>(b => b.varName = "n")),
					SetTemp("ref", Temp("fresh")),
					Block<EventReturnSet_plyBlock>(b => b.val = TempInt("n"))),
				Event("Read",
					SetTemp("calc", Block<EventReturnGet_plyBlock>(b => b.eventName = String("Calc"))),
					Block<EventReturnSet_plyBlock>(b => b.val = String("done")),
					SetTemp("own", Block<EventReturnGet_plyBlock>())));
			// Calc has to run before Read, because Read takes Calc's return value (4) by event
			// name.
			blox.RunEvent("Calc");
			blox.RunEvent("Read");
			plyEvent calc = blox.GetEvent("Calc"), read = blox.GetEvent("Read");
			Assert.Equal(new object[] { 4f, 7, new Vector3(1, 2, 0), 4, null }, Temps(calc, "f", "i", "v3", "copy", "ref"));
			Assert.True(calc.TempVariableDefined("fresh"));
			Assert.Equal(4, calc.returnValue);
			// An EventReturnGet with no eventName reads the current event's own return, here
			// "done", which was set one block earlier.
			Assert.Equal(new object[] { 4, "done" }, Temps(read, "calc", "own"));
			Assert.Equal("done", read.returnValue);
			// The "n" defined in Calc is not visible from Read, which shows that temps are kept
			// per event.
			Assert.False(read.TempVariableDefined("n"));
		}

		/// <summary>
		/// Meta values are set directly on graph g and on its startNode, then read through meta
		/// blocks evaluated in Eval.
		/// </summary>
		[Fact]
		public void MetadataReads()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			GraphScene.Author(prefab, "Meta");
			plyGraphManager m = GraphScene.Play(prefab);
			plyGraph g = m.graphs[0];
			g.SetMetaDataValue("hp", 7);
			g.SetMetaDataValue("tag", "orc");
			g.SetMetaDataValue("tint", new Color(1, 0, 0, 1));
			g.SetMetaDataValue("mgr", m);
			g.startNode.SetMetaDataValue("speed", 2.5f);
			Assert.Equal(true, Eval(Meta<MetaDefined_plyBlock>(g, "hp")));
			Assert.Equal(false, Eval(Meta<MetaDefined_plyBlock>(g, "nope")));
			Assert.Equal(7, Eval(Meta<GetMeta_asInt_plyBlock>(g, "hp")));
			Assert.Equal(7f, Eval(Meta<GetMeta_asFloat_plyBlock>(g, "hp")));
			Assert.Equal(true, Eval(Meta<GetMeta_asBool_plyBlock>(g, "hp")));
			Assert.Equal(7, Eval(Meta<GetMeta_asSystemObject_plyBlock>(g, "hp")));
			Assert.Equal("orc", Eval(Meta<GetMeta_asString_plyBlock>(g, "tag")));
			Assert.Equal(new Color(1, 0, 0, 1), Eval(Meta<GetMeta_asColor_plyBlock>(g, "tint")));
			Assert.Same(m, Eval(Meta<GetMeta_asComponent_plyBlock>(g, "mgr")));
			Assert.Same(m, Eval(Meta<GetMeta_asUnityObject_plyBlock>(g, "mgr")));
			Assert.Same(m.gameObject, Eval(Meta<GetMeta_asGameObject_plyBlock>(g, "mgr")));
			// The float 2.5f is read as an int and expected to give 2.
			Assert.Equal(2, Eval(Meta<GetMeta_asInt_plyBlock>(g.startNode, "speed")));
			using (LogCapture log = new LogCapture())
			{
				Assert.Equal(new Rect(), Eval(Meta<GetMeta_asRect_plyBlock>(g, "tag")));
				Assert.Equal(0, Eval(Meta<GetMeta_asInt_plyBlock>(g, "nope")));
				// The target is a string, not a graph, so the block is expected to give false and
				// log "The Target is invalid".
				Assert.Equal(false, Eval(Meta<MetaDefined_plyBlock>("not a graph", "hp")));
				Assert.Equal(new[]
				{
					"Error: [Blox] [Eval] [GetMeta_asRect_plyBlock] The variable value can't be converted [tag] [String]",
					"Error: [Blox] [Eval] [GetMeta_asInt_plyBlock] The variable could not be found [nope]",
					"Error: [Blox] [Eval] [MetaDefined_plyBlock] The Target is invalid"
				}, log.Lines);
			}
		}

		/// <summary>
		/// This case traces one named list through its blocks. The bag starts as [1,2,"x",2].
		/// RemoveVal 2 removes only the first 2, leaving [1,"x",2], and RemoveAt 0 leaves ["x",2].
		/// So len=2 and at1=2. The copy to other is made before Clear, so it keeps ["x",2], and
		/// cleared is 0.
		/// </summary>
		[Fact]
		public void NamedListsOnABlox()
		{
			StandIn.Reset();
			plyBlox other = Make(new GameObject("Other"));
			List_Len_plyBlock missing = Block<List_Len_plyBlock>(b => { b.name = String("none"); b.stopAllOnError = false; });
			plyBlox blox = Make(Event("Lists",
				Block<List_Create_plyBlock>(b => { b.name = String("bag"); b.saveIn = Local("bagRef"); }),
				Add("bag", Int(1)), Add("bag", Int(2)), Add("bag", String("x")), Add("bag", Int(2)),
				Block<List_RemoveVal_plyBlock>(b => { b.name = String("bag"); b.val = Int(2); }),
				Block<List_RemoveAt_plyBlock>(b => { b.name = String("bag"); b.idx = Int(0); }),
				SetTemp("len", Len("bag")),
				SetTemp("at1", Block<List_GetVal_plyBlock>(b => { b.name = String("bag"); b.idx = Int(1); })),
				SetTemp("list", Block<List_Get_plyBlock>(b => b.name = String("bag"))),
				Block<List_Copy_plyBlock>(b => { b.name1 = String("bag"); b.name2 = String("copy"); b.target = Blox(other); }),
				Block<List_Clear_plyBlock>(b => b.name = String("bag")),
				SetTemp("cleared", Len("bag")),
				missing,
				SetTemp("after", Int(1))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Lists");
				Assert.Equal(new[] { "Error: [Blox] [Lists] [List_Len_plyBlock] The List could not be found." }, log.Lines);
			}
			plyEvent ev = blox.GetEvent("Lists");
			Assert.Equal(new object[] { 2, 2, 0 }, Temps(ev, "len", "at1", "cleared"));
			// List_Get and saveIn both hand out the same list object, not a copy, so Assert.Same
			// holds.
			Assert.Same(blox.GetList("bag"), ev.GetTempVarValue("list"));
			Assert.Same(blox.GetList("bag"), blox.GetLocalVarValue("bagRef"));
			Assert.Equal(new List<object> { "x", 2 }, other.GetList("copy"));
			// The failed Len on "none" leaves -1 in the block's value field. Even with
			// stopAllOnError false, the event ends before "after".
			Assert.Equal(-1, missing.value);
			Assert.False(ev.TempVariableDefined("after"));
		}

		/// <summary>
		/// Each plyEventArg becomes a temp variable of the event, so TempBool("c") reads the value
		/// passed to RunEvent.
		/// </summary>
		[Fact]
		public void Conditionals()
		{
			StandIn.Reset();
			plyBlox blox = Make(Event("Check",
				With(Block<IfCondition_plyBlock>(b => b.val = TempBool("c")), SetTemp("r", String("if"))),
				With(Block<ElseCondition_plyBlock>(), SetTemp("r", String("else")))));
			blox.RunEvent("Check", new plyEventArg("c", true));
			Assert.Equal("if", blox.GetEvent("Check").GetTempVarValue("r"));
			blox.RunEvent("Check", new plyEventArg("c", false));
			Assert.Equal("else", blox.GetEvent("Check").GetTempVarValue("r"));
		}

		/// <summary>
		/// Trace of "seen": RepeatCount 3 adds 0,1,2. LoopWith 5..7 includes the end, adding 5,6,7.
		/// With oneLess, 0..2 adds 0,1, and 0..0 adds nothing. Afterwards the counters hold the
		/// value that ended each loop: i=3, j=8, k=2. The while loop raises n to 4.
		/// </summary>
		[Fact]
		public void LoopsAndStop()
		{
			StandIn.Reset();
			plyBlox blox = Make(Event("Update",
				Block<List_Create_plyBlock>(b => b.name = String("seen")),
				With(Block<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = Int(3); }), Add("seen", TempInt("i"))),
				With(Block<LoopWith_plyBlock>(b => { b.counterName = "j"; b.startCount = Int(5); b.endCount = Int(7); }), Add("seen", TempInt("j"))),
				With(Block<LoopWith_plyBlock>(b => { b.counterName = "k"; b.startCount = Int(0); b.endCount = Int(2); b.oneLess = true; }), Add("seen", TempInt("k"))),
				With(Block<LoopWith_plyBlock>(b => { b.counterName = "e"; b.startCount = Int(0); b.endCount = Int(0); b.oneLess = true; }), Add("seen", TempInt("e"))),
				SetTemp("n", Int(0)),
				With(Block<WhileLoop_plyBlock>(b => b.val = Lt(TempInt("n"), Int(4))), SetTemp("n", Plus(TempInt("n"), Int(1)))),
				Block<Exit_plyBlock>(),
				SetTemp("after", Int(1))));
			StandIn.RunFrame();
			plyEvent ev = blox.GetEvent("Update");
			Assert.Equal(new List<object> { 0, 1, 2, 5, 6, 7, 0, 1 }, blox.GetList("seen"));
			Assert.Equal(new object[] { 3, 8, 2, 4 }, Temps(ev, "i", "j", "k", "n"));
			Assert.False(ev.TempVariableDefined("after"));
		}

		/// <summary>
		/// Pick runs If/ElseIf/Else with the c and d arguments. Loose puts an Else after a SetTemp,
		/// so the Else has no If before it.
		/// </summary>
		[Fact]
		public void ChainHandsEachReturnToTheNextBlock()
		{
			StandIn.Reset();
			plyBlox blox;
			using (LogCapture log = new LogCapture())
			{
				blox = Make(
					Event("Pick",
						With(Block<IfCondition_plyBlock>(b => b.val = TempBool("c")), Add("ran", String("if"))),
						With(Block<ElseIfCondition_plyBlock>(b => b.val = TempBool("d")), Add("ran", String("elseif"))),
						With(Block<ElseCondition_plyBlock>(), Add("ran", String("else")))),
					Event("Loose",
						SetTemp("c", Bool(false)),
						With(Block<ElseCondition_plyBlock>(), Add("ran", String("loose"))),
						Add("ran", String("next"))));
				// The misplaced Else is reported while Make builds the blox, before any event
				// runs.
				Assert.Equal(new[] { "Error: [Blox] [Loose] [ElseCondition_plyBlock] The Else Condition must follow an If or ElseIf Condition." }, log.Lines);
			}
			blox.CreateList("ran");
			Assert.Equal("if", Pick(blox, true, true));
			Assert.Equal("elseif", Pick(blox, false, true));
			Assert.Equal("else", Pick(blox, false, false));
			using (LogCapture log = new LogCapture())
			{
				blox.ClearList("ran");
				blox.RunEvent("Loose");
				// When run, the invalid Else is skipped with an error, and the block after it
				// still runs, so "ran" holds only "next".
				Assert.Equal(new[] { "Error: [Blox] [Loose] [ElseCondition_plyBlock] The block is invalid and was not run." }, log.Lines);
				Assert.Equal(new List<object> { "next" }, blox.GetList("ran"));
			}
		}

		/// <summary>
		/// Exit leaves the loop and the whole event. Break leaves only the innermost loop.
		/// </summary>
		[Fact]
		public void ExitAndBreakThroughContainersAndLoops()
		{
			StandIn.Reset();
			plyBlox blox = Make(
				Event("ExitLoop",
					With(Block<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = Int(5); }),
						Add("ran", TempInt("i")),
						With(Block<IfCondition_plyBlock>(b => b.val = Pair<Int_IsEqualComparison_plyBlock>(TempInt("i"), Int(1))), Block<Exit_plyBlock>())),
					SetTemp("after", Int(1))),
				Event("BreakLoop",
					With(Block<RepeatCountLoop_plyBlock>(b => { b.counterName = "o"; b.count = Int(2); }),
						With(Block<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = Int(3); }), Add("ran", TempInt("i")), Block<BreakBlock>()),
						Add("ran", String("o"))),
					SetTemp("after", Int(1))));
			blox.CreateList("ran");
			blox.RunEvent("ExitLoop");
			// i=0 is added, then i=1 is added and equals 1, so Exit fires. The list is [0,1] and
			// "after" never runs.
			Assert.Equal(new List<object> { 0, 1 }, blox.GetList("ran"));
			Assert.False(blox.GetEvent("ExitLoop").TempVariableDefined("after"));
			blox.ClearList("ran");
			blox.RunEvent("BreakLoop");
			// In each of the 2 outer passes, the inner loop adds 0 and then breaks, and the outer
			// loop adds "o". "after" is still set, because Break does not end the event.
			Assert.Equal(new List<object> { 0, "o", 0, "o" }, blox.GetList("ran"));
			Assert.Equal(1, blox.GetEvent("BreakLoop").GetTempVarValue("after"));
		}

		/// <summary>
		/// ErrorBlox(true) and ErrorBlox(false) differ only in stopAllOnError on the failing add.
		/// </summary>
		[Fact]
		public void ErrorStopsEventAndBloxAndDeadLoopGuard()
		{
			StandIn.Reset();
			plyBlox halting = ErrorBlox(true), going = ErrorBlox(false);
			using (LogCapture log = new LogCapture())
			{
				halting.RunEvent("Fail");
				going.RunEvent("Fail");
				// Both blox log the same add failure once, since each loop stops after its first
				// pass.
				Assert.Equal(2, Array.FindAll(log.Lines, l => l == "Error: [Blox] [Fail] [List_AddVal_plyBlock] Could not add value to List.").Length);
			}
			halting.RunEvent("Later");
			going.RunEvent("Later");
			// Only i=0 is added before the failing add, so "ran" is [0].
			Assert.Equal(new List<object> { 0 }, halting.GetList("ran"));
			Assert.False(halting.GetEvent("Fail").TempVariableDefined("after"));
			// With stopAllOnError true, later events of that blox no longer run. With false,
			// "Later" still runs.
			Assert.False(halting.GetEvent("Later").TempVariableDefined("x"));
			Assert.True(going.GetEvent("Later").TempVariableDefined("x"));

			// "Loop" never ends on its own, because its condition is always true. "Damp" passes a
			// string temp where SmoothDamp expects a float velocity.
			plyBlox loop = Make(Event("Loop",
				SetTemp("n", Int(0)),
				With(Block<WhileLoop_plyBlock>(b => b.val = Bool(true)), SetTemp("n", Plus(TempInt("n"), Int(1)))),
				SetTemp("after", Int(1))),
				Event("Damp", SetTemp("vel", String("fast")), Mk<Mathf_SmoothDamp_plyBlock>(Float(0), Float(1), Temp("vel"), Float(1), Float(1)), SetTemp("after", Int(1))));
			using (LogCapture log = new LogCapture())
			{
				loop.RunEvent("Loop");
				loop.RunEvent("Damp");
				Assert.Equal(2, log.Lines.Length);
				Assert.Equal("Error: [Blox] [Loop] [WhileLoop_plyBlock] Possible dead loop detected. It has repeated more than 1000 times.", log.Lines[0]);
				Assert.StartsWith("Error: [Blox] [Damp] [Mathf_SmoothDamp_plyBlock] Unable to cast", log.Lines[1]);
			}
			// The loop guard stops at n=1000 and lets the chain go on, so "after" is 1. The cast
			// failure in "Damp" instead ends its event.
			Assert.Equal(new object[] { 1000, 1 }, Temps(loop.GetEvent("Loop"), "n", "after"));
			Assert.False(loop.GetEvent("Damp").TempVariableDefined("after"));
		}

		/// <summary>
		/// This case checks how values convert, and which type a variable takes when it is assigned
		/// again.
		/// </summary>
		[Fact]
		public void VariablesKeepTheirTypeAcrossScopes()
		{
			StandIn.Reset();
			// v is first 3 and is read back as an int, then set to "hi", which gives it type
			// String. gf=2.7f read as an int gives 2, so the conversion truncates. "12" parses to
			// 12. The int plus block turns 2 + 1.5 into 3, an int. "abc" cannot become a float and
			// yields 0f.
			plyBlox blox = Make(Event("Types",
				SetLocal("v", Int(3)),
				SetTemp("local", Block<GetLocalVar_asSystemObject_plyBlock>(b => b.varName = "v")),
				SetLocal("v", String("hi")),
				Block<SetGlobalVar_plyBlock>(b => { b.varName = "gf"; b.toValue = Float(2.7f); }),
				SetTemp("gInt", Block<GetGlobalVar_asInt_plyBlock>(b => b.varName = "gf")),
				SetTemp("gBool", Block<GetGlobalVar_asBool_plyBlock>(b => b.varName = "gf")),
				SetTemp("s", String("12")),
				SetTemp("sInt", TempInt("s")),
				SetTemp("sum", Plus(Int(2), Float(1.5f))),
				SetTemp("w", String("abc")),
				SetTemp("wFloat", Block<GetTempVar_asFloat_plyBlock>(b => b.varName = "w"))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Types");
				// Only the "abc" conversion logs an error, and the chain still reaches its last
				// block.
				Assert.Equal(new[] { "Error: [Blox] [Types] [GetTempVar_asFloat_plyBlock] The variable value can't be converted [w] [String]" }, log.Lines);
			}
			plyEvent ev = blox.GetEvent("Types");
			Assert.IsType<int>(ev.GetTempVarValue("local"));
			Assert.Equal(VariableType.String, blox.GetLocalVariable("v").type);
			Assert.Equal("hi", blox.GetLocalVarValue("v"));
			Assert.Equal(VariableType.Float, blox.BloxGlobal.GetVariable("gf").type);
			Assert.Equal(new object[] { 2, true, 12, 3, 0f }, Temps(ev, "gInt", "gBool", "sInt", "sum", "wFloat"));
			Assert.IsType<int>(ev.GetTempVarValue("sum"));
		}

		/// <summary>
		/// BreakBlock is a custom block that only returns BlockReturn.Break, so the break rule can
		/// be tested without a dedicated break block.
		/// </summary>
		public class BreakBlock : plyBlock
		{
			public override BlockReturn Run(BlockReturn param)
			{
				return BlockReturn.Break;
			}
		}

		/// <summary>
		/// ErrorBlox builds a blox whose "Fail" loop adds i, then adds to the list "missing", which
		/// is never created, so the add fails. "ran" is created in advance so that the first add
		/// succeeds.
		/// </summary>
		static plyBlox ErrorBlox(bool stopAll)
		{
			plyBlox blox = Make(
				Event("Fail",
					With(Block<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = Int(3); }),
						Add("ran", TempInt("i")), Block<List_AddVal_plyBlock>(b => { b.name = String("missing"); b.stopAllOnError = stopAll; })),
					SetTemp("after", Int(1))),
				Event("Later", SetTemp("x", Int(1))));
			blox.CreateList("ran");
			return blox;
		}

		/// <summary>
		/// Pick clears "ran" first, so each call reports only the branch just taken. The result is
		/// joined with commas.
		/// </summary>
		static string Pick(plyBlox blox, bool c, bool d)
		{
			blox.ClearList("ran");
			blox.RunEvent("Pick", new plyEventArg("c", c), new plyEventArg("d", d));
			return string.Join(",", blox.GetList("ran"));
		}

		static object Two<T>(plyValue_Block a, plyValue_Block b) where T : plyValue_Block
		{
			return Eval(Pair<T>(a, b));
		}

		/// <summary>
		/// Pair sets the public fields var1 and var2 on a new block of type T. T must declare both
		/// fields.
		/// </summary>
		static T Pair<T>(plyValue_Block a, plyValue_Block b) where T : plyValue_Block
		{
			T blk = Block<T>();
			typeof(T).GetField("var1").SetValue(blk, a);
			typeof(T).GetField("var2").SetValue(blk, b);
			return blk;
		}

		/// <summary>
		/// Meta wraps the target in a SystemObject value, so any object can be given, even a
		/// string.
		/// </summary>
		static T Meta<T>(object target, string name) where T : plyValue_Block
		{
			T blk = Block<T>();
			typeof(T).GetField("varName").SetValue(blk, name);
			typeof(T).GetField("target").SetValue(blk, Any(target));
			return blk;
		}

		static plyBlox_Value Blox(plyBlox blox)
		{
			return Block<plyBlox_Value>(b => b.value = blox);
		}

		static GetTempVar_asInt_plyBlock TempInt(string name)
		{
			return Block<GetTempVar_asInt_plyBlock>(b => b.varName = name);
		}

		static GetTempVar_asBool_plyBlock TempBool(string name)
		{
			return Block<GetTempVar_asBool_plyBlock>(b => b.varName = name);
		}

		static List_AddVal_plyBlock Add(string list, plyValue_Block value)
		{
			return Block<List_AddVal_plyBlock>(b => { b.name = String(list); b.val = value; });
		}

		static List_Len_plyBlock Len(string list)
		{
			return Block<List_Len_plyBlock>(b => b.name = String(list));
		}

		/// <summary>
		/// Plus is the int add block. The types case shows it returning an int even when one input
		/// is a float.
		/// </summary>
		static Int_A_plus_B_plyBlock Plus(plyValue_Block a, plyValue_Block b)
		{
			return Block<Int_A_plus_B_plyBlock>(x => { x.a = a; x.b = b; });
		}

		static IsSmallerComparison_plyBlock Lt(plyValue_Block a, plyValue_Block b)
		{
			return Pair<IsSmallerComparison_plyBlock>(a, b);
		}
	}
}
