/*
 * Exercises the object, messaging, transform, animator, audio, light, input, OnGUI, PlayerPrefs,
 * time and screen blocks against Unity objects created inside each test. Blocks are chained into
 * an event with Run or Make. Values evaluates each listed block on a given object and returns the
 * results in order, which the tests compare with expected arrays. Engine state that blocks read,
 * such as Input, Screen, GUILayout.pressedButtons and frame time through StandIn.RunFrame, is set
 * directly before running. Error cases check LogCapture lines that carry the object name, the
 * event name and the block type.
 */
using System.Collections.Generic;
using brimeNix;
using UnityEngine;
using Xunit;
using static Games.Tests.BloxScene;

namespace Games.Tests.BrimeNix
{
	/// <summary>
	/// Records each Hit message it receives as text, with - for a null argument, so a test can see
	/// which objects a send reached and with what value. Unity's SendMessage finds Hit by name even
	/// though it is private.
	/// </summary>
	public class MessageReceiver : MonoBehaviour
	{
		public List<string> got = new List<string>();

		void Hit(object v)
		{
			got.Add(v == null ? "-" : v.ToString());
		}
	}

	public class ObjectAndEngineTests
	{
		static readonly Color Red = new Color(1, 0, 0, 1);

		/// <summary>
		/// Wraps a string in an OnGUI_Content block through its textVal field.
		/// </summary>
		static OnGUI_Content_plyBlock Content(string text)
		{
			return Block<OnGUI_Content_plyBlock>(b => b.textVal = String(text));
		}

		[Fact]
		public void Messaging()
		{
			StandIn.Reset();
			// Builds the hierarchy Top > Mid > Low, plus a separate Off object that is made
			// inactive below.
			GameObject top = new GameObject("Top"), mid = new GameObject("Mid"), low = new GameObject("Low"), off = new GameObject("Off");
			mid.transform.SetParent(top.transform, false);
			low.transform.SetParent(mid.transform, false);
			MessageReceiver rt = top.AddComponent<MessageReceiver>(), rm = mid.AddComponent<MessageReceiver>(), rl = low.AddComponent<MessageReceiver>(), ro = off.AddComponent<MessageReceiver>();
			off.SetActive(false);
			using (LogCapture log = new LogCapture())
			{
				// The chain runs on mid. A plain send reaches only mid, SendMessageUp also reaches
				// its ancestor top, and a broadcast with no value reaches mid and low with null. A
				// target redirects the send to low. An inactive target and an unknown method name
				// are dropped with no log line.
				Run(mid,
					Block<SendMessage_plyBlock>(b => { b.method = "Hit"; b.val = String("a"); }),
					Block<SendMessageUp_plyBlock>(b => { b.method = "Hit"; b.val = Int(2); }),
					Block<BroadcastMessage_plyBlock>(b => b.method = "Hit"),
					Block<SendMessage_plyBlock>(b => { b.method = "Hit"; b.target = Object(low); b.val = String("c"); }),
					Block<SendMessage_plyBlock>(b => { b.method = "Hit"; b.target = Object(off); }),
					Block<SendMessage_plyBlock>(b => b.method = "NoSuchMethod"));
				Assert.Empty(log.Lines);
			}
			Assert.Equal(new[] { "a", "2", "-" }, rm.got);
			Assert.Equal(new[] { "2" }, rt.got);
			Assert.Equal(new[] { "-", "c" }, rl.got);
			Assert.Empty(ro.got);
		}

		[Fact]
		public void ObjectLifecycleAndComponents()
		{
			StandIn.Reset();
			GameObject prefab = StandIn.NewAsset("Orb");
			GameObject door = new GameObject("Door"), junk = new GameObject("Junk"), later = new GameObject("Later"), go = new GameObject("Maker");
			// InstantiateObject clones the asset at pos, with rot as Euler angles, and stores the
			// clone in temp made. AddComponent stores the new Light in temp light, and the next
			// block reads it back to disable it. The last EnDisableComponent has no target and
			// disables the running object's own plyBlox, as asserted below.
			plyBlox x = Run(go,
				Block<InstantiateObject_plyBlock>(b => { b.prefab = Object(prefab); b.pos = V3(1, 2, 3); b.rot = V3(0, 90, 0); b.saveIn = Temp("made"); }),
				Block<AddComponent_plyBlock>(b => { b.typeName = "Light"; b.saveIn = Temp("light"); }),
				Block<EnDisableComponent_plyBlock>(b => { b.st = EnDisableComponent_plyBlock.State.Disable; b.target = Block<GetTempVar_asComponent_plyBlock>(t => t.varName = "light"); }),
				Block<EnDisableGameObject_plyBlock>(b => { b.st = EnDisableGameObject_plyBlock.State.Disable; b.target = Object(door); }),
				Block<DontDestroyOnLoadObject_plyBlock>(),
				Block<DestroyObject_plyBlock>(b => b.target = Block<UnityObject_Value>(v => v.value = junk)),
				Block<DestroyObject_plyBlock>(b => { b.target = Block<UnityObject_Value>(v => v.value = later); b.delay = 1f; }),
				Block<EnDisableComponent_plyBlock>(b => b.st = EnDisableComponent_plyBlock.State.Disable));
			GameObject made = (GameObject)Got(x, "made");
			Assert.Equal("Orb(Clone)", made.name);
			Near(new Vector3(1, 2, 3), made.transform.position);
			Near(new Vector3(0, 90, 0), made.transform.eulerAngles);
			UnityEngine.Light light = go.GetComponent<UnityEngine.Light>();
			Assert.Same(light, Got(x, "light"));
			Assert.False(light.enabled);
			Assert.False(door.activeSelf);
			Assert.False(go.GetComponent<plyBlox>().enabled);
			// Destroy is deferred: junk survives until the next frame, and later needs 1 second of
			// frame time. Unity's overloaded == makes a destroyed object compare equal to null.
			Assert.True(junk != null);
			StandIn.RunFrame();
			Assert.True(junk == null);
			Assert.True(later != null);
			StandIn.RunFrame(1f);
			Assert.True(later == null);
			using (LogCapture log = new LogCapture())
			{
				Run(new GameObject("Odd"), Block<AddComponent_plyBlock>(b => b.typeName = "NoSuchType"));
				// An unknown type name logs two lines: the engine's own AddComponent message, then
				// the block's error.
				Assert.Equal(new[] { "Error: AddComponent asking for invalid type", "Error: [Odd] [Run] [AddComponent_plyBlock] Could not add the component type." }, log.Lines);
			}
		}

		[Fact]
		public void ObjectLookupAndHierarchyQueries()
		{
			StandIn.Reset();
			GameObject root = new GameObject("Root"), arm = new GameObject("Arm"), hand = new GameObject("Hand");
			root.tag = "Boss";
			arm.transform.SetParent(root.transform, false);
			hand.transform.SetParent(arm.transform, false);
			UnityEngine.Light light = root.AddComponent<UnityEngine.Light>();
			hand.AddComponent<AudioSource>();
			using (LogCapture log = new LogCapture())
			{
				// Root is the running object. Name, tag and type lookups search the scene,
				// FindObjectChildByName accepts the path Arm/Hand, and the child count counts only
				// the one direct child. IsChild is true for a grandchild. HasComponent with
				// orChildren finds the AudioSource on hand below arm. A name that matches nothing
				// gives null and logs a warning rather than an error.
				object[] v = Values(root,
					Block<FindObjectByName_plyBlock>(b => b.name = "Hand"),
					Block<FindObjectByName_plyBlock>(b => b.name = "Nobody"),
					Block<FindObjectByTag_plyBlock>(b => b.tagName = "Boss"),
					Block<FindObjectByType_plyBlock>(b => b.typeName = "Light"),
					Block<GetObjectChild_plyBlock>(b => b.index = Int(0)),
					Block<FindObjectChildByName_plyBlock>(b => b.name = "Arm/Hand"),
					Block<GetObjectChildCount_plyBlock>(),
					Block<IsChild_plyBloxk>(b => { b.target = Object(hand); b.parent = Object(root); }),
					Block<HasComponent_plyBlock>(b => { b.componentName = "AudioSource"; b.target = Object(arm); b.orChildren = true; }));
				Assert.Equal(new object[] { hand, null, root, light, arm, hand, 1, true, true }, v);
				Assert.Contains(log.Lines, l => l.StartsWith("Warning: [Root] [Run] [FindObjectByName_plyBlock] The object named [Nobody] was not find."));
			}
			// A missing component is a plain False; a child no longer there gives null, not the old child.
			plyBlox x = Run(root, Block<HasComponent_plyBlock>(b => { b.componentName = "AudioSource"; b.target = Object(arm); }), Mark(),
				SetTemp("child", Block<FindObjectChildByName_plyBlock>(b => b.name = "Arm")));
			arm.name = "Leg";
			x.RunEvent("Run");
			Assert.Equal(new object[] { true, null }, new[] { Got(x, "ran"), Got(x, "child") });
		}

		[Fact]
		public void ObjectProperties()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Thing"), parent = new GameObject("Parent");
			UnityEngine.Light light = go.AddComponent<UnityEngine.Light>();
			parent.transform.position = new Vector3(1, 0, 0);
			go.transform.position = new Vector3(5, 0, 0);
			// The blocks act on go when no target is given. Property paths name a component type
			// and a member, and the int 3 is stored into intensity as 3f.
			plyBlox x = Run(go,
				Block<SetObjectName_plyBlock>(b => b.val = String("Hero")),
				SetTemp("name", Block<GetObjectName_plyBlock>()),
				Block<SetObjectLayer_plyBlock>(b => b.val = Int(8)),
				Block<SetObjectTag_plyBlock>(b => b.val = String("Player")),
				SetTemp("tag", Block<GetObjectTag_plyBlock>()),
				Block<SetObjectParent_plyBlock>(b => b.parent = Object(parent)),
				Block<SetObjPropertyValue>(b => { b.propertyData.path = "Light.intensity"; b.target = Object(go); b.value = Int(3); }),
				SetTemp("local", Block<GetObjPropertyValue>(b => { b.propertyData.path = "Transform.localPosition"; b.target = Object(go); })));
			Assert.Equal(new object[] { "Hero", "Player", 8, 3f }, new[] { Got(x, "name"), Got(x, "tag"), go.layer, light.intensity });
			Assert.Same(parent.transform, go.transform.parent);
			// localPosition is relative to the new parent: world x 5 minus parent x 1 gives 4, so
			// setting the parent keeps the world position.
			Near(new Vector3(4, 0, 0), Got(x, "local"));
			// A failed read leaves no stale target behind; a Set with no value is invalid and skipped.
			plyBlox y = Make(parent, Event("Run", SetTemp("v", Block<GetObjPropertyValue>(b => { b.propertyData.path = "Light.intensity"; b.target = Temp("t"); })),
				Block<SetObjPropertyValue>(b => { b.propertyData.path = "Light.intensity"; b.target = Object(go); }), Mark()));
			// Event argument t picks the read target for each run. parent has no Light, so the
			// first read fails. The second run targets go and reads 3, and ran shows that the Set
			// block with no value did not stop the chain.
			y.RunEvent("Run", new plyEventArg("t", parent));
			y.RunEvent("Run", new plyEventArg("t", go));
			Assert.Equal(new object[] { 3f, true }, new[] { Got(y, "v"), Got(y, "ran") });
		}

		[Fact]
		public void Transform()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Mover"), mark = new GameObject("Mark");
			mark.transform.position = new Vector3(1, 2, -5);
			// Position (1,2,3) plus a world translate of (0,0,1) puts go at (1,2,4). Looking at
			// (5,2,4) then faces +x, a 90 degree turn about y gives yaw 180, and looking at mark
			// at (1,2,-5) faces -z. SetRotation in local space comes last, so it decides the final
			// angles.
			plyBlox x = Run(go,
				Block<SetPosition_plyBlock>(b => b.value = V3(1, 2, 3)),
				Block<ObjectTranslate_plyBlock>(b => { b.rel = Space.World; b.value = V3(0, 0, 1); }),
				Block<SetScale_plyBlock>(b => b.value = V3(2, 2, 2)),
				SetTemp("pos", Block<GetScale_plyBlock>()),
				SetTemp("scale", Block<GetPosition_plyBlock>()),
				Block<ObjectLookAtLocation_plyBlock>(b => b.location = V3(5, 2, 4)),
				SetTemp("fwd", Block<GetDirectionVector_plyBlock>()),
				Block<ObjectRotate_plyBlock>(b => { b.axis = plyAxisV3.Y; b.angle = Float(90); }),
				SetTemp("angles", Block<GetAngles_plyBlock>()),
				Block<ObjectLookAtObject_plyBlock>(b => b.location = Object(mark)),
				SetTemp("back", Block<GetDirectionVector_plyBlock>()),
				Block<SetDirectionVector_plyBlock>(b => { b.vec = plyVectorType.Right; b.value = V3(0, 0, 1); }),
				Block<SetRotation_plyBlock>(b => { b.sp = plySpace.Local; b.value = V3(0, 45, 0); }));
			Near(new Vector3(1, 2, 4), Got(x, "pos"));
			Near(new Vector3(2, 2, 2), Got(x, "scale"));
			Near(new Vector3(1, 0, 0), Got(x, "fwd"));
			Near(new Vector3(0, 180, 0), Got(x, "angles"));
			Near(new Vector3(0, 0, -1), Got(x, "back"));
			Near(new Vector3(0, 45, 0), go.transform.localEulerAngles);
		}

		[Fact]
		public void Mecanim()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Hero");
			Animator ani = go.AddComponent<Animator>();
			// Parameters are written to the Animator by name and read back on the next lines. The
			// trigger is checked through GetBool.
			Run(go,
				Block<Mecanim_SetBoolParam_plyBlock>(b => { b.paramName = String("Run"); b.paramVal = Bool(true); }),
				Block<Mecanim_SetFloatParam_plyBlock>(b => { b.paramName = String("Speed"); b.paramVal = Float(2.5f); b.dampTime = Float(0.1f); }),
				Block<Mecanim_SetIntParam_plyBlock>(b => { b.paramName = String("Lives"); b.paramVal = Int(3); b.cacheParam = true; }),
				Block<Mecanim_SetTriggerParam_plyBlock>(b => b.paramName = String("Jump")),
				Block<Mecanim_SetSpeed_plyBlock>(b => b.paramVal = Float(0.5f)));
			object[] v = Values(go,
				Block<Mecanim_GetBoolParam_plyBlock>(b => b.paramName = String("Run")),
				Block<Mecanim_GetFloatParam_plyBlock>(b => { b.paramName = String("Speed"); b.cacheParam = true; }),
				Block<Mecanim_GetIntParam_plyBlock>(b => { b.paramName = String("Lives"); b.target = Object(go); }));
			Assert.Equal(new object[] { true, 2.5f, 3 }, v);
			Assert.True(ani.GetBool("Jump"));
			Assert.Equal(0.5f, ani.speed);
		}

		[Fact]
		public void Audio()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Speaker");
			AudioSource src = go.AddComponent<AudioSource>();
			src.Play();
			Run(go,
				Block<AudioSource_SetLoop_plyBlock>(b => b.val = Bool(true)),
				Block<AudioSource_Mute_plyBlock>(b => b.doWhat = AudioSource_Mute_plyBlock.Do.Mute),
				Block<AudioListener_Pause_plyBlock>(b => b.doWhat = AudioListener_Pause_plyBlock.Do.Pause));
			// IsPlaying still reads true after the mute and the listener pause.
			Assert.True(src.mute);
			object[] v = Values(go, Block<AudioSource_IsLoop_plyBlock>(), Block<AudioSource_IsPlaying_plyBlock>(), Block<AudioListener_IsPaused_plyBlock>());
			Assert.Equal(new object[] { true, true, true }, v);
		}

		[Fact]
		public void Light()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Lamp");
			UnityEngine.Light light = go.AddComponent<UnityEngine.Light>();
			Run(go,
				Block<Light_SetIntensity_plyBlock>(b => b.value = Float(2.5f)),
				Block<Light_SetColor_plyBlock>(b => b.value = Color(Red)));
			Assert.Equal(2.5f, light.intensity);
			Assert.Equal(new object[] { 2.5f, Red }, Values(go, Block<Light_GetIntensity_plyBlock>(), Block<Light_GetColor_plyBlock>()));
		}

		[Fact]
		public void CharacterController()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Walker");
			UnityEngine.CharacterController cc = go.AddComponent<UnityEngine.CharacterController>();
			cc.velocity = new Vector3(1, 0, 2);
			cc.isGrounded = true;
			Assert.Equal(new object[] { new Vector3(1, 0, 2), true },
				Values(go, Block<CharacterController_Velocity_plyBlock>(), Block<CharacterController_isGrounded_plyBlock>()));
		}

		[Fact]
		public void KeysButtonsAxesAndMouseInput()
		{
			StandIn.Reset();
			// The flags make Space pressed this frame and held, and A released this frame, as the
			// expected values below show. Fire1 and Jump follow the same pattern.
			Input.SetKey(KeyCode.Space, true, true);
			Input.SetKey(KeyCode.A, false, false, true);
			Input.SetButton("Fire1", true, true);
			Input.SetButton("Jump", false, false, true);
			Input.SetAxis("Horizontal", 0.5f);
			Input.SetAxisRaw("Horizontal", 1f);
			Input.SetMouseButton(0, true, true);
			Input.SetMouseButton(1, false, false, true);
			Input.mousePosition = new Vector3(10, 20, 0);
			Input.inputString = "ab";
			object[] v = Values(new GameObject("Pad"),
				Block<UnityInput_GetKeyDown_plyBlock>(b => b.key.code = KeyCode.Space),
				Block<UnityInput_GetKey_plyBlock>(b => b.key.code = KeyCode.Space),
				Block<UnityInput_GetKeyUp_plyBlock>(b => b.key.code = KeyCode.A),
				Block<UnityInput_GetKeyUp_plyBlock>(b => b.key.code = KeyCode.Space),
				Block<UnityInput_GetButtonDown_plyBlock>(b => b.buttonName = "Fire1"),
				Block<UnityInput_GetButton_plyBlock>(b => b.buttonName = "Fire1"),
				Block<UnityInput_GetButtonUp_plyBlock>(b => b.buttonName = "Jump"),
				Block<UnityInput_GetAxis_plyBlock>(b => b.axisName = "Horizontal"),
				Block<UnityInput_GetAxisRaw_plyBlock>(b => b.axisName = "Horizontal"),
				Block<UnityInput_GetMouseButtonDown_plyBlock>(b => b.mb = 0),
				Block<UnityInput_GetMouseButton_plyBlock>(b => b.mb = 0),
				Block<UnityInput_GetMouseButtonUp_plyBlock>(b => b.mb = 1),
				Block<UnityInput_mousePosition_plyBlock>(),
				Block<UnityInput_mouseXY_plyBlock>(b => b.axis = plyAxisV2.Y),
				Block<UnityInput_inputString_plyBlock>(),
				Block<UnityInput_anyKeyDown_plyBlock>(),
				Block<UnityInput_anyKey_plyBlock>());
			// mouseXY with axis Y reads 20 from mousePosition, and anyKeyDown and anyKey are both
			// true.
			Assert.Equal(new object[] { true, true, true, false, true, true, true, 0.5f, 1f, true, true, true, new Vector3(10, 20, 0), 20f, "ab", true, true }, v);
			// After one frame Space is no longer down this frame but still held, and inputString
			// is cleared to an empty string.
			StandIn.RunFrame();
			v = Values(new GameObject("Pad"), Block<UnityInput_GetKeyDown_plyBlock>(b => b.key.code = KeyCode.Space), Block<UnityInput_GetKey_plyBlock>(b => b.key.code = KeyCode.Space), Block<UnityInput_inputString_plyBlock>());
			Assert.Equal(new object[] { false, true, "" }, v);
		}

		[Fact]
		public void TouchAccelerometerAndOrientation()
		{
			StandIn.Reset();
			Input.touches = new[] { new Touch { fingerId = 7, position = new Vector2(1, 2), deltaPosition = new Vector2(0.5f, 0), deltaTime = 0.1f, tapCount = 2, phase = TouchPhase.Moved } };
			Input.acceleration = new Vector3(0, -1, 0);
			Input.SetAccelerationEvents(new AccelerationEvent { acceleration = new Vector3(1, 0, 0), deltaTime = 0.2f });
			Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
			object[] v = Values(new GameObject("Phone"),
				Block<UnityInput_touchCount_plyBlock>(),
				Block<UnityInput_touchTapCount_plyBlock>(),
				Block<UnityInput_touchPosition_plyBlock>(b => b.touchNumber = Int(0)),
				Block<UnityInput_touchPhase_plyBlock>(),
				Block<UnityInput_touchFingerId_plyBlock>(),
				Block<UnityInput_touchDeltaTime_plyBlock>(),
				Block<UnityInput_touchDeltaPosition_plyBlock>(),
				Block<UnityInput_Acceleration_plyBlock>(),
				Block<UnityInput_AccelerationEventCount_plyBlock>(),
				Block<UnityInput_AV_deltaTime_plyBlock>(b => b.ev = Block<UnityInput_AccelerationEvent_plyBlock>()),
				Block<UnityInput_AV_Acceleration_plyBlock>(b => b.ev = Block<UnityInput_AccelerationEvent_plyBlock>(e => e.idxVal = Int(0))),
				Block<UnityInput_deviceOrientation_plyBlock>());
			// Touch blocks with no touch number read the first touch, and AV_deltaTime with no
			// index reads event 0. Enum results such as the phase and the orientation come back as
			// ints.
			Assert.Equal(new object[] { 1, 2, new Vector2(1, 2), 2, 7, 0.1f, new Vector2(0.5f, 0), new Vector3(0, -1, 0), 1, 0.2f, new Vector3(1, 0, 0), 3 }, v);
		}

		[Fact]
		public void OnGUIControlsAndState()
		{
			StandIn.Reset();
			// Marks OK as clicked for this frame. Cancel is not pressed, so the block under the
			// repeat button never sets cancelled.
			GUILayout.pressedButtons.Add("OK");
			// With nests child blocks under a container: a scroll view holds a vertical group, and
			// each button holds the blocks that run when it is pressed.
			GUI_ScrollView_plyBlock scroll = With(Block<GUI_ScrollView_plyBlock>(), With(Block<GUI_Vertical_plyBlock>(),
				Block<OnGUI_Label_plyBlock>(b => b.contentVal = Content("Volume")),
				Block<OnGUI_Box_plyBlock>(b => b.contentVal = Content("Box")),
				Block<OnGUI_HorizontalSlider_plyBlock>(b => b.targetVar = Local("vol")),
				Block<OnGUI_VerticalSlider_plyBlock>(b => b.targetVar = Local("fresh")),
				Block<OnGUI_PasswordField_plyBlock>(b => b.targetVar = Local("pw")),
				Block<OnGUI_FlexibleSpace_plyBlock>(),
				With(Block<GUI_Button_plyBlock>(b => b.contentVal = Content("OK")), Block<OnGUI_Label_plyBlock>(b => b.contentVal = Content("Thanks"))),
				With(Block<GUI_RepeatButton_plyBlock>(b => b.contentVal = Content("Cancel")), SetTemp("cancelled", Bool(true)))));
			plyBlox blox = Make(new GameObject("Hud"), Event("OnGUI",
				Block<OnGUI_SetColor_plyBlock>(b => b.val = Color(Red)),
				Block<OnGUI_SetBackgroundColor_plyBlock>(b => b.val = Color(UnityEngine.Color.grey)),
				Block<OnGUI_SetContentColor_plyBlock>(b => b.val = Color(UnityEngine.Color.black)),
				Block<OnGUI_SetDepth_plyBlock>(b => b.val = Int(2)),
				Block<OnGUI_SetEnabled_plyBlock>(b => b.val = Bool(false)),
				Block<OnGUI_SetChanged_plyBlock>(b => b.val = Bool(true)),
				scroll,
				SetTemp("layout", Block<OnGUI_IsLayout_plyBlock>()),
				SetTemp("repaint", Block<OnGUI_IsRepaint_plyBlock>()),
				SetTemp("color", Block<OnGUI_GetColor_plyBlock>()),
				SetTemp("back", Block<OnGUI_GetBackgroundColor_plyBlock>()),
				SetTemp("content", Block<OnGUI_GetContentColor_plyBlock>()),
				SetTemp("depth", Block<OnGUI_GetDepth_plyBlock>()),
				SetTemp("enabled", Block<OnGUI_GetEnabled_plyBlock>()),
				SetTemp("changed", Block<OnGUI_GetChanged_plyBlock>())));
			// Sliders and the password field read and write local variables. fresh was never set
			// and comes out as 0.
			blox.SetLocalVarValue("vol", 4.5f);
			blox.SetLocalVarValue("pw", "secret");
			StandIn.RunFrame();
			plyEvent ev = blox.GetEvent("OnGUI");
			// Thanks is drawn only because OK was pressed, and the order follows the nesting.
			Assert.Equal(new[] { "Volume", "Box", "OK", "Thanks", "Cancel" }, StandIn.drawnText);
			Assert.Null(ev.GetTempVarValue("cancelled"));
			Assert.Equal(new object[] { 4.5f, 0f, "secret" }, new[] { blox.GetLocalVarValue("vol"), blox.GetLocalVarValue("fresh"), blox.GetLocalVarValue("pw") });
			// The GUI getters return what the setters stored earlier in the same event. IsLayout
			// reads false and IsRepaint reads true in this frame.
			Assert.Equal(new object[] { false, true, Red, UnityEngine.Color.grey, UnityEngine.Color.black, 2, false, true },
				Temps(ev, "layout", "repaint", "color", "back", "content", "depth", "enabled", "changed"));
			StandIn.RunFrame();
			// On the next frame OK is no longer pressed, so Thanks is not drawn.
			Assert.Equal(new[] { "Volume", "Box", "OK", "Cancel" }, StandIn.drawnText);
		}

		[Fact]
		public void PlayerPrefs()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Saver");
			// tmp is deleted before Save, so HasKey reports it missing.
			Run(go,
				Block<PlayerPrefs_SetString_plyBlock>(b => { b.key = String("name"); b.val = String("Ann"); }),
				Block<PlayerPrefs_SetInt_plyBlock>(b => { b.key = String("lvl"); b.val = Int(4); }),
				Block<PlayerPrefs_SetFloat_plyBlock>(b => { b.key = String("vol"); b.val = Float(0.7f); }),
				Block<PlayerPrefs_SetInt_plyBlock>(b => { b.key = String("tmp"); b.val = Int(1); }),
				Block<PlayerPrefs_DeleteKey_plyBlock>(b => b.key = String("tmp")),
				Block<PlayerPrefs_Save_plyBlock>());
			object[] v = Values(go,
				Block<PlayerPrefs_GetString_plyBlock>(b => b.key = String("name")),
				Block<PlayerPrefs_GetInt_plyBlock>(b => b.key = String("lvl")),
				Block<PlayerPrefs_GetFloat_plyBlock>(b => b.key = String("vol")),
				Block<PlayerPrefs_GetInt_plyBlock>(b => { b.key = String("gold"); b.def = Int(9); }),
				Block<PlayerPrefs_HasKey_plyBlock>(b => b.key = String("tmp")),
				Block<PlayerPrefs_HasKey_plyBlock>(b => b.key = String("lvl")));
			// A GetInt on an absent key returns its def value, 9 here.
			Assert.Equal(new object[] { "Ann", 4, 0.7f, 9, false, true }, v);
			Run(go, Block<PlayerPrefs_DeleteAll_plyBlock>());
			Assert.False(UnityEngine.PlayerPrefs.HasKey("name"));
		}

		[Fact]
		public void TimeScreenAndMiscellaneous()
		{
			StandIn.Reset();
			// Two frames of 0.5 and 0.25 leave deltaTime at 0.25 and time at 0.75. fixedTime
			// follows time, and fixedDeltaTime reads 0.02.
			StandIn.RunFrame(0.5f);
			StandIn.RunFrame(0.25f);
			Screen.width = 800;
			Screen.height = 600;
			Screen.resolutions = new Resolution[3];
			using (LogCapture log = new LogCapture())
			{
				GameObject go = new GameObject("Misc");
				// Debug logs the label followed by the value, or -null- when nothing is set.
				// Comment2 logs nothing, while blocks nested inside Comment still run. SetLang
				// sets the active language by name.
				Run(go,
					Block<Debug_plyBlock>(b => { b.label = "hp="; b.val = Int(5); }),
					Block<Debug_plyBlock>(),
					Block<Comment2_plyBlock>(),
					With(Block<Comment_plyBlock>(), Block<Debug_plyBlock>(b => b.label = "inside")),
					Block<Screen_setFullscreen_plyBlock>(b => b.fullscreen = Bool(true)),
					Block<SetLang_plyBlock>(b => b.lang.name = "French"));
				Assert.Equal(new[] { "hp=5", "-null-", "inside" }, log.Lines);
				object[] v = Values(go, Block<DeltaTime_plyBlock>(), Block<Time_plyBlock>(), Block<FixedTime_plyBlock>(), Block<FixedDeltaTime_plyBlock>(),
					Block<Screen_width_plyBlock>(), Block<Screen_height_plyBlock>(), Block<Screen_resCount_plyBlock>(), Block<Screen_isFullscreen_plyBlock>(), Block<IsLoadingScene_plyBlock>());
				Assert.Equal(new object[] { 0.25f, 0.75f, 0.75f, 0.02f, 800, 600, 3, true, false }, v);
			}
			Assert.Equal("French", cyveTra.Languages.Instance.activeLanguage);
		}

		[Fact]
		public void BadTouchOrEventIndexAndMissingControllerLogAndGiveDefaults()
		{
			StandIn.Reset();
			// One default touch exists, so touch number 3 is out of range. No acceleration events
			// exist, so index 0 fails as well.
			Input.touches = new Touch[1];
			using (LogCapture log = new LogCapture())
			{
				object[] v = Values(new GameObject("Bad"),
					Block<UnityInput_touchPosition_plyBlock>(b => b.touchNumber = Int(3)),
					Block<UnityInput_AccelerationEvent_plyBlock>(),
					Block<CharacterController_Velocity_plyBlock>(),
					Block<CharacterController_isGrounded_plyBlock>(b => b.target = Object(null)));
				// Each failure logs once and returns a default: zero vectors, null or false. A
				// missing CharacterController and a null target give different messages.
				Assert.Equal(new object[] { Vector2.zero, null, Vector3.zero, false }, v);
				Assert.Equal(new[] {
					"Error: [Bad] [Run] [UnityInput_touchPosition_plyBlock] The touch number [3] is invalid. There are only [1] touches.",
					"Error: [Bad] [Run] [UnityInput_AccelerationEvent_plyBlock] The index [0] is invalid. There are only [0] acceleration events.",
					"Error: [Bad] [Run] [CharacterController_Velocity_plyBlock] The Target is invalid. Could not find any Unity CharacterController on it.",
					"Error: [Bad] [Run] [CharacterController_isGrounded_plyBlock] The Target is invalid." }, log.Lines);
			}
		}
	}
}
