using System.Collections.Generic;
using brimeNix;
using UnityEngine;
using Xunit;
using B = Games.Tests.BloxScene;

namespace Games.Tests.BrimeNix
{
	public class MathAndStringTests
	{
		// A block whose value fields are named a, b, c... in order.
		static T Mk<T>(params plyValue_Block[] v) where T : plyBlock
		{
			return B.Block<T>(b =>
			{
				for (int i = 0; i < v.Length; i++) typeof(T).GetField(((char)('a' + i)).ToString()).SetValue(b, v[i]);
			});
		}

		static Float_Value F(float v) { return B.Float(v); }
		static Vector2_Value V2(float x, float y) { return B.V2(x, y); }
		static Vector3_Value V3(float x, float y, float z) { return B.V3(x, y, z); }
		static Color_Value C(float r, float g, float b, float a) { return B.Color(new Color(r, g, b, a)); }
		static Rect_Value R(float x, float y, float w, float h) { return B.Block<Rect_Value>(b => b.value = new Rect(x, y, w, h)); }
		static float Fl(plyValue_Block v) { return (float)B.Eval(v); }

		static void Near(Vector3 e, object a)
		{
			Vector3 v = a is Vector2 ? (Vector3)(Vector2)a : (Vector3)a;
			Assert.True(e == v, e + " != " + v);
		}

		static void Near(Color e, object a)
		{
			Assert.True(e == (Color)a, e + " != " + a);
		}

		static SetTempVar_plyBlock Set(string name, plyValue_Block v)
		{
			return B.Block<SetTempVar_plyBlock>(b => { b.varName = name; b.toValue = v; });
		}

		static TempVar_plyBlock Temp(string name) { return B.Block<TempVar_plyBlock>(b => b.varName = name); }

		static plyBlox Run(params plyBlock[] blocks)
		{
			plyBlox x = B.Make(B.Event("Run", blocks));
			x.RunEvent("Run");
			return x;
		}

		static object Got(plyBlox x, string name) { return x.GetEvent("Run").GetTempVarValue(name); }

		[Fact]
		public void FloatArithmetic()
		{
			StandIn.Reset();
			Assert.Equal(9f, B.Eval(Mk<A_plus_B_plyBlock>(B.Int(7), B.String("2"))));
			Assert.Equal(6f, B.Eval(Mk<A_sub_B_plyBlock>(B.Int(7), B.Bool(true))));
			Assert.Equal(14f, B.Eval(Mk<A_mul_B_plyBlock>(F(7), B.Int(2))));
			Assert.Equal(3.5f, B.Eval(Mk<A_div_B_plyBlock>(B.Int(7), B.Int(2))));
			Assert.Equal(1.5f, B.Eval(Mk<A_mod_B_plyBlock>(F(7.5f), F(3))));
			using (LogCapture log = new LogCapture())
			{
				Assert.Equal(0f, B.Eval(Mk<A_plus_B_plyBlock>(B.Int(1), B.String("abc"))));
				Assert.Equal(0f, B.Eval(Mk<A_div_B_plyBlock>(B.Any(null), B.Int(1))));
				Assert.Equal(new[] { "Error: [Blox] [Eval] [A_plus_B_plyBlock] Could not process the values.",
					"Error: [Blox] [Eval] [A_div_B_plyBlock] Could not process the values." }, log.Lines);
			}
		}

		[Fact]
		public void IntArithmetic()
		{
			StandIn.Reset();
			Assert.Equal(3, B.Eval(Mk<Int_A_div_B_plyBlock>(B.Int(7), B.Int(2))));
			Assert.Equal(3, B.Eval(Mk<Int_A_plus_B_plyBlock>(F(2.5f), B.Int(1))));
			Assert.Equal(-2, B.Eval(Mk<Int_A_sub_B_plyBlock>(F(0.5f), B.String("3"))));
			Assert.Equal(7, B.Eval(Mk<Int_A_mul_B_plyBlock>(F(2.5f), F(3))));
			Assert.Equal(1, B.Eval(Mk<Int_A_mod_B_plyBlock>(B.Int(7), B.Int(3))));
		}

		[Fact]
		public void MathfFunctionsAndConstants()
		{
			StandIn.Reset();
			Assert.Equal(1024f, Fl(Mk<Mathf_Pow_plyBlock>(F(2), F(10))));
			Assert.Equal(2f, Fl(Mk<Mathf_Round_plyBlock>(F(2.5f))));
			Assert.Equal(4f, Fl(Mk<Mathf_Round_plyBlock>(F(3.5f))));
			Assert.Equal(-1f, Fl(Mk<Mathf_Sign_plyBlock>(F(-3))));
			Assert.Equal(1.0, Fl(Mk<Mathf_Sin_plyBlock>(F(Mathf.PI / 2))), 5);
			Assert.Equal(1.0, Fl(Mk<Mathf_Tan_plyBlock>(F(Mathf.PI / 4))), 5);
			Assert.Equal(4f, Fl(Mk<Mathf_Sqrt_plyBlock>(F(16))));
			Assert.Equal(5f, Fl(Mk<Mathf_SmoothStep_plyBlock>(F(0), F(10), F(0.5f))));
			Assert.Equal(180.0, Fl(Mk<Mathf_Rad2Deg_plyBlock>(Mk<Mathf_Pi_plyBlock>())), 4);
			Assert.Equal(10, B.Eval(Mk<Mathf_ClampInt_plyBlock>(B.Int(15), B.Int(0), B.Int(10))));
			Assert.Equal(0, B.Eval(Mk<Mathf_ClampInt_plyBlock>(B.Int(-5), B.Int(0), B.Int(10))));
		}

		static SetLocalVar_plyBlock Damp<T>(string v, float to, string vel) where T : plyValue_Block
		{
			GetLocalVar_asFloat_plyBlock cur = B.Block<GetLocalVar_asFloat_plyBlock>(b => b.varName = v);
			return B.Block<SetLocalVar_plyBlock>(b => { b.varName = v; b.toValue = Mk<T>(cur, F(to), Temp(vel), F(0.3f), F(1000)); });
		}

		[Fact]
		public void SmoothDampingWithAVelocityVariable()
		{
			StandIn.Reset();
			plyBlox x = B.Make(B.Event("Update", Damp<Mathf_SmoothDamp_plyBlock>("p", 10, "vel"), Damp<Mathf_SmoothDampAngle_plyBlock>("a", 10, "avel")));
			Assert.Equal(0f, x.GetEvent("Update").GetTempVarValue("vel"));
			x.SetLocalVarValue("p", 0f);
			x.SetLocalVarValue("a", 350f);
			StandIn.RunFrame(0.1f);
			float p = (float)x.GetLocalVarValue("p");
			Assert.InRange(p, 0.1f, 9.9f);
			Assert.True((float)x.GetEvent("Update").GetTempVarValue("vel") > 0f);
			Assert.True((float)x.GetLocalVarValue("a") > 350f);
			for (int i = 0; i < 40; i++) StandIn.RunFrame(0.1f);
			Assert.Equal(10.0, (float)x.GetLocalVarValue("p"), 2);
			Assert.Equal(370.0, (float)x.GetLocalVarValue("a"), 2);

			Vector3_SmoothDamp_plyBlock v3 = Mk<Vector3_SmoothDamp_plyBlock>(V3(0, 0, 0), V3(10, 0, 0), Temp("v"), F(0.3f), F(1000), F(0.1f));
			x = Run(Set("v", B.String("not a vector")), Set("r", v3));
			float rx = ((Vector3)Got(x, "r")).x;
			Assert.InRange(rx, 0.1f, 9.9f);
			Assert.True(((Vector3)Got(x, "v")).x > 0f);
		}

		[Fact]
		public void RandomValuesAndSeed()
		{
			StandIn.Reset();
			plyBlox x = Run(Mk<RandomSeed_plyBlock>(B.Int(42)), Set("f", Mk<RandomFloat_plyBlock>(F(2), F(3))),
				Set("i", Mk<RandomInt_plyBlock>(B.Int(5), B.Int(6))), Set("s", B.Block<RandomOnSphere_plyBlock>(b => b.r = F(2))),
				Set("p", B.Block<RandomInSphere_plyBlock>()), Set("c", B.Block<RandomInCircle_plyBlock>(b => b.r = F(3))));
			Assert.Equal(42, Random.seed);
			float f = (float)Got(x, "f");
			Assert.InRange(f, 2f, 3f);
			Assert.Equal(5, Got(x, "i"));
			Assert.Equal(2.0, ((Vector3)Got(x, "s")).magnitude, 4);
			Assert.InRange(((Vector3)Got(x, "p")).magnitude, 0f, 1f);
			Assert.InRange(((Vector2)Got(x, "c")).magnitude, 0f, 3f);
			x.RunEvent("Run");
			Assert.Equal(f, Got(x, "f"));

			RandomInt_plyBlock inc = Mk<RandomInt_plyBlock>(B.Int(5), B.Int(6));
			inc.inclusive = true;
			x = Run(Set("i", inc));
			HashSet<object> seen = new HashSet<object>();
			for (int i = 0; i < 50; i++)
			{
				x.RunEvent("Run");
				seen.Add(Got(x, "i"));
			}
			Assert.Equal(new HashSet<object> { 5, 6 }, seen);
		}

		[Fact]
		public void Vector2Math()
		{
			StandIn.Reset();
			Near(new Vector2(4, 6), B.Eval(Mk<Vector2_A_plus_B_plyBlock>(V2(1, 2), V2(3, 4))));
			Near(new Vector2(-2, -2), B.Eval(Mk<Vector2_A_sub_B_plyBlock>(V2(1, 2), V2(3, 4))));
			Near(new Vector2(3, 6), B.Eval(Mk<Vector2_A_mul_B_plyBlock>(V2(1, 2), F(3))));
			Near(new Vector2(1, 2), B.Eval(Mk<Vector2_A_div_B_plyBlock>(V2(3, 6), F(3))));
			Assert.Equal(90.0, Fl(Mk<Vector2_Angle_plyBlock>(V2(1, 0), V2(0, 1))), 3);
			Near(new Vector2(0.6f, 0.8f), B.Eval(Mk<Vector2_ClampMagnitude_plyBlock>(V2(3, 4), F(1))));
			Near(new Vector2(0.6f, 0.8f), B.Eval(Mk<Vector2_Direction_plyBlock>(V2(1, 1), V2(4, 5))));
			Vector2_Direction_plyBlock d = Mk<Vector2_Direction_plyBlock>(V2(1, 1), V2(4, 5));
			d.normalise = false;
			Near(new Vector2(3, 4), B.Eval(d));
			Assert.Equal(5.0, Fl(Mk<Vector2_Distance_plyBlock>(V2(1, 1), V2(4, 5))), 4);
			Assert.Equal(11f, Fl(Mk<Vector2_Dot_plyBlock>(V2(1, 2), V2(3, 4))));
			Near(new Vector2(2.5f, 5), B.Eval(Mk<Vector2_Lerp_plyBlock>(V2(0, 0), V2(10, 20), F(0.25f))));
			Assert.Equal(5.0, Fl(Mk<Vector2_Magnitude_plyBlock>(V2(3, 4))), 4);
			Assert.Equal(25.0, Fl(Mk<Vector2_sqrMagnitude_plyBlock>(V2(3, 4))), 4);
			Near(new Vector2(3, 5), B.Eval(Mk<Vector2_Max_plyBlock>(V2(1, 5), V2(3, 2))));
			Near(new Vector2(1, 2), B.Eval(Mk<Vector2_Min_plyBlock>(V2(1, 5), V2(3, 2))));
			Near(new Vector2(3, 0), B.Eval(Mk<Vector2_MoveTowards_plyBlock>(V2(0, 0), V2(10, 0), F(3))));
			Near(new Vector2(0, 1), B.Eval(Mk<Vector2_Normalized_plyBlock>(V2(0, 5))));
			Near(new Vector2(8, 15), B.Eval(Mk<Vector2_Scale_plyBlock>(V2(2, 3), V2(4, 5))));
			Near(new Vector2(1, 0), B.Eval(Mk<Vector2_V_right_plyBlock>()));
			Near(new Vector2(0, 1), B.Eval(Mk<Vector2_V_up_plyBlock>()));
		}

		[Fact]
		public void Vector3Math()
		{
			StandIn.Reset();
			Near(new Vector3(5, 7, 9), B.Eval(Mk<Vector3_A_plus_B_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Near(new Vector3(-3, -3, -3), B.Eval(Mk<Vector3_A_sub_B_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Near(new Vector3(2, 4, 6), B.Eval(Mk<Vector3_A_mul_B_plyBlock>(V3(1, 2, 3), F(2))));
			Near(new Vector3(1, 2, 3), B.Eval(Mk<Vector3_A_div_B_plyBlock>(V3(2, 4, 6), F(2))));
			Near(new Vector3(0, 0, 1), B.Eval(Mk<Vector3_Direction_plyBlock>(V3(1, 1, 1), V3(1, 1, 9))));
			Near(new Vector3(0, 0.6f, 0.8f), B.Eval(Mk<Vector3_Normalized_plyBlock>(V3(0, 3, 4))));
			float h = Mathf.Sqrt(0.5f);
			Near(new Vector3(h, 0, h), B.Eval(Mk<Vector3_RotateTowards_plyBlock>(V3(1, 0, 0), V3(0, 0, 1), F(Mathf.PI / 4), F(0))));
			Near(new Vector3(h, 0, h), B.Eval(Mk<Vector3_Slerp_plyBlock>(V3(1, 0, 0), V3(0, 0, 1), F(0.5f))));
			Near(new Vector3(4, 10, 18), B.Eval(Mk<Vector3_Scale_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Assert.Equal(25.0, Fl(Mk<Vector3_sqrMagnitude_plyBlock>(V3(0, 3, 4))), 4);
			Assert.Equal(5.0, Fl(Mk<Vector3_Magnitude_plyBlock>(V3(0, 3, 4))), 4);
			Assert.Equal(90.0, Fl(Mk<Vector3_Angle_plyBlock>(V3(1, 0, 0), V3(0, 1, 0))), 3);
			Near(new Vector3(0, 0.6f, 0.8f), B.Eval(Mk<Vector3_ClampMagnitude_plyBlock>(V3(0, 3, 4), F(1))));
			Near(new Vector3(0, 0, 1), B.Eval(Mk<Vector3_Cross_plyBlock>(V3(1, 0, 0), V3(0, 1, 0))));
			Assert.Equal(5.0, Fl(Mk<Vector3_Distance_plyBlock>(V3(0, 0, 0), V3(0, 3, 4))), 4);
			Assert.Equal(32f, Fl(Mk<Vector3_Dot_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Near(new Vector3(2, 3, 4), B.Eval(Mk<Vector3_Lerp_plyBlock>(V3(0, 1, 2), V3(4, 5, 6), F(0.5f))));
			Near(new Vector3(4, 5, 3), B.Eval(Mk<Vector3_Max_plyBlock>(V3(1, 5, 3), V3(4, 2, 0))));
			Near(new Vector3(1, 2, 0), B.Eval(Mk<Vector3_Min_plyBlock>(V3(1, 5, 3), V3(4, 2, 0))));
			Near(new Vector3(0, 0, 2), B.Eval(Mk<Vector3_MoveTowards_plyBlock>(V3(0, 0, 0), V3(0, 0, 9), F(2))));
			Near(Vector3.up, B.Eval(Mk<Vector3_V_up_plyBlock>()));
			Near(Vector3.right, B.Eval(Mk<Vector3_V_right_plyBlock>()));
			Near(new Vector3(-1, 0, 0), B.Eval(Mk<Vector3_V_left_plyBlock>()));
			Near(new Vector3(0, 0, 1), B.Eval(Mk<Vector3_V_forward_plyBlock>()));
			Near(new Vector3(0, -1, 0), B.Eval(Mk<Vector3_V_down_plyBlock>()));
			Near(new Vector3(0, 0, -1), B.Eval(Mk<Vector3_V_back_plyBlock>()));
		}

		static LocalVar_plyBlock Local(string name) { return B.Block<LocalVar_plyBlock>(b => b.varName = name); }

		[Fact]
		public void GetOrSetComponentsOfVectorsAndRects()
		{
			StandIn.Reset();
			Assert.Equal(3f, Fl(B.Block<Rect_XYWH_plyBlock>(b => { b.axis = plyRectValues.Width; b.target = R(1, 2, 3, 4); })));
			Assert.Equal(4f, Fl(B.Block<Rect_XYWH_plyBlock>(b => { b.axis = plyRectValues.Height; b.target = R(1, 2, 3, 4); })));
			Assert.Equal(6f, Fl(B.Block<Vector3_XY_plyBlock>(b => { b.axis = plyAxisV2.Y; b.target = V2(5, 6); })));
			Assert.Equal(3f, Fl(B.Block<Vector3_XYZ_plyBlock>(b => { b.axis = plyAxisV3.Z; b.target = V3(1, 2, 3); })));
			plyBlox x = B.Make(B.Event("Run",
				B.Block<Vector2_XYSet_plyBlock>(b => { b.axis = plyAxisV2.X; b.val = F(9); b.target = Local("v3"); }),
				B.Block<Vector2_XYSet_plyBlock>(b => { b.axis = plyAxisV2.Y; b.val = F(8); b.target = Local("v2"); }),
				B.Block<Vector3_XYZSet_plyBlock>(b => { b.axis = plyAxisV3.Z; b.val = F(7); b.target = Local("w"); })));
			x.SetLocalVarValue("v3", new Vector3(1, 2, 3));
			x.SetLocalVarValue("v2", new Vector2(1, 2));
			x.SetLocalVarValue("w", new Vector3(1, 2, 3));
			x.RunEvent("Run");
			Assert.Equal(new Vector3(9, 2, 3), x.GetLocalVarValue("v3")); // M5: z kept
			Assert.Equal(new Vector2(1, 8), x.GetLocalVarValue("v2"));
			Assert.Equal(new Vector3(1, 2, 7), x.GetLocalVarValue("w"));
		}

		[Fact]
		public void ColourMath()
		{
			StandIn.Reset();
			Near(new Color(0.5f, 0.25f, 0, 0.5f), B.Eval(Mk<Color_A_div_B_plyBlock>(C(1, 0.5f, 0, 1), F(2))));
			Near(new Color(2, 1, 0, 2), B.Eval(Mk<Color_A_mul_B_plyBlock>(C(1, 0.5f, 0, 1), F(2))));
			Near(new Color(1, 0, 1, 2), B.Eval(Mk<Color_A_plus_B_plyBlock>(C(1, 0, 0, 1), C(0, 0, 1, 1))));
			Near(new Color(0, 1, 1, 0), B.Eval(Mk<Color_A_sub_B_plyBlock>(C(1, 1, 1, 1), C(1, 0, 0, 1))));
			Near(new Color(0.5f, 0.5f, 0.5f, 1), B.Eval(Mk<Color_Lerp_plyBlock>(C(0, 0, 0, 1), C(1, 1, 1, 1), F(0.5f))));
			Near(Color.white, B.Eval(Mk<Color_Lerp_plyBlock>(C(0, 0, 0, 1), C(1, 1, 1, 1), F(2))));
		}

		static T As<T>(plyValue_Block v) where T : plyBlock
		{
			return B.Block<T>(b => typeof(T).GetField("val").SetValue(b, v));
		}

		[Fact]
		public void TypeConversion()
		{
			StandIn.Reset();
			Near(new Color(1, 2, 3, 0), B.Eval(As<AsColor_plyBlock>(V3(1, 2, 3))));
			Assert.Equal(new Rect(1, 2, 0, 0), B.Eval(As<AsRect_plyBlock>(V2(1, 2))));
			Near(new Vector2(0.25f, 0.5f), B.Eval(As<AsVector2_plyBlock>(C(0.25f, 0.5f, 1, 1))));
			Near(new Vector3(1, 2, 3), B.Eval(As<AsVector3_plyBlock>(R(1, 2, 3, 4))));
			using (LogCapture log = new LogCapture())
			{
				Near(Color.black, B.Eval(As<AsColor_plyBlock>(B.String("red"))));
				Assert.Equal(new Rect(), B.Eval(As<AsRect_plyBlock>(B.Int(1))));
				Assert.Equal(Vector2.zero, B.Eval(As<AsVector2_plyBlock>(F(1))));
				Assert.Equal(Vector3.zero, B.Eval(As<AsVector3_plyBlock>(B.Bool(true))));
				Assert.Equal(4, log.Lines.Length);
				Assert.All(log.Lines, l => Assert.EndsWith("_plyBlock] Conversion failed.", l));
				Assert.StartsWith("Error: [Blox] [Eval] [AsColor_plyBlock]", log.Lines[0]);
			}
			// Error return: the chain stops
			plyBlox x = Run(As<AsVector3_plyBlock>(B.String("up")), Set("after", B.Int(1)));
			Assert.Null(Got(x, "after"));
		}

		static String_Value S(string s) { return B.String(s); }

		[Fact]
		public void StringOperations()
		{
			StandIn.Reset();
			Assert.Equal("ABC", B.Eval(B.Block<StringUpper_plyBlock>(b => b.target = S("abC"))));
			Assert.Equal("abc", B.Eval(B.Block<StringLower_plyBlock>(b => b.target = S("abC"))));
			Assert.Equal("ell", B.Eval(B.Block<StringSub_plyBlock>(b => { b.start = B.Int(1); b.len = B.Int(3); b.target = S("Hello"); })));
			Assert.Equal("llo", B.Eval(B.Block<StringSub_plyBlock>(b => { b.start = B.Int(2); b.target = S("Hello"); })));
			Assert.Equal("heLLo", B.Eval(B.Block<StringReplace_plyBlock>(b => { b.val = S("l"); b.val2 = S("L"); b.target = S("hello"); })));
			Assert.Equal("hello", B.Eval(B.Block<StringReplace_plyBlock>(b => { b.val = S("l"); b.val2 = S(null); b.target = S("hello"); }))); // M6
			Assert.Equal(2, B.Eval(B.Block<StringIndex_plyBlock>(b => { b.val = S("l"); b.target = S("hello"); })));
			Assert.Equal(3, B.Eval(B.Block<StringIndex_plyBlock>(b => { b.val = S("l"); b.target = S("hello"); b.pos = B.Int(3); })));
			Assert.Equal(-1, B.Eval(B.Block<StringIndex_plyBlock>(b => { b.val = S("z"); b.target = S("hello"); })));
			Assert.Equal(3, B.Eval(B.Block<StringLastIndex_plyBlock>(b => { b.val = S("l"); b.target = S("hello"); })));
			Assert.Equal(-1, B.Eval(B.Block<StringLastIndex_plyBlock>(b => { b.val = S("z"); b.target = S("hello"); })));
			Assert.Equal(true, B.Eval(Mk<StringStartWIth_plyBlock>(S("hello"), S("he"))));
			Assert.Equal(false, B.Eval(Mk<StringEndWIth_plyBlock>(S("hello"), S("he"))));
			Assert.Equal(true, B.Eval(Mk<StringContain_plyBlock>(S("hello"), S("ell"))));
			Assert.Equal(true, B.Eval(B.Block<StringIsEmpty_plyBlock>(b => b.str = S(""))));
			Assert.Equal(false, B.Eval(B.Block<StringIsEmpty_plyBlock>(b => b.str = S(" "))));
			Assert.Equal("a1", B.Eval(Mk<StringConcat_plyBlock>(S("a"), B.Int(1))));
			Assert.Equal("007", B.Eval(B.Block<StringFormat_plyBlock>(b => { b.v = B.Int(7); b.f = S("D3"); })));
			Assert.Equal("x", B.Eval(B.Block<StringTrim_plyBlock>(b => b.target = S(" x "))));
			Assert.Equal("x ", B.Eval(B.Block<StringTrim_plyBlock>(b => { b.target = S(" x "); b.en = false; })));
		}

		[Fact]
		public void EmptyRequiredFieldMarksTheBlockInvalid()
		{
			StandIn.Reset();
			using (LogCapture log = new LogCapture())
			{
				plyBlox x = B.Make(B.Event("Run", Mk<A_plus_B_plyBlock>(B.Int(1)), B.Block<Mathf_Rad2Deg_plyBlock>(),
					B.Block<AsColor_plyBlock>(), B.Block<Vector3_XYZ_plyBlock>(), Set("up", B.Block<StringUpper_plyBlock>()),
					Set("n", B.Block<Int_A_plus_B_plyBlock>()), Set("after", B.Int(1))));
				Assert.Equal(new[] {
					"Error: [Blox] [Run] [A_plus_B_plyBlock] All fields should be set.",
					"Error: [Blox] [Run] [Mathf_Rad2Deg_plyBlock] Radians field should be set.",
					"Error: [Blox] [Run] [AsColor_plyBlock] All fields must be set.",
					"Error: [Blox] [Run] [Vector3_XYZ_plyBlock] Target field should be set.",
					"Error: [Blox] [Run] [StringUpper_plyBlock] All fields should be set.",
					"Error: [Blox] [Run] [Int_A_plus_B_plyBlock] All fields should be set." }, log.Lines);
				x.RunEvent("Run");
				Assert.Equal(12, log.Lines.Length);
				Assert.All(log.Lines[6..], l => Assert.EndsWith("] The block is invalid and was not run.", l));
				Assert.Null(Got(x, "up"));
				Assert.Equal(0, Got(x, "n"));
				Assert.Equal(1, Got(x, "after"));
			}
		}

		[Fact]
		public void ErrorReturnStopsTheEventAndTheBlox()
		{
			StandIn.Reset();
			using (LogCapture log = new LogCapture())
			{
				plyBlox x = B.Make(B.Event("Run", Mk<A_plus_B_plyBlock>(B.Int(1), S("abc")), Set("after", B.Int(1))), B.Event("Next", Set("n", B.Int(1))));
				x.RunEvent("Run");
				x.RunEvent("Next");
				Assert.Null(Got(x, "after"));
				Assert.Null(x.GetEvent("Next").GetTempVarValue("n"));

				Int_A_mul_B_plyBlock mul = Mk<Int_A_mul_B_plyBlock>(B.Any(null), B.Int(2));
				mul.stopAllOnError = false;
				x = B.Make(B.Event("Run", mul, Set("after", B.Int(1))), B.Event("Next", Set("n", B.Int(1))));
				x.RunEvent("Run");
				x.RunEvent("Next");
				Assert.Null(Got(x, "after"));
				Assert.Equal(1, x.GetEvent("Next").GetTempVarValue("n"));

				x = Run(Set("vel", S("fast")), Mk<Mathf_SmoothDamp_plyBlock>(F(0), F(1), Temp("vel"), F(1), F(1)), Set("after", B.Int(1)));
				Assert.Null(Got(x, "after"));
				Assert.Equal(new[] { "Error: [Blox] [Run] [A_plus_B_plyBlock] Could not process the values.",
					"Error: [Blox] [Run] [Int_A_mul_B_plyBlock] Could not process the values." }, log.Lines[..2]);
				Assert.StartsWith("Error: [Blox] [Run] [Mathf_SmoothDamp_plyBlock] Unable to cast", log.Lines[2]);
				Assert.Equal(3, log.Lines.Length);
			}
		}

		[Fact]
		public void FailedConversionOrStringBlockIsInvalidAfterwards()
		{
			StandIn.Reset();
			using (LogCapture log = new LogCapture())
			{
				plyBlox x = Run(Set("c", As<AsVector2_plyBlock>(S("x"))), Set("s", B.Block<StringSub_plyBlock>(b => { b.start = B.Int(9); b.target = S("abc"); })),
					Set("j", Mk<StringConcat_plyBlock>(B.Any(null), S("a"))), Set("after", B.Int(1)));
				Assert.Equal(Vector2.zero, Got(x, "c"));
				Assert.Null(Got(x, "s"));
				Assert.Equal(1, Got(x, "after"));
				Assert.Equal("Error: [Blox] [Run] [AsVector2_plyBlock] Conversion failed.", log.Lines[0]);
				Assert.StartsWith("Error: [Blox] [Run] [StringSub_plyBlock] startIndex", log.Lines[1]);
				Assert.Equal("Error: [Blox] [Run] [StringConcat_plyBlock] Could not process the values.", log.Lines[2]);
				x.RunEvent("Run");
				Assert.Equal(6, log.Lines.Length);
				Assert.All(log.Lines[3..], l => Assert.EndsWith("] The block is invalid and was not run.", l));
			}
		}
	}
}
