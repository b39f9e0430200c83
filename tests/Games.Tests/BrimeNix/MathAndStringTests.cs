/*
 * Checks the math, random, vector, rect, colour, conversion and string value blocks. Each test
 * builds blocks with Mk or Block, feeds them literal value blocks from BloxScene, and evaluates
 * them directly with Eval or chains them into an event with Run or Make. Every test calls
 * StandIn.Reset first. Failure paths are checked through LogCapture, whose Lines hold each logged
 * message in order. Running an event a second time shows that a block that failed once is marked
 * invalid and skipped after that.
 */
using System.Collections.Generic;
using brimeNix;
using UnityEngine;
using Xunit;
using static Games.Tests.BloxScene;

namespace Games.Tests.BrimeNix
{
	public class MathAndStringTests
	{
		/// <summary>
		/// Short helpers: F wraps a float in a Float_Value block, C builds a Color_Value from four
		/// channels, and Fl evaluates a block and casts the result to float so it can be compared
		/// with a precision argument.
		/// </summary>
		static Float_Value F(float v) { return Float(v); }
		static Color_Value C(float r, float g, float b, float a) { return Color(new Color(r, g, b, a)); }
		static float Fl(plyValue_Block v) { return (float)Eval(v); }

		[Fact]
		public void FloatArithmetic()
		{
			StandIn.Reset();
			// Float arithmetic accepts mixed operand types: 7 + "2" gives 9, and 7 - true gives 6,
			// so true counts as 1.
			Assert.Equal(9f, Eval(Mk<A_plus_B_plyBlock>(Int(7), String("2"))));
			Assert.Equal(6f, Eval(Mk<A_sub_B_plyBlock>(Int(7), Bool(true))));
			Assert.Equal(14f, Eval(Mk<A_mul_B_plyBlock>(F(7), Int(2))));
			// Two ints still divide as floats here, so 7 / 2 gives 3.5 and not 3.
			Assert.Equal(3.5f, Eval(Mk<A_div_B_plyBlock>(Int(7), Int(2))));
			// Modulo works on fractions: 7.5 mod 3 leaves 1.5.
			Assert.Equal(1.5f, Eval(Mk<A_mod_B_plyBlock>(F(7.5f), F(3))));
			using (LogCapture log = new LogCapture())
			{
				// An unparsable string or a null operand still returns 0 from Eval and logs one
				// error per block.
				Assert.Equal(0f, Eval(Mk<A_plus_B_plyBlock>(Int(1), String("abc"))));
				Assert.Equal(0f, Eval(Mk<A_div_B_plyBlock>(Any(null), Int(1))));
				// The message format is Error: [Blox] [Eval] [block type] followed by text, one
				// line per failing block, in call order.
				Assert.Equal(new[] { "Error: [Blox] [Eval] [A_plus_B_plyBlock] Could not process the values.",
					"Error: [Blox] [Eval] [A_div_B_plyBlock] Could not process the values." }, log.Lines);
			}
		}

		[Fact]
		public void IntArithmetic()
		{
			StandIn.Reset();
			Assert.Equal(3, Eval(Mk<Int_A_div_B_plyBlock>(Int(7), Int(2))));
			// The Int variants do the math on the converted values and then cut the fraction
			// toward zero: 2.5 + 1 = 3.5 gives 3, 0.5 - "3" = -2.5 gives -2 rather than -3, and
			// 2.5 * 3 = 7.5 gives 7.
			Assert.Equal(3, Eval(Mk<Int_A_plus_B_plyBlock>(F(2.5f), Int(1))));
			Assert.Equal(-2, Eval(Mk<Int_A_sub_B_plyBlock>(F(0.5f), String("3"))));
			Assert.Equal(7, Eval(Mk<Int_A_mul_B_plyBlock>(F(2.5f), F(3))));
			Assert.Equal(1, Eval(Mk<Int_A_mod_B_plyBlock>(Int(7), Int(3))));
		}

		[Fact]
		public void MathfFunctionsAndConstants()
		{
			StandIn.Reset();
			Assert.Equal(1024f, Fl(Mk<Mathf_Pow_plyBlock>(F(2), F(10))));
			// Round follows Mathf.Round, which sends exact halves to the even neighbour, so 2.5
			// gives 2 and 3.5 gives 4.
			Assert.Equal(2f, Fl(Mk<Mathf_Round_plyBlock>(F(2.5f))));
			Assert.Equal(4f, Fl(Mk<Mathf_Round_plyBlock>(F(3.5f))));
			Assert.Equal(-1f, Fl(Mk<Mathf_Sign_plyBlock>(F(-3))));
			// Trig blocks take radians. The last argument of Assert.Equal is the number of decimal
			// places compared.
			Assert.Equal(1.0, Fl(Mk<Mathf_Sin_plyBlock>(F(Mathf.PI / 2))), 5);
			Assert.Equal(1.0, Fl(Mk<Mathf_Tan_plyBlock>(F(Mathf.PI / 4))), 5);
			Assert.Equal(4f, Fl(Mk<Mathf_Sqrt_plyBlock>(F(16))));
			// SmoothStep at t = 0.5 lands halfway between 0 and 10.
			Assert.Equal(5f, Fl(Mk<Mathf_SmoothStep_plyBlock>(F(0), F(10), F(0.5f))));
			// Blocks nest: the Pi block feeds Rad2Deg, which gives 180.
			Assert.Equal(180.0, Fl(Mk<Mathf_Rad2Deg_plyBlock>(Mk<Mathf_Pi_plyBlock>())), 4);
			// ClampInt caps 15 at the upper bound 10, and the next line lifts -5 to the lower
			// bound 0.
			Assert.Equal(10, Eval(Mk<Mathf_ClampInt_plyBlock>(Int(15), Int(0), Int(10))));
			Assert.Equal(0, Eval(Mk<Mathf_ClampInt_plyBlock>(Int(-5), Int(0), Int(10))));
		}

		/// <summary>
		/// Builds a SetLocal block that writes one damping step back into local variable v, using
		/// the variable's current value, the goal to, the temp variable vel for velocity, and the
		/// constants 0.3 and 1000.
		/// </summary>
		static SetLocalVar_plyBlock Damp<T>(string v, float to, string vel) where T : plyValue_Block
		{
			GetLocalVar_asFloat_plyBlock cur = Block<GetLocalVar_asFloat_plyBlock>(b => b.varName = v);
			return SetLocal(v, Mk<T>(cur, F(to), Temp(vel), F(0.3f), F(1000)));
		}

		[Fact]
		public void SmoothDampingWithAVelocityVariable()
		{
			StandIn.Reset();
			// Both damping blocks sit on the Update event, so each StandIn.RunFrame call advances
			// them by one step.
			plyBlox x = Make(Event("Update", Damp<Mathf_SmoothDamp_plyBlock>("p", 10, "vel"), Damp<Mathf_SmoothDampAngle_plyBlock>("a", 10, "avel")));
			// The velocity temp variable already reads 0 before any frame has run.
			Assert.Equal(0f, x.GetEvent("Update").GetTempVarValue("vel"));
			x.SetLocalVarValue("p", 0f);
			x.SetLocalVarValue("a", 350f);
			// One frame of 0.1 moves p only part of the way toward 10 and leaves a positive
			// velocity in vel.
			StandIn.RunFrame(0.1f);
			float p = (float)x.GetLocalVarValue("p");
			Assert.InRange(p, 0.1f, 9.9f);
			Assert.True((float)x.GetEvent("Update").GetTempVarValue("vel") > 0f);
			// The angle starts at 350 with a goal of 10. The angle variant moves upward through
			// 360 and ends at 370 after 41 frames, instead of sweeping down through 340 degrees.
			Assert.True((float)x.GetLocalVarValue("a") > 350f);
			for (int i = 0; i < 40; i++) StandIn.RunFrame(0.1f);
			Assert.Equal(10.0, (float)x.GetLocalVarValue("p"), 2);
			Assert.Equal(370.0, (float)x.GetLocalVarValue("a"), 2);

			// The Vector3 variant takes a sixth argument, 0.1, after the same two constants.
			Vector3_SmoothDamp_plyBlock v3 = Mk<Vector3_SmoothDamp_plyBlock>(V3(0, 0, 0), V3(10, 0, 0), Temp("v"), F(0.3f), F(1000), F(0.1f));
			// The velocity temp holds a string first. This does not stop the block: it still moves
			// toward 10 and leaves a Vector3 with positive x in v.
			x = Run(SetTemp("v", String("not a vector")), SetTemp("r", v3));
			float rx = ((Vector3)Got(x, "r")).x;
			Assert.InRange(rx, 0.1f, 9.9f);
			Assert.True(((Vector3)Got(x, "v")).x > 0f);
		}

		[Fact]
		public void RandomValuesAndSeed()
		{
			StandIn.Reset();
			// RandomSeed is the first block, so every run of the event reseeds with 42 before
			// drawing. That is why a second run reproduces the same f.
			plyBlox x = Run(Mk<RandomSeed_plyBlock>(Int(42)), SetTemp("f", Mk<RandomFloat_plyBlock>(F(2), F(3))),
				SetTemp("i", Mk<RandomInt_plyBlock>(Int(5), Int(6))), SetTemp("s", Block<RandomOnSphere_plyBlock>(b => b.r = F(2))),
				SetTemp("p", Block<RandomInSphere_plyBlock>()), SetTemp("c", Block<RandomInCircle_plyBlock>(b => b.r = F(3))));
			Assert.Equal(42, Random.seed);
			float f = (float)Got(x, "f");
			Assert.InRange(f, 2f, 3f);
			// By default RandomInt never returns its maximum, so the range 5 to 6 only gives 5.
			Assert.Equal(5, Got(x, "i"));
			Assert.Equal(2.0, ((Vector3)Got(x, "s")).magnitude, 4);
			// With no radius set, RandomInSphere stays inside the unit sphere. The circle block
			// with r = 3 stays within 3.
			Assert.InRange(((Vector3)Got(x, "p")).magnitude, 0f, 1f);
			Assert.InRange(((Vector2)Got(x, "c")).magnitude, 0f, 3f);
			x.RunEvent("Run");
			Assert.Equal(f, Got(x, "f"));

			RandomInt_plyBlock inc = Mk<RandomInt_plyBlock>(Int(5), Int(6));
			// With inclusive set, the maximum can be drawn. The 50 runs are not reseeded, and they
			// are expected to produce both 5 and 6.
			inc.inclusive = true;
			x = Run(SetTemp("i", inc));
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
			Near(new Vector2(4, 6), Eval(Mk<Vector2_A_plus_B_plyBlock>(V2(1, 2), V2(3, 4))));
			Near(new Vector2(-2, -2), Eval(Mk<Vector2_A_sub_B_plyBlock>(V2(1, 2), V2(3, 4))));
			Near(new Vector2(3, 6), Eval(Mk<Vector2_A_mul_B_plyBlock>(V2(1, 2), F(3))));
			Near(new Vector2(1, 2), Eval(Mk<Vector2_A_div_B_plyBlock>(V2(3, 6), F(3))));
			Assert.Equal(90.0, Fl(Mk<Vector2_Angle_plyBlock>(V2(1, 0), V2(0, 1))), 3);
			// ClampMagnitude shortens (3,4), which has length 5, to length 1: (0.6, 0.8).
			Near(new Vector2(0.6f, 0.8f), Eval(Mk<Vector2_ClampMagnitude_plyBlock>(V2(3, 4), F(1))));
			// Direction is the second vector minus the first: (4,5) - (1,1) = (3,4). It is
			// normalised to (0.6,0.8) unless normalise is cleared, as the next lines show.
			Near(new Vector2(0.6f, 0.8f), Eval(Mk<Vector2_Direction_plyBlock>(V2(1, 1), V2(4, 5))));
			Vector2_Direction_plyBlock d = Mk<Vector2_Direction_plyBlock>(V2(1, 1), V2(4, 5));
			d.normalise = false;
			Near(new Vector2(3, 4), Eval(d));
			Assert.Equal(5.0, Fl(Mk<Vector2_Distance_plyBlock>(V2(1, 1), V2(4, 5))), 4);
			// The dot product of (1,2) and (3,4) is 3 + 8 = 11.
			Assert.Equal(11f, Fl(Mk<Vector2_Dot_plyBlock>(V2(1, 2), V2(3, 4))));
			Near(new Vector2(2.5f, 5), Eval(Mk<Vector2_Lerp_plyBlock>(V2(0, 0), V2(10, 20), F(0.25f))));
			Assert.Equal(5.0, Fl(Mk<Vector2_Magnitude_plyBlock>(V2(3, 4))), 4);
			Assert.Equal(25.0, Fl(Mk<Vector2_sqrMagnitude_plyBlock>(V2(3, 4))), 4);
			// Max and Min work per component: max of (1,5) and (3,2) is (3,5).
			Near(new Vector2(3, 5), Eval(Mk<Vector2_Max_plyBlock>(V2(1, 5), V2(3, 2))));
			Near(new Vector2(1, 2), Eval(Mk<Vector2_Min_plyBlock>(V2(1, 5), V2(3, 2))));
			// MoveTowards steps at most 3 units from the origin toward (10,0).
			Near(new Vector2(3, 0), Eval(Mk<Vector2_MoveTowards_plyBlock>(V2(0, 0), V2(10, 0), F(3))));
			Near(new Vector2(0, 1), Eval(Mk<Vector2_Normalized_plyBlock>(V2(0, 5))));
			Near(new Vector2(8, 15), Eval(Mk<Vector2_Scale_plyBlock>(V2(2, 3), V2(4, 5))));
			Near(new Vector2(1, 0), Eval(Mk<Vector2_V_right_plyBlock>()));
			Near(new Vector2(0, 1), Eval(Mk<Vector2_V_up_plyBlock>()));
		}

		[Fact]
		public void Vector3Math()
		{
			StandIn.Reset();
			Near(new Vector3(5, 7, 9), Eval(Mk<Vector3_A_plus_B_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Near(new Vector3(-3, -3, -3), Eval(Mk<Vector3_A_sub_B_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Near(new Vector3(2, 4, 6), Eval(Mk<Vector3_A_mul_B_plyBlock>(V3(1, 2, 3), F(2))));
			Near(new Vector3(1, 2, 3), Eval(Mk<Vector3_A_div_B_plyBlock>(V3(2, 4, 6), F(2))));
			Near(new Vector3(0, 0, 1), Eval(Mk<Vector3_Direction_plyBlock>(V3(1, 1, 1), V3(1, 1, 9))));
			Near(new Vector3(0, 0.6f, 0.8f), Eval(Mk<Vector3_Normalized_plyBlock>(V3(0, 3, 4))));
			float h = Mathf.Sqrt(0.5f);
			// RotateTowards turns (1,0,0) toward (0,0,1) by at most π/4 radians with 0 length
			// change, which lands at 45 degrees: (√½, 0, √½). Slerp at t = 0.5 reaches the same
			// point.
			Near(new Vector3(h, 0, h), Eval(Mk<Vector3_RotateTowards_plyBlock>(V3(1, 0, 0), V3(0, 0, 1), F(Mathf.PI / 4), F(0))));
			Near(new Vector3(h, 0, h), Eval(Mk<Vector3_Slerp_plyBlock>(V3(1, 0, 0), V3(0, 0, 1), F(0.5f))));
			Near(new Vector3(4, 10, 18), Eval(Mk<Vector3_Scale_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Assert.Equal(25.0, Fl(Mk<Vector3_sqrMagnitude_plyBlock>(V3(0, 3, 4))), 4);
			Assert.Equal(5.0, Fl(Mk<Vector3_Magnitude_plyBlock>(V3(0, 3, 4))), 4);
			Assert.Equal(90.0, Fl(Mk<Vector3_Angle_plyBlock>(V3(1, 0, 0), V3(0, 1, 0))), 3);
			Near(new Vector3(0, 0.6f, 0.8f), Eval(Mk<Vector3_ClampMagnitude_plyBlock>(V3(0, 3, 4), F(1))));
			Near(new Vector3(0, 0, 1), Eval(Mk<Vector3_Cross_plyBlock>(V3(1, 0, 0), V3(0, 1, 0))));
			Assert.Equal(5.0, Fl(Mk<Vector3_Distance_plyBlock>(V3(0, 0, 0), V3(0, 3, 4))), 4);
			// The dot product is 4 + 10 + 18 = 32.
			Assert.Equal(32f, Fl(Mk<Vector3_Dot_plyBlock>(V3(1, 2, 3), V3(4, 5, 6))));
			Near(new Vector3(2, 3, 4), Eval(Mk<Vector3_Lerp_plyBlock>(V3(0, 1, 2), V3(4, 5, 6), F(0.5f))));
			Near(new Vector3(4, 5, 3), Eval(Mk<Vector3_Max_plyBlock>(V3(1, 5, 3), V3(4, 2, 0))));
			Near(new Vector3(1, 2, 0), Eval(Mk<Vector3_Min_plyBlock>(V3(1, 5, 3), V3(4, 2, 0))));
			Near(new Vector3(0, 0, 2), Eval(Mk<Vector3_MoveTowards_plyBlock>(V3(0, 0, 0), V3(0, 0, 9), F(2))));
			Near(Vector3.up, Eval(Mk<Vector3_V_up_plyBlock>()));
			Near(Vector3.right, Eval(Mk<Vector3_V_right_plyBlock>()));
			Near(new Vector3(-1, 0, 0), Eval(Mk<Vector3_V_left_plyBlock>()));
			Near(new Vector3(0, 0, 1), Eval(Mk<Vector3_V_forward_plyBlock>()));
			Near(new Vector3(0, -1, 0), Eval(Mk<Vector3_V_down_plyBlock>()));
			Near(new Vector3(0, 0, -1), Eval(Mk<Vector3_V_back_plyBlock>()));
		}

		[Fact]
		public void GetOrSetComponentsOfVectorsAndRects()
		{
			StandIn.Reset();
			// Rect_XYWH reads the one field chosen by axis from R(x, y, width, height). Vector3_XY
			// is given a Vector2 target on the lines below.
			Assert.Equal(3f, Fl(Block<Rect_XYWH_plyBlock>(b => { b.axis = plyRectValues.Width; b.target = R(1, 2, 3, 4); })));
			Assert.Equal(4f, Fl(Block<Rect_XYWH_plyBlock>(b => { b.axis = plyRectValues.Height; b.target = R(1, 2, 3, 4); })));
			Assert.Equal(6f, Fl(Block<Vector3_XY_plyBlock>(b => { b.axis = plyAxisV2.Y; b.target = V2(5, 6); })));
			Assert.Equal(3f, Fl(Block<Vector3_XYZ_plyBlock>(b => { b.axis = plyAxisV3.Z; b.target = V3(1, 2, 3); })));
			// Each Set block writes a single component straight into the local variable named by
			// its target.
			plyBlox x = Make(Event("Run",
				Block<Vector2_XYSet_plyBlock>(b => { b.axis = plyAxisV2.X; b.val = F(9); b.target = Local("v3"); }),
				Block<Vector2_XYSet_plyBlock>(b => { b.axis = plyAxisV2.Y; b.val = F(8); b.target = Local("v2"); }),
				Block<Vector3_XYZSet_plyBlock>(b => { b.axis = plyAxisV3.Z; b.val = F(7); b.target = Local("w"); })));
			// The Vector2 setter is pointed at a Vector3 local, and the result stays a Vector3.
			x.SetLocalVarValue("v3", new Vector3(1, 2, 3));
			x.SetLocalVarValue("v2", new Vector2(1, 2));
			x.SetLocalVarValue("w", new Vector3(1, 2, 3));
			x.RunEvent("Run");
			Assert.Equal(new Vector3(9, 2, 3), x.GetLocalVarValue("v3")); // z kept
			Assert.Equal(new Vector2(1, 8), x.GetLocalVarValue("v2"));
			Assert.Equal(new Vector3(1, 2, 7), x.GetLocalVarValue("w"));
		}

		[Fact]
		public void ColourMath()
		{
			StandIn.Reset();
			// Colour math covers all four channels, alpha included. Dividing by 2 halves alpha to
			// 0.5, and multiplying by 2 gives channel values of 2 with no clamp.
			Near(new Color(0.5f, 0.25f, 0, 0.5f), Eval(Mk<Color_A_div_B_plyBlock>(C(1, 0.5f, 0, 1), F(2))));
			Near(new Color(2, 1, 0, 2), Eval(Mk<Color_A_mul_B_plyBlock>(C(1, 0.5f, 0, 1), F(2))));
			// Adding two opaque colours gives alpha 2, and subtracting them leaves alpha 0.
			Near(new Color(1, 0, 1, 2), Eval(Mk<Color_A_plus_B_plyBlock>(C(1, 0, 0, 1), C(0, 0, 1, 1))));
			Near(new Color(0, 1, 1, 0), Eval(Mk<Color_A_sub_B_plyBlock>(C(1, 1, 1, 1), C(1, 0, 0, 1))));
			Near(new Color(0.5f, 0.5f, 0.5f, 1), Eval(Mk<Color_Lerp_plyBlock>(C(0, 0, 0, 1), C(1, 1, 1, 1), F(0.5f))));
			// Color.Lerp clamps t, so t = 2 stops at white.
			Near(UnityEngine.Color.white, Eval(Mk<Color_Lerp_plyBlock>(C(0, 0, 0, 1), C(1, 1, 1, 1), F(2))));
		}

		/// <summary>
		/// Builds a conversion block of type T and sets its public field named val by reflection,
		/// so one helper covers every As block type. T must have a public instance field called
		/// val.
		/// </summary>
		static T As<T>(plyValue_Block v) where T : plyBlock
		{
			return Block<T>(b => typeof(T).GetField("val").SetValue(b, v));
		}

		[Fact]
		public void TypeConversion()
		{
			StandIn.Reset();
			// Conversions map components across types. A Vector3 becomes RGB with alpha 0, a
			// Vector2 becomes a rect's x and y with zero size, a colour's r and g become a
			// Vector2, and a rect's x, y and width become a Vector3.
			Near(new Color(1, 2, 3, 0), Eval(As<AsColor_plyBlock>(V3(1, 2, 3))));
			Assert.Equal(new Rect(1, 2, 0, 0), Eval(As<AsRect_plyBlock>(V2(1, 2))));
			Near(new Vector2(0.25f, 0.5f), Eval(As<AsVector2_plyBlock>(C(0.25f, 0.5f, 1, 1))));
			Near(new Vector3(1, 2, 3), Eval(As<AsVector3_plyBlock>(R(1, 2, 3, 4))));
			using (LogCapture log = new LogCapture())
			{
				// An input that cannot be converted gives the target type's default (black for a
				// colour) and logs Conversion failed once per block.
				Near(UnityEngine.Color.black, Eval(As<AsColor_plyBlock>(String("red"))));
				Assert.Equal(new Rect(), Eval(As<AsRect_plyBlock>(Int(1))));
				Assert.Equal(Vector2.zero, Eval(As<AsVector2_plyBlock>(F(1))));
				Assert.Equal(Vector3.zero, Eval(As<AsVector3_plyBlock>(Bool(true))));
				Assert.Equal(4, log.Lines.Length);
				Assert.All(log.Lines, l => Assert.EndsWith("_plyBlock] Conversion failed.", l));
				Assert.StartsWith("Error: [Blox] [Eval] [AsColor_plyBlock]", log.Lines[0]);
			}
			// Error return: the chain stops
			plyBlox x = Run(As<AsVector3_plyBlock>(String("up")), SetTemp("after", Int(1)));
			// Got returns null for a temp variable that was never written.
			Assert.Null(Got(x, "after"));
		}

		static String_Value S(string s) { return String(s); }

		[Fact]
		public void StringOperations()
		{
			StandIn.Reset();
			Assert.Equal("ABC", Eval(Block<StringUpper_plyBlock>(b => b.target = S("abC"))));
			Assert.Equal("abc", Eval(Block<StringLower_plyBlock>(b => b.target = S("abC"))));
			// StringSub takes a start and a length. Without len it runs to the end: start 2 of
			// Hello gives llo.
			Assert.Equal("ell", Eval(Block<StringSub_plyBlock>(b => { b.start = Int(1); b.len = Int(3); b.target = S("Hello"); })));
			Assert.Equal("llo", Eval(Block<StringSub_plyBlock>(b => { b.start = Int(2); b.target = S("Hello"); })));
			Assert.Equal("heLLo", Eval(Block<StringReplace_plyBlock>(b => { b.val = S("l"); b.val2 = S("L"); b.target = S("hello"); })));
			// A null replacement leaves the string unchanged; matches are not deleted.
			Assert.Equal("hello", Eval(Block<StringReplace_plyBlock>(b => { b.val = S("l"); b.val2 = S(null); b.target = S("hello"); })));
			Assert.Equal(2, Eval(Block<StringIndex_plyBlock>(b => { b.val = S("l"); b.target = S("hello"); })));
			// pos sets where the search begins, so searching from index 3 finds the second l at 3.
			Assert.Equal(3, Eval(Block<StringIndex_plyBlock>(b => { b.val = S("l"); b.target = S("hello"); b.pos = Int(3); })));
			Assert.Equal(-1, Eval(Block<StringIndex_plyBlock>(b => { b.val = S("z"); b.target = S("hello"); })));
			Assert.Equal(3, Eval(Block<StringLastIndex_plyBlock>(b => { b.val = S("l"); b.target = S("hello"); })));
			Assert.Equal(-1, Eval(Block<StringLastIndex_plyBlock>(b => { b.val = S("z"); b.target = S("hello"); })));
			Assert.Equal(true, Eval(Mk<StringStartWIth_plyBlock>(S("hello"), S("he"))));
			Assert.Equal(false, Eval(Mk<StringEndWIth_plyBlock>(S("hello"), S("he"))));
			Assert.Equal(true, Eval(Mk<StringContain_plyBlock>(S("hello"), S("ell"))));
			Assert.Equal(true, Eval(Block<StringIsEmpty_plyBlock>(b => b.str = S(""))));
			// Only a zero-length string counts as empty; a single space does not.
			Assert.Equal(false, Eval(Block<StringIsEmpty_plyBlock>(b => b.str = S(" "))));
			// Concat turns non-string operands into text.
			Assert.Equal("a1", Eval(Mk<StringConcat_plyBlock>(S("a"), Int(1))));
			// f is a .NET format string applied to v: D3 pads 7 to 007.
			Assert.Equal("007", Eval(Block<StringFormat_plyBlock>(b => { b.v = Int(7); b.f = S("D3"); })));
			Assert.Equal("x", Eval(Block<StringTrim_plyBlock>(b => b.target = S(" x "))));
			// Clearing en keeps the trailing space, so only the start is trimmed.
			Assert.Equal("x ", Eval(Block<StringTrim_plyBlock>(b => { b.target = S(" x "); b.en = false; })));
		}

		[Fact]
		public void EmptyRequiredFieldMarksTheBlockInvalid()
		{
			StandIn.Reset();
			using (LogCapture log = new LogCapture())
			{
				// Make already validates each block when it builds the event. The six blocks with
				// unset inputs each log one error before any run. The layer value 40 is not
				// flagged at this point.
				plyBlox x = Make(Event("Run", Mk<A_plus_B_plyBlock>(Int(1)), Block<Mathf_Rad2Deg_plyBlock>(),
					Block<AsColor_plyBlock>(), Block<Vector3_XYZ_plyBlock>(), SetTemp("up", Block<StringUpper_plyBlock>()),
					SetTemp("n", Block<Int_A_plus_B_plyBlock>()), SetTemp("after", Int(1)), Block<SetObjectLayer_plyBlock>(b => b.val = Int(40))));
				Assert.Equal(new[] {
					"Error: [Blox] [Run] [A_plus_B_plyBlock] All fields should be set.",
					"Error: [Blox] [Run] [Mathf_Rad2Deg_plyBlock] Radians field should be set.",
					"Error: [Blox] [Run] [AsColor_plyBlock] All fields must be set.",
					"Error: [Blox] [Run] [Vector3_XYZ_plyBlock] Target field should be set.",
					"Error: [Blox] [Run] [StringUpper_plyBlock] All fields should be set.",
					"Error: [Blox] [Run] [Int_A_plus_B_plyBlock] All fields should be set." }, log.Lines);
				// On the run, each of the six invalid blocks logs that it was skipped and the
				// chain continues, so after still becomes 1. Layer 40 is then rejected because
				// only 0 to 31 are allowed, which leaves the layer at 0. The totals are 6 + 6 + 1
				// = 13 lines. up stays null while n reads 0.
				x.RunEvent("Run");
				Assert.Equal(13, log.Lines.Length);
				Assert.All(log.Lines[6..12], l => Assert.EndsWith("] The block is invalid and was not run.", l));
				Assert.Equal("Error: [Blox] [Run] [SetObjectLayer_plyBlock] The value is invalid (must be value from 0 to 31).", log.Lines[12]);
				Assert.Equal(new object[] { null, 0, 1, 0 }, new[] { Got(x, "up"), Got(x, "n"), Got(x, "after"), x.gameObject.layer });
			}
		}

		[Fact]
		public void FailedConversionOrStringBlockIsInvalidAfterwards()
		{
			StandIn.Reset();
			using (LogCapture log = new LogCapture())
			{
				// A failed conversion inside SetTemp still stores Vector2.zero and the chain goes
				// on. A substring start past the end logs the exception text that starts with
				// startIndex and leaves s null. A null concat operand logs its own error, and
				// after is still set. The trigger block runs on an object without an Animator,
				// logs The target is invalid, and ends the chain, so end stays null.
				plyBlox x = Run(SetTemp("c", As<AsVector2_plyBlock>(S("x"))), SetTemp("s", Block<StringSub_plyBlock>(b => { b.start = Int(9); b.target = S("abc"); })),
					SetTemp("j", Mk<StringConcat_plyBlock>(Any(null), S("a"))), SetTemp("after", Int(1)),
					Block<Mecanim_SetTriggerParam_plyBlock>(b => b.paramName = S("Jump")), SetTemp("end", Int(1)));
				Assert.Equal(new object[] { Vector2.zero, null, 1, null }, new[] { Got(x, "c"), Got(x, "s"), Got(x, "after"), Got(x, "end") });
				Assert.Equal("Error: [Blox] [Run] [AsVector2_plyBlock] Conversion failed.", log.Lines[0]);
				Assert.StartsWith("Error: [Blox] [Run] [StringSub_plyBlock] startIndex", log.Lines[1]);
				Assert.Equal("Error: [Blox] [Run] [StringConcat_plyBlock] Could not process the values.", log.Lines[2]);
				Assert.Equal("Error: [Blox] [Run] [Mecanim_SetTriggerParam_plyBlock] The target is invalid.", log.Lines[3]);
				// On the second run the four blocks that failed before are skipped as invalid,
				// adding four lines. Because the trigger block no longer runs, the chain now
				// reaches end.
				x.RunEvent("Run");
				Assert.Equal(8, log.Lines.Length);
				Assert.All(log.Lines[4..], l => Assert.EndsWith("] The block is invalid and was not run.", l));
				Assert.Equal(1, Got(x, "end"));
			}
		}
	}
}
