using System;
using System.Collections.Generic;
using brimeNix;
using cyveTra;
using Games.Tests.CyveTra;
using UnityEngine;
using Xunit;

namespace Games.Tests.BrimeNix
{
	public class LogicAndVariableTests
	{
		[Fact]
		public void ComparisonsAndBooleanLogic()
		{
			StandIn.Reset();
			Assert.Equal(false, Two<ANDComparison_plyBlock>(BloxScene.Bool(true), BloxScene.Bool(false)));
			Assert.Equal(true, Two<ANDComparison_plyBlock>(BloxScene.Bool(true), BloxScene.Bool(true)));
			Assert.Equal(true, Two<Color_IsEqualComparison_plyBlock>(BloxScene.Color(new Color(1, 0, 0, 1)), BloxScene.Color(new Color(1, 0, 0, 1))));
			Assert.Equal(false, Two<Rect_IsEqualComparison_plyBlock>(R(0, 0, 2, 2), R(0, 0, 2, 3)));
			Assert.Equal(true, Two<String_IsEqualComparison_plyBlock>(BloxScene.String("a"), BloxScene.String("a")));
			Assert.Equal(true, Two<Vector2_IsEqualComparison_plyBlock>(BloxScene.V2(1, 2), BloxScene.V2(1, 2)));
			Assert.Equal(false, Two<Vector3_IsEqualComparison_plyBlock>(BloxScene.V3(1, 2, 3), BloxScene.V3(1, 2, 4)));
			Assert.Equal(true, Two<Int_IsEqualComparison_plyBlock>(BloxScene.Int(3), BloxScene.Int(3)));
			Assert.Equal(false, Two<Float_IsEqualComparison_plyBlock>(BloxScene.Float(0.5f), BloxScene.Float(0.25f)));
			Assert.Equal(true, Two<Approximately_plyBlock>(BloxScene.Float(1f), BloxScene.Float(1.0000001f)));
			Assert.Equal(true, Two<IsSmallerComparison_plyBlock>(BloxScene.Int(2), BloxScene.Float(3.5f)));
			Assert.Equal(true, Two<IsSmallerEqualComparison_plyBlock>(BloxScene.String("apple"), BloxScene.String("banana")));
			Assert.Equal(true, Two<IsBiggerComparison_plyBlock>(BloxScene.Float(2.5f), BloxScene.Int(2)));
			// a string on either side compares as text: "2" >= "10"
			Assert.Equal(true, Two<IsBiggerEqualComparison_plyBlock>(BloxScene.Int(2), BloxScene.String("10")));
			Assert.Equal(true, Two<Rect_Contains_plyBlock>(R(0, 0, 10, 10), BloxScene.V2(5, 5)));
			Assert.Equal(false, BloxScene.Eval(B<IsVariableValueNotNull_plyBlock>(b => b.v = B<LocalVar_plyBlock>(v => v.varName = "none"))));

			IsSmallerComparison_plyBlock bad = B<IsSmallerComparison_plyBlock>(b => { b.var1 = BloxScene.V2(1, 1); b.var2 = BloxScene.V2(2, 2); });
			plyBlox blox = BloxScene.Make(BloxScene.Event("Cmp", bad, SetTemp("after", BloxScene.Int(1))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Cmp");
				Assert.Equal(new[] { "Error: [Blox] [Cmp] [IsSmallerComparison_plyBlock] Could not compare the values in this way." }, log.Lines);
			}
			Assert.False(blox.GetEvent("Cmp").TempVariableDefined("after"));
		}

		[Fact]
		public void GlobalVariables()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Blox");
			plyBlox blox = BloxScene.Make(go, BloxScene.Event("Globals",
				B<SetGlobalVar_plyBlock>(b => { b.varName = "gScore"; b.toValue = BloxScene.Int(5); b.persist = true; }),
				B<SetGlobalVar_plyBlock>(b => { b.varName = "gSelf"; b.toValue = BloxScene.Object(go); }),
				SetTemp("defined", B<GlobalVarDefined_plyBlock>(b => b.varName = "gScore")),
				SetTemp("int", B<GetGlobalVar_asInt_plyBlock>(b => b.varName = "gScore")),
				SetTemp("float", B<GetGlobalVar_asFloat_plyBlock>(b => b.varName = "gScore")),
				SetTemp("string", B<GetGlobalVar_asString_plyBlock>(b => b.varName = "gScore")),
				SetTemp("bool", B<GetGlobalVar_asBool_plyBlock>(b => b.varName = "gScore")),
				SetTemp("object", B<GetGlobalVar_asSystemObject_plyBlock>(b => b.varName = "gScore")),
				SetTemp("blox", B<GetGlobalVar_asBlox_plyBlock>(b => b.varName = "gSelf")),
				SetTemp("made", B<GlobalVar_plyBlock>(b => b.varName = "gMade")),
				SetTemp("rect", B<GetGlobalVar_asRect_plyBlock>(b => b.varName = "gScore")),
				B<GetGlobalVar_asVector2_plyBlock>(b => { b.varName = "gNone"; b.stopAllOnError = false; }),
				SetTemp("after", BloxScene.Int(1))));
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
			Assert.Same(plyBloxGlobal.Instance, blox.BloxGlobal);
			Assert.True(blox.BloxGlobal.GetVariable("gScore").persist);
			Assert.True(blox.BloxGlobal.VariableDefined("gMade"));
			Assert.Equal(VariableType.SystemObject, blox.BloxGlobal.GetVariable("gMade").type);
		}

		[Fact]
		public void LocalVariables()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Self");
			plyBlox other = BloxScene.Make(new GameObject("Other"));
			plyBlox self = BloxScene.Make(go, BloxScene.Event("Start",
				SetLocal("pos", BloxScene.V3(1, 2, 3)),
				SetLocal("me", BloxScene.Object(go)),
				B<SetLocalVar_plyBlock>(b => { b.varName = "hp"; b.toValue = BloxScene.Int(9); b.target = Blox(other); b.persist = true; }),
				SetTemp("pos", B<GetLocalVar_asVector3_plyBlock>(b => b.varName = "pos")),
				SetTemp("xy", B<GetLocalVar_asVector2_plyBlock>(b => b.varName = "pos")),
				SetTemp("hp", B<GetLocalVar_asInt_plyBlock>(b => { b.varName = "hp"; b.target = Blox(other); })),
				SetTemp("otherHas", B<LocalVarDefined_plyBlock>(b => { b.varName = "hp"; b.target = Blox(other); })),
				SetTemp("selfHas", B<LocalVarDefined_plyBlock>(b => b.varName = "hp")),
				SetTemp("go", B<GetLocalVar_asGameObject_plyBlock>(b => b.varName = "me")),
				SetTemp("blox", B<GetLocalVar_asBlox_plyBlock>(b => b.varName = "me")),
				SetTemp("object", B<GetLocalVar_asUnityObject_plyBlock>(b => b.varName = "me")),
				SetTemp("text", B<GetLocalVar_asString_plyBlock>(b => { b.varName = "hp"; b.target = Blox(other); })),
				SetTemp("made", B<LocalVar_plyBlock>(b => b.varName = "made"))));
			StandIn.RunFrame();
			Assert.Null(StandIn.lastException);
			Assert.Equal(new object[] { new Vector3(1, 2, 3), new Vector2(1, 2), 9, true, false, go, self, go, "9", null },
				Temps(self.GetEvent("Start"), "pos", "xy", "hp", "otherHas", "selfHas", "go", "blox", "object", "text", "made"));
			Assert.True(other.GetLocalVariable("hp").persist);
			Assert.False(self.LocalVariableDefined("hp"));
			Assert.True(self.LocalVariableDefined("made"));
			using (LogCapture log = new LogCapture())
			{
				Assert.Equal(0f, BloxScene.Eval(B<GetLocalVar_asFloat_plyBlock>(b => b.varName = "nope")));
				Assert.Equal(new[] { "Error: [Blox] [Eval] [GetLocalVar_asFloat_plyBlock] The variable could not be found [nope]" }, log.Lines);
			}
		}

		[Fact]
		public void TempVariablesAndEventReturnValue()
		{
			StandIn.Reset();
			plyBlox blox = BloxScene.Make(
				BloxScene.Event("Calc",
					SetTemp("n", BloxScene.Int(4)),
					SetTemp("s", BloxScene.String("7")),
					SetTemp("v", BloxScene.V2(1, 2)),
					SetTemp("f", B<GetTempVar_asFloat_plyBlock>(b => b.varName = "n")),
					SetTemp("i", TempInt("s")),
					SetTemp("v3", B<GetTempVar_asVector3_plyBlock>(b => b.varName = "v")),
					SetTemp("copy", B<GetTempVar_plyBlock>(b => b.varName = "n")),
					SetTemp("ref", B<TempVar_plyBlock>(b => b.varName = "fresh")),
					B<EventReturnSet_plyBlock>(b => b.val = TempInt("n"))),
				BloxScene.Event("Read",
					SetTemp("calc", B<EventReturnGet_plyBlock>(b => b.eventName = BloxScene.String("Calc"))),
					B<EventReturnSet_plyBlock>(b => b.val = BloxScene.String("done")),
					SetTemp("own", B<EventReturnGet_plyBlock>())));
			blox.RunEvent("Calc");
			blox.RunEvent("Read");
			plyEvent calc = blox.GetEvent("Calc"), read = blox.GetEvent("Read");
			Assert.Equal(new object[] { 4f, 7, new Vector3(1, 2, 0), 4, null }, Temps(calc, "f", "i", "v3", "copy", "ref"));
			Assert.True(calc.TempVariableDefined("fresh"));
			Assert.Equal(4, calc.returnValue);
			Assert.Equal(new object[] { 4, "done" }, Temps(read, "calc", "own"));
			Assert.Equal("done", read.returnValue);
			Assert.False(read.TempVariableDefined("n"));
		}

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
			Assert.Equal(true, BloxScene.Eval(Meta<MetaDefined_plyBlock>(g, "hp")));
			Assert.Equal(false, BloxScene.Eval(Meta<MetaDefined_plyBlock>(g, "nope")));
			Assert.Equal(7, BloxScene.Eval(Meta<GetMeta_asInt_plyBlock>(g, "hp")));
			Assert.Equal(7f, BloxScene.Eval(Meta<GetMeta_asFloat_plyBlock>(g, "hp")));
			Assert.Equal(true, BloxScene.Eval(Meta<GetMeta_asBool_plyBlock>(g, "hp")));
			Assert.Equal(7, BloxScene.Eval(Meta<GetMeta_asSystemObject_plyBlock>(g, "hp")));
			Assert.Equal("orc", BloxScene.Eval(Meta<GetMeta_asString_plyBlock>(g, "tag")));
			Assert.Equal(new Color(1, 0, 0, 1), BloxScene.Eval(Meta<GetMeta_asColor_plyBlock>(g, "tint")));
			Assert.Same(m, BloxScene.Eval(Meta<GetMeta_asComponent_plyBlock>(g, "mgr")));
			Assert.Same(m, BloxScene.Eval(Meta<GetMeta_asUnityObject_plyBlock>(g, "mgr")));
			Assert.Same(m.gameObject, BloxScene.Eval(Meta<GetMeta_asGameObject_plyBlock>(g, "mgr")));
			Assert.Equal(2, BloxScene.Eval(Meta<GetMeta_asInt_plyBlock>(g.startNode, "speed")));
			using (LogCapture log = new LogCapture())
			{
				Assert.Equal(new Rect(), BloxScene.Eval(Meta<GetMeta_asRect_plyBlock>(g, "tag")));
				Assert.Equal(0, BloxScene.Eval(Meta<GetMeta_asInt_plyBlock>(g, "nope")));
				Assert.Equal(false, BloxScene.Eval(Meta<MetaDefined_plyBlock>("not a graph", "hp")));
				Assert.Equal(new[]
				{
					"Error: [Blox] [Eval] [GetMeta_asRect_plyBlock] The variable value can't be converted [tag] [String]",
					"Error: [Blox] [Eval] [GetMeta_asInt_plyBlock] The variable could not be found [nope]",
					"Error: [Blox] [Eval] [MetaDefined_plyBlock] The Target is invalid"
				}, log.Lines);
			}
		}

		[Fact]
		public void NamedListsOnABlox()
		{
			StandIn.Reset();
			plyBlox other = BloxScene.Make(new GameObject("Other"));
			List_Len_plyBlock missing = B<List_Len_plyBlock>(b => { b.name = BloxScene.String("none"); b.stopAllOnError = false; });
			plyBlox blox = BloxScene.Make(BloxScene.Event("Lists",
				B<List_Create_plyBlock>(b => { b.name = BloxScene.String("bag"); b.saveIn = B<LocalVar_plyBlock>(v => v.varName = "bagRef"); }),
				Add("bag", BloxScene.Int(1)), Add("bag", BloxScene.Int(2)), Add("bag", BloxScene.String("x")), Add("bag", BloxScene.Int(2)),
				B<List_RemoveVal_plyBlock>(b => { b.name = BloxScene.String("bag"); b.val = BloxScene.Int(2); }),
				B<List_RemoveAt_plyBlock>(b => { b.name = BloxScene.String("bag"); b.idx = BloxScene.Int(0); }),
				SetTemp("len", Len("bag")),
				SetTemp("at1", B<List_GetVal_plyBlock>(b => { b.name = BloxScene.String("bag"); b.idx = BloxScene.Int(1); })),
				SetTemp("list", B<List_Get_plyBlock>(b => b.name = BloxScene.String("bag"))),
				B<List_Copy_plyBlock>(b => { b.name1 = BloxScene.String("bag"); b.name2 = BloxScene.String("copy"); b.target = Blox(other); }),
				B<List_Clear_plyBlock>(b => b.name = BloxScene.String("bag")),
				SetTemp("cleared", Len("bag")),
				missing,
				SetTemp("after", BloxScene.Int(1))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Lists");
				Assert.Equal(new[] { "Error: [Blox] [Lists] [List_Len_plyBlock] The List could not be found." }, log.Lines);
			}
			plyEvent ev = blox.GetEvent("Lists");
			Assert.Equal(new object[] { 2, 2, 0 }, Temps(ev, "len", "at1", "cleared"));
			Assert.Same(blox.GetList("bag"), ev.GetTempVarValue("list"));
			Assert.Same(blox.GetList("bag"), blox.GetLocalVarValue("bagRef"));
			Assert.Equal(new List<object> { "x", 2 }, other.GetList("copy"));
			Assert.Equal(-1, missing.value);
			Assert.False(ev.TempVariableDefined("after"));
		}

		[Fact]
		public void Conditionals()
		{
			StandIn.Reset();
			plyBlox blox = BloxScene.Make(BloxScene.Event("Check",
				With(B<IfCondition_plyBlock>(b => b.val = TempBool("c")), SetTemp("r", BloxScene.String("if"))),
				With(B<ElseCondition_plyBlock>(), SetTemp("r", BloxScene.String("else")))));
			blox.RunEvent("Check", new plyEventArg("c", true));
			Assert.Equal("if", blox.GetEvent("Check").GetTempVarValue("r"));
			blox.RunEvent("Check", new plyEventArg("c", false));
			Assert.Equal("else", blox.GetEvent("Check").GetTempVarValue("r"));
		}

		[Fact]
		public void LoopsAndStop()
		{
			StandIn.Reset();
			plyBlox blox = BloxScene.Make(BloxScene.Event("Update",
				B<List_Create_plyBlock>(b => b.name = BloxScene.String("seen")),
				With(B<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = BloxScene.Int(3); }), Add("seen", TempInt("i"))),
				With(B<LoopWith_plyBlock>(b => { b.counterName = "j"; b.startCount = BloxScene.Int(5); b.endCount = BloxScene.Int(7); }), Add("seen", TempInt("j"))),
				With(B<LoopWith_plyBlock>(b => { b.counterName = "k"; b.startCount = BloxScene.Int(0); b.endCount = BloxScene.Int(2); b.oneLess = true; }), Add("seen", TempInt("k"))),
				SetTemp("n", BloxScene.Int(0)),
				With(B<WhileLoop_plyBlock>(b => b.val = Lt(TempInt("n"), BloxScene.Int(4))), SetTemp("n", Plus(TempInt("n"), BloxScene.Int(1)))),
				B<Exit_plyBlock>(),
				SetTemp("after", BloxScene.Int(1))));
			StandIn.RunFrame();
			plyEvent ev = blox.GetEvent("Update");
			Assert.Equal(new List<object> { 0, 1, 2, 5, 6, 7, 0, 1 }, blox.GetList("seen"));
			Assert.Equal(new object[] { 3, 8, 2, 4 }, Temps(ev, "i", "j", "k", "n"));
			Assert.False(ev.TempVariableDefined("after"));
		}

		[Fact]
		public void ChainHandsEachReturnToTheNextBlock()
		{
			StandIn.Reset();
			plyBlox blox;
			using (LogCapture log = new LogCapture())
			{
				blox = BloxScene.Make(
					BloxScene.Event("Pick",
						With(B<IfCondition_plyBlock>(b => b.val = TempBool("c")), Add("ran", BloxScene.String("if"))),
						With(B<ElseIfCondition_plyBlock>(b => b.val = TempBool("d")), Add("ran", BloxScene.String("elseif"))),
						With(B<ElseCondition_plyBlock>(), Add("ran", BloxScene.String("else")))),
					BloxScene.Event("Loose",
						SetTemp("c", BloxScene.Bool(false)),
						With(B<ElseCondition_plyBlock>(), Add("ran", BloxScene.String("loose"))),
						Add("ran", BloxScene.String("next"))));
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
				Assert.Equal(new[] { "Error: [Blox] [Loose] [ElseCondition_plyBlock] The block is invalid and was not run." }, log.Lines);
				Assert.Equal(new List<object> { "next" }, blox.GetList("ran"));
			}
		}

		[Fact]
		public void ExitAndBreakThroughContainersAndLoops()
		{
			StandIn.Reset();
			plyBlox blox = BloxScene.Make(
				BloxScene.Event("ExitLoop",
					With(B<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = BloxScene.Int(5); }),
						Add("ran", TempInt("i")),
						With(B<IfCondition_plyBlock>(b => b.val = Pair<Int_IsEqualComparison_plyBlock>(TempInt("i"), BloxScene.Int(1))), B<Exit_plyBlock>())),
					SetTemp("after", BloxScene.Int(1))),
				BloxScene.Event("BreakLoop",
					With(B<RepeatCountLoop_plyBlock>(b => { b.counterName = "o"; b.count = BloxScene.Int(2); }),
						With(B<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = BloxScene.Int(3); }), Add("ran", TempInt("i")), B<BreakBlock>()),
						Add("ran", BloxScene.String("o"))),
					SetTemp("after", BloxScene.Int(1))));
			blox.CreateList("ran");
			blox.RunEvent("ExitLoop");
			Assert.Equal(new List<object> { 0, 1 }, blox.GetList("ran"));
			Assert.False(blox.GetEvent("ExitLoop").TempVariableDefined("after"));
			blox.ClearList("ran");
			blox.RunEvent("BreakLoop");
			Assert.Equal(new List<object> { 0, "o", 0, "o" }, blox.GetList("ran"));
			Assert.Equal(1, blox.GetEvent("BreakLoop").GetTempVarValue("after"));
		}

		[Fact]
		public void ErrorStopsEventAndBloxAndDeadLoopGuard()
		{
			StandIn.Reset();
			plyBlox halting = ErrorBlox(true), going = ErrorBlox(false);
			using (LogCapture log = new LogCapture())
			{
				halting.RunEvent("Fail");
				going.RunEvent("Fail");
				Assert.Equal(2, Array.FindAll(log.Lines, l => l == "Error: [Blox] [Fail] [List_AddVal_plyBlock] Could not add value to List.").Length);
			}
			halting.RunEvent("Later");
			going.RunEvent("Later");
			Assert.Equal(new List<object> { 0 }, halting.GetList("ran"));
			Assert.False(halting.GetEvent("Fail").TempVariableDefined("after"));
			Assert.False(halting.GetEvent("Later").TempVariableDefined("x"));
			Assert.True(going.GetEvent("Later").TempVariableDefined("x"));

			plyBlox loop = BloxScene.Make(BloxScene.Event("Loop",
				SetTemp("n", BloxScene.Int(0)),
				With(B<WhileLoop_plyBlock>(b => b.val = BloxScene.Bool(true)), SetTemp("n", Plus(TempInt("n"), BloxScene.Int(1)))),
				SetTemp("after", BloxScene.Int(1))));
			using (LogCapture log = new LogCapture())
			{
				loop.RunEvent("Loop");
				Assert.Equal(new[] { "Error: [Blox] [Loop] [WhileLoop_plyBlock] Possible dead loop detected. It has repeated more than 1000 times." }, log.Lines);
			}
			Assert.Equal(new object[] { 1000, 1 }, Temps(loop.GetEvent("Loop"), "n", "after"));
		}

		[Fact]
		public void VariablesKeepTheirTypeAcrossScopes()
		{
			StandIn.Reset();
			plyBlox blox = BloxScene.Make(BloxScene.Event("Types",
				SetLocal("v", BloxScene.Int(3)),
				SetTemp("local", B<GetLocalVar_asSystemObject_plyBlock>(b => b.varName = "v")),
				SetLocal("v", BloxScene.String("hi")),
				B<SetGlobalVar_plyBlock>(b => { b.varName = "gf"; b.toValue = BloxScene.Float(2.7f); }),
				SetTemp("gInt", B<GetGlobalVar_asInt_plyBlock>(b => b.varName = "gf")),
				SetTemp("gBool", B<GetGlobalVar_asBool_plyBlock>(b => b.varName = "gf")),
				SetTemp("s", BloxScene.String("12")),
				SetTemp("sInt", TempInt("s")),
				SetTemp("sum", Plus(BloxScene.Int(2), BloxScene.Float(1.5f))),
				SetTemp("w", BloxScene.String("abc")),
				SetTemp("wFloat", B<GetTempVar_asFloat_plyBlock>(b => b.varName = "w"))));
			using (LogCapture log = new LogCapture())
			{
				blox.RunEvent("Types");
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

		[Fact]
		public void RunEventsHandsItsArgumentsToTheEventAsTempVariables()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Blox");
			plyEvent ping = BloxScene.Event("OnPing",
				SetTemp("sum", Plus(TempInt("a"), TempInt("b"))),
				SetLocal("who", B<GetTempVar_plyBlock>(b => b.varName = "who")));
			ping.handler = typeof(PingHandler).FullName;
			plyBlox blox = BloxScene.Make(go, ping);
			go.GetComponent<PingHandler>().Ping(new plyEventArg("a", 2), new plyEventArg("b", 3), new plyEventArg("who", go));
			Assert.Equal(new object[] { 2, 3, 5 }, Temps(ping, "a", "b", "sum"));
			Assert.Same(go, blox.GetLocalVarValue("who"));
		}

		public class PingHandler : plyEventHandler
		{
			readonly List<plyEvent> pings = new List<plyEvent>();

			public override void AddEvent(plyEvent e)
			{
				pings.Add(e);
			}

			public void Ping(params plyEventArg[] args)
			{
				RunEvents(pings, args);
			}
		}

		public class BreakBlock : plyBlock
		{
			public override BlockReturn Run(BlockReturn param)
			{
				return BlockReturn.Break;
			}
		}

		static plyBlox ErrorBlox(bool stopAll)
		{
			plyBlox blox = BloxScene.Make(
				BloxScene.Event("Fail",
					With(B<RepeatCountLoop_plyBlock>(b => { b.counterName = "i"; b.count = BloxScene.Int(3); }),
						Add("ran", TempInt("i")), B<List_AddVal_plyBlock>(b => { b.name = BloxScene.String("missing"); b.stopAllOnError = stopAll; })),
					SetTemp("after", BloxScene.Int(1))),
				BloxScene.Event("Later", SetTemp("x", BloxScene.Int(1))));
			blox.CreateList("ran");
			return blox;
		}

		static string Pick(plyBlox blox, bool c, bool d)
		{
			blox.ClearList("ran");
			blox.RunEvent("Pick", new plyEventArg("c", c), new plyEventArg("d", d));
			return string.Join(",", blox.GetList("ran"));
		}

		static object[] Temps(plyEvent ev, params string[] names)
		{
			return Array.ConvertAll(names, n => ev.GetTempVarValue(n));
		}

		static object Two<T>(plyValue_Block a, plyValue_Block b) where T : plyValue_Block
		{
			return BloxScene.Eval(Pair<T>(a, b));
		}

		static T Pair<T>(plyValue_Block a, plyValue_Block b) where T : plyValue_Block
		{
			T blk = BloxScene.Block<T>();
			typeof(T).GetField("var1").SetValue(blk, a);
			typeof(T).GetField("var2").SetValue(blk, b);
			return blk;
		}

		static T Meta<T>(object target, string name) where T : plyValue_Block
		{
			T blk = BloxScene.Block<T>();
			typeof(T).GetField("varName").SetValue(blk, name);
			typeof(T).GetField("target").SetValue(blk, BloxScene.Any(target));
			return blk;
		}

		static T B<T>(Action<T> set = null) where T : plyBlock
		{
			return BloxScene.Block(set);
		}

		static T With<T>(T container, params plyBlock[] children) where T : plyBlock
		{
			container.children.AddRange(children);
			return container;
		}

		static Rect_Value R(float x, float y, float w, float h)
		{
			return B<Rect_Value>(b => b.value = new Rect(x, y, w, h));
		}

		static plyBlox_Value Blox(plyBlox blox)
		{
			return B<plyBlox_Value>(b => b.value = blox);
		}

		static SetTempVar_plyBlock SetTemp(string name, plyValue_Block value)
		{
			return B<SetTempVar_plyBlock>(b => { b.varName = name; b.toValue = value; });
		}

		static SetLocalVar_plyBlock SetLocal(string name, plyValue_Block value)
		{
			return B<SetLocalVar_plyBlock>(b => { b.varName = name; b.toValue = value; });
		}

		static GetTempVar_asInt_plyBlock TempInt(string name)
		{
			return B<GetTempVar_asInt_plyBlock>(b => b.varName = name);
		}

		static GetTempVar_asBool_plyBlock TempBool(string name)
		{
			return B<GetTempVar_asBool_plyBlock>(b => b.varName = name);
		}

		static List_AddVal_plyBlock Add(string list, plyValue_Block value)
		{
			return B<List_AddVal_plyBlock>(b => { b.name = BloxScene.String(list); b.val = value; });
		}

		static List_Len_plyBlock Len(string list)
		{
			return B<List_Len_plyBlock>(b => b.name = BloxScene.String(list));
		}

		static Int_A_plus_B_plyBlock Plus(plyValue_Block a, plyValue_Block b)
		{
			return B<Int_A_plus_B_plyBlock>(x => { x.a = a; x.b = b; });
		}

		static IsSmallerComparison_plyBlock Lt(plyValue_Block a, plyValue_Block b)
		{
			return Pair<IsSmallerComparison_plyBlock>(a, b);
		}
	}
}
