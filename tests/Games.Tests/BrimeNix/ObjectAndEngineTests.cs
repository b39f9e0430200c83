using System;
using System.Collections.Generic;
using System.Linq;
using brimeNix;
using UnityEngine;
using Xunit;
using X = Games.Tests.BloxScene;

namespace Games.Tests.BrimeNix
{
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
		static T B<T>(Action<T> set = null) where T : plyBlock
		{
			return X.Block(set);
		}

		static SetTempVar_plyBlock T(string name, plyValue_Block v)
		{
			return B<SetTempVar_plyBlock>(b => { b.varName = name; b.toValue = v; });
		}

		static TempVar_plyBlock Temp(string name)
		{
			return B<TempVar_plyBlock>(b => b.varName = name);
		}

		static plyEvent Run(GameObject go, params plyBlock[] blocks)
		{
			plyBlox blox = X.Make(go, X.Event("Go", blocks));
			blox.RunEvent("Go");
			return blox.GetEvent("Go");
		}

		// Runs the value blocks in one event of a blox on go and returns their values.
		static object[] Values(GameObject go, params plyValue_Block[] values)
		{
			plyBlock[] sets = new plyBlock[values.Length];
			for (int i = 0; i < values.Length; i++) sets[i] = T("v" + i, values[i]);
			plyEvent ev = Run(go, sets);
			object[] got = new object[values.Length];
			for (int i = 0; i < values.Length; i++) got[i] = ev.GetTempVarValue("v" + i);
			return got;
		}

		static readonly Color Red = new Color(1, 0, 0, 1);

		static void Near(Vector3 expected, object actual)
		{
			Assert.True(Vector3.Distance(expected, (Vector3)actual) < 1e-3f, expected + " != " + actual);
		}

		static OnGUI_Content_plyBlock Content(string text)
		{
			return B<OnGUI_Content_plyBlock>(b => b.textVal = X.String(text));
		}

		[Fact]
		public void Messaging()
		{
			StandIn.Reset();
			GameObject top = new GameObject("Top"), mid = new GameObject("Mid"), low = new GameObject("Low"), off = new GameObject("Off");
			mid.transform.SetParent(top.transform, false);
			low.transform.SetParent(mid.transform, false);
			MessageReceiver rt = top.AddComponent<MessageReceiver>(), rm = mid.AddComponent<MessageReceiver>(), rl = low.AddComponent<MessageReceiver>(), ro = off.AddComponent<MessageReceiver>();
			off.SetActive(false);
			using (LogCapture log = new LogCapture())
			{
				Run(mid,
					B<SendMessage_plyBlock>(b => { b.method = "Hit"; b.val = X.String("a"); }),
					B<SendMessageUp_plyBlock>(b => { b.method = "Hit"; b.val = X.Int(2); }),
					B<BroadcastMessage_plyBlock>(b => b.method = "Hit"),
					B<SendMessage_plyBlock>(b => { b.method = "Hit"; b.target = X.Object(low); b.val = X.String("c"); }),
					B<SendMessage_plyBlock>(b => { b.method = "Hit"; b.target = X.Object(off); }),
					B<SendMessage_plyBlock>(b => b.method = "NoSuchMethod"));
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
			plyEvent ev = Run(go,
				B<InstantiateObject_plyBlock>(b => { b.prefab = X.Object(prefab); b.pos = X.V3(1, 2, 3); b.rot = X.V3(0, 90, 0); b.saveIn = Temp("made"); }),
				B<AddComponent_plyBlock>(b => { b.typeName = "Light"; b.saveIn = Temp("light"); }),
				B<EnDisableComponent_plyBlock>(b => { b.st = EnDisableComponent_plyBlock.State.Disable; b.target = B<GetTempVar_asComponent_plyBlock>(t => t.varName = "light"); }),
				B<EnDisableGameObject_plyBlock>(b => { b.st = EnDisableGameObject_plyBlock.State.Disable; b.target = X.Object(door); }),
				B<DontDestroyOnLoadObject_plyBlock>(),
				B<DestroyObject_plyBlock>(b => b.target = B<UnityObject_Value>(v => v.value = junk)),
				B<DestroyObject_plyBlock>(b => { b.target = B<UnityObject_Value>(v => v.value = later); b.delay = 1f; }),
				B<EnDisableComponent_plyBlock>(b => b.st = EnDisableComponent_plyBlock.State.Disable));
			GameObject made = (GameObject)ev.GetTempVarValue("made");
			Assert.Equal("Orb(Clone)", made.name);
			Near(new Vector3(1, 2, 3), made.transform.position);
			Near(new Vector3(0, 90, 0), made.transform.eulerAngles);
			UnityEngine.Light light = go.GetComponent<UnityEngine.Light>();
			Assert.Same(light, ev.GetTempVarValue("light"));
			Assert.False(light.enabled);
			Assert.False(door.activeSelf);
			Assert.False(go.GetComponent<plyBlox>().enabled);
			Assert.True(junk != null);
			StandIn.RunFrame();
			Assert.True(junk == null);
			Assert.True(later != null);
			StandIn.RunFrame(1f);
			Assert.True(later == null);
			using (LogCapture log = new LogCapture())
			{
				Run(new GameObject("Odd"), B<AddComponent_plyBlock>(b => b.typeName = "NoSuchType"));
				Assert.Equal(new[] { "Error: AddComponent asking for invalid type", "Error: [Odd] [Go] [AddComponent_plyBlock] Could not add the component type." }, log.Lines);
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
				object[] v = Values(root,
					B<FindObjectByName_plyBlock>(b => b.name = "Hand"),
					B<FindObjectByName_plyBlock>(b => b.name = "Nobody"),
					B<FindObjectByTag_plyBlock>(b => b.tagName = "Boss"),
					B<FindObjectByType_plyBlock>(b => b.typeName = "Light"),
					B<GetObjectChild_plyBlock>(b => b.index = X.Int(0)),
					B<FindObjectChildByName_plyBlock>(b => b.name = "Arm/Hand"),
					B<GetObjectChildCount_plyBlock>(),
					B<IsChild_plyBloxk>(b => { b.target = X.Object(hand); b.parent = X.Object(root); }),
					B<HasComponent_plyBlock>(b => { b.componentName = "AudioSource"; b.target = X.Object(arm); b.orChildren = true; }));
				Assert.Equal(new object[] { hand, null, root, light, arm, hand, 1, true, true }, v);
				Assert.Contains(log.Lines, l => l.StartsWith("Warning: [Root] [Go] [FindObjectByName_plyBlock] The object named [Nobody] was not find."));
			}
		}

		[Fact]
		public void ObjectProperties()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Thing"), parent = new GameObject("Parent");
			UnityEngine.Light light = go.AddComponent<UnityEngine.Light>();
			parent.transform.position = new Vector3(1, 0, 0);
			go.transform.position = new Vector3(5, 0, 0);
			plyEvent ev = Run(go,
				B<SetObjectName_plyBlock>(b => b.val = X.String("Hero")),
				T("name", B<GetObjectName_plyBlock>()),
				B<SetObjectLayer_plyBlock>(b => b.val = X.Int(8)),
				B<SetObjectTag_plyBlock>(b => b.val = X.String("Player")),
				T("tag", B<GetObjectTag_plyBlock>()),
				B<SetObjectParent_plyBlock>(b => b.parent = X.Object(parent)),
				B<SetObjPropertyValue>(b => { b.propertyData.path = "Light.intensity"; b.target = X.Object(go); b.value = X.Int(3); }),
				T("local", B<GetObjPropertyValue>(b => { b.propertyData.path = "Transform.localPosition"; b.target = X.Object(go); })));
			Assert.Equal(new object[] { "Hero", "Player", 8, 3f }, new object[] { ev.GetTempVarValue("name"), ev.GetTempVarValue("tag"), go.layer, light.intensity });
			Assert.Same(parent.transform, go.transform.parent);
			Near(new Vector3(4, 0, 0), ev.GetTempVarValue("local"));
		}

		[Fact]
		public void Transform()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Mover"), mark = new GameObject("Mark");
			mark.transform.position = new Vector3(1, 2, -5);
			plyEvent ev = Run(go,
				B<SetPosition_plyBlock>(b => b.value = X.V3(1, 2, 3)),
				B<ObjectTranslate_plyBlock>(b => { b.rel = Space.World; b.value = X.V3(0, 0, 1); }),
				B<SetScale_plyBlock>(b => b.value = X.V3(2, 2, 2)),
				T("pos", B<GetScale_plyBlock>()),
				T("scale", B<GetPosition_plyBlock>()),
				B<ObjectLookAtLocation_plyBlock>(b => b.location = X.V3(5, 2, 4)),
				T("fwd", B<GetDirectionVector_plyBlock>()),
				B<ObjectRotate_plyBlock>(b => { b.axis = plyAxisV3.Y; b.angle = X.Float(90); }),
				T("angles", B<GetAngles_plyBlock>()),
				B<ObjectLookAtObject_plyBlock>(b => b.location = X.Object(mark)),
				T("back", B<GetDirectionVector_plyBlock>()),
				B<SetDirectionVector_plyBlock>(b => { b.vec = plyVectorType.Right; b.value = X.V3(0, 0, 1); }),
				B<SetRotation_plyBlock>(b => { b.sp = plySpace.Local; b.value = X.V3(0, 45, 0); }));
			Near(new Vector3(1, 2, 4), ev.GetTempVarValue("pos"));
			Near(new Vector3(2, 2, 2), ev.GetTempVarValue("scale"));
			Near(new Vector3(1, 0, 0), ev.GetTempVarValue("fwd"));
			Near(new Vector3(0, 180, 0), ev.GetTempVarValue("angles"));
			Near(new Vector3(0, 0, -1), ev.GetTempVarValue("back"));
			Near(new Vector3(0, 45, 0), go.transform.localEulerAngles);
		}

		[Fact]
		public void Mecanim()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Hero");
			Animator ani = go.AddComponent<Animator>();
			Run(go,
				B<Mecanim_SetBoolParam_plyBlock>(b => { b.paramName = X.String("Run"); b.paramVal = X.Bool(true); }),
				B<Mecanim_SetFloatParam_plyBlock>(b => { b.paramName = X.String("Speed"); b.paramVal = X.Float(2.5f); b.dampTime = X.Float(0.1f); }),
				B<Mecanim_SetIntParam_plyBlock>(b => { b.paramName = X.String("Lives"); b.paramVal = X.Int(3); b.cacheParam = true; }),
				B<Mecanim_SetTriggerParam_plyBlock>(b => b.paramName = X.String("Jump")),
				B<Mecanim_SetSpeed_plyBlock>(b => b.paramVal = X.Float(0.5f)));
			object[] v = Values(go,
				B<Mecanim_GetBoolParam_plyBlock>(b => b.paramName = X.String("Run")),
				B<Mecanim_GetFloatParam_plyBlock>(b => { b.paramName = X.String("Speed"); b.cacheParam = true; }),
				B<Mecanim_GetIntParam_plyBlock>(b => { b.paramName = X.String("Lives"); b.target = X.Object(go); }));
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
				B<AudioSource_SetLoop_plyBlock>(b => b.val = X.Bool(true)),
				B<AudioSource_Mute_plyBlock>(b => b.doWhat = AudioSource_Mute_plyBlock.Do.Mute),
				B<AudioListener_Pause_plyBlock>(b => b.doWhat = AudioListener_Pause_plyBlock.Do.Pause));
			Assert.True(src.mute);
			object[] v = Values(go, B<AudioSource_IsLoop_plyBlock>(), B<AudioSource_IsPlaying_plyBlock>(), B<AudioListener_IsPaused_plyBlock>());
			Assert.Equal(new object[] { true, true, true }, v);
		}

		[Fact]
		public void Light()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Lamp");
			UnityEngine.Light light = go.AddComponent<UnityEngine.Light>();
			Run(go,
				B<Light_SetIntensity_plyBlock>(b => b.value = X.Float(2.5f)),
				B<Light_SetColor_plyBlock>(b => b.value = X.Color(Red)));
			Assert.Equal(2.5f, light.intensity);
			Assert.Equal(new object[] { 2.5f, Red }, Values(go, B<Light_GetIntensity_plyBlock>(), B<Light_GetColor_plyBlock>()));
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
				Values(go, B<CharacterController_Velocity_plyBlock>(), B<CharacterController_isGrounded_plyBlock>()));
		}

		[Fact]
		public void KeysButtonsAxesAndMouseInput()
		{
			StandIn.Reset();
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
				B<UnityInput_GetKeyDown_plyBlock>(b => b.key.code = KeyCode.Space),
				B<UnityInput_GetKey_plyBlock>(b => b.key.code = KeyCode.Space),
				B<UnityInput_GetKeyUp_plyBlock>(b => b.key.code = KeyCode.A),
				B<UnityInput_GetKeyUp_plyBlock>(b => b.key.code = KeyCode.Space),
				B<UnityInput_GetButtonDown_plyBlock>(b => b.buttonName = "Fire1"),
				B<UnityInput_GetButton_plyBlock>(b => b.buttonName = "Fire1"),
				B<UnityInput_GetButtonUp_plyBlock>(b => b.buttonName = "Jump"),
				B<UnityInput_GetAxis_plyBlock>(b => b.axisName = "Horizontal"),
				B<UnityInput_GetAxisRaw_plyBlock>(b => b.axisName = "Horizontal"),
				B<UnityInput_GetMouseButtonDown_plyBlock>(b => b.mb = 0),
				B<UnityInput_GetMouseButton_plyBlock>(b => b.mb = 0),
				B<UnityInput_GetMouseButtonUp_plyBlock>(b => b.mb = 1),
				B<UnityInput_mousePosition_plyBlock>(),
				B<UnityInput_mouseXY_plyBlock>(b => b.axis = plyAxisV2.Y),
				B<UnityInput_inputString_plyBlock>(),
				B<UnityInput_anyKeyDown_plyBlock>(),
				B<UnityInput_anyKey_plyBlock>());
			Assert.Equal(new object[] { true, true, true, false, true, true, true, 0.5f, 1f, true, true, true, new Vector3(10, 20, 0), 20f, "ab", true, true }, v);
			StandIn.RunFrame();
			v = Values(new GameObject("Pad"), B<UnityInput_GetKeyDown_plyBlock>(b => b.key.code = KeyCode.Space), B<UnityInput_GetKey_plyBlock>(b => b.key.code = KeyCode.Space), B<UnityInput_inputString_plyBlock>());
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
				B<UnityInput_touchCount_plyBlock>(),
				B<UnityInput_touchTapCount_plyBlock>(),
				B<UnityInput_touchPosition_plyBlock>(b => b.touchNumber = X.Int(0)),
				B<UnityInput_touchPhase_plyBlock>(),
				B<UnityInput_touchFingerId_plyBlock>(),
				B<UnityInput_touchDeltaTime_plyBlock>(),
				B<UnityInput_touchDeltaPosition_plyBlock>(),
				B<UnityInput_Acceleration_plyBlock>(),
				B<UnityInput_AccelerationEventCount_plyBlock>(),
				B<UnityInput_AV_deltaTime_plyBlock>(b => b.ev = B<UnityInput_AccelerationEvent_plyBlock>()),
				B<UnityInput_AV_Acceleration_plyBlock>(b => b.ev = B<UnityInput_AccelerationEvent_plyBlock>(e => e.idxVal = X.Int(0))),
				B<UnityInput_deviceOrientation_plyBlock>());
			Assert.Equal(new object[] { 1, 2, new Vector2(1, 2), 2, 7, 0.1f, new Vector2(0.5f, 0), new Vector3(0, -1, 0), 1, 0.2f, new Vector3(1, 0, 0), 3 }, v);
		}

		[Fact]
		public void OnGUIControlsAndState()
		{
			StandIn.Reset();
			GUILayout.pressedButtons.Add("OK");
			GUI_Button_plyBlock ok = B<GUI_Button_plyBlock>(b => b.contentVal = Content("OK"));
			ok.children.Add(B<OnGUI_Label_plyBlock>(b => b.contentVal = Content("Thanks")));
			GUI_RepeatButton_plyBlock cancel = B<GUI_RepeatButton_plyBlock>(b => b.contentVal = Content("Cancel"));
			cancel.children.Add(T("cancelled", X.Bool(true)));
			GUI_Vertical_plyBlock column = B<GUI_Vertical_plyBlock>();
			column.children.AddRange(new plyBlock[] {
				B<OnGUI_Label_plyBlock>(b => b.contentVal = Content("Volume")),
				B<OnGUI_Box_plyBlock>(b => b.contentVal = Content("Box")),
				B<OnGUI_HorizontalSlider_plyBlock>(b => b.targetVar = B<LocalVar_plyBlock>(l => l.varName = "vol")),
				B<OnGUI_VerticalSlider_plyBlock>(b => b.targetVar = B<LocalVar_plyBlock>(l => l.varName = "fresh")),
				B<OnGUI_PasswordField_plyBlock>(b => b.targetVar = B<LocalVar_plyBlock>(l => l.varName = "pw")),
				B<OnGUI_FlexibleSpace_plyBlock>(), ok, cancel });
			GUI_ScrollView_plyBlock scroll = B<GUI_ScrollView_plyBlock>();
			scroll.children.Add(column);
			plyBlox blox = X.Make(new GameObject("Hud"), X.Event("OnGUI",
				B<OnGUI_SetColor_plyBlock>(b => b.val = X.Color(Red)),
				B<OnGUI_SetBackgroundColor_plyBlock>(b => b.val = X.Color(Color.grey)),
				B<OnGUI_SetContentColor_plyBlock>(b => b.val = X.Color(Color.black)),
				B<OnGUI_SetDepth_plyBlock>(b => b.val = X.Int(2)),
				B<OnGUI_SetEnabled_plyBlock>(b => b.val = X.Bool(false)),
				B<OnGUI_SetChanged_plyBlock>(b => b.val = X.Bool(true)),
				scroll,
				T("layout", B<OnGUI_IsLayout_plyBlock>()),
				T("repaint", B<OnGUI_IsRepaint_plyBlock>()),
				T("color", B<OnGUI_GetColor_plyBlock>()),
				T("back", B<OnGUI_GetBackgroundColor_plyBlock>()),
				T("content", B<OnGUI_GetContentColor_plyBlock>()),
				T("depth", B<OnGUI_GetDepth_plyBlock>()),
				T("enabled", B<OnGUI_GetEnabled_plyBlock>()),
				T("changed", B<OnGUI_GetChanged_plyBlock>())));
			blox.SetLocalVarValue("vol", 4.5f);
			blox.SetLocalVarValue("pw", "secret");
			StandIn.RunFrame();
			plyEvent ev = blox.GetEvent("OnGUI");
			Assert.Equal(new[] { "Volume", "Box", "OK", "Thanks", "Cancel" }, StandIn.drawnText);
			Assert.Null(ev.GetTempVarValue("cancelled"));
			Assert.Equal(new object[] { 4.5f, 0f, "secret" }, new[] { blox.GetLocalVarValue("vol"), blox.GetLocalVarValue("fresh"), blox.GetLocalVarValue("pw") });
			Assert.Equal(new object[] { false, true, Red, Color.grey, Color.black, 2, false, true },
				new[] { "layout", "repaint", "color", "back", "content", "depth", "enabled", "changed" }.Select(ev.GetTempVarValue));
			StandIn.RunFrame();
			Assert.Equal(new[] { "Volume", "Box", "OK", "Cancel" }, StandIn.drawnText);
		}

		[Fact]
		public void PlayerPrefs()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Saver");
			Run(go,
				B<PlayerPrefs_SetString_plyBlock>(b => { b.key = X.String("name"); b.val = X.String("Ann"); }),
				B<PlayerPrefs_SetInt_plyBlock>(b => { b.key = X.String("lvl"); b.val = X.Int(4); }),
				B<PlayerPrefs_SetFloat_plyBlock>(b => { b.key = X.String("vol"); b.val = X.Float(0.7f); }),
				B<PlayerPrefs_SetInt_plyBlock>(b => { b.key = X.String("tmp"); b.val = X.Int(1); }),
				B<PlayerPrefs_DeleteKey_plyBlock>(b => b.key = X.String("tmp")),
				B<PlayerPrefs_Save_plyBlock>());
			object[] v = Values(go,
				B<PlayerPrefs_GetString_plyBlock>(b => b.key = X.String("name")),
				B<PlayerPrefs_GetInt_plyBlock>(b => b.key = X.String("lvl")),
				B<PlayerPrefs_GetFloat_plyBlock>(b => b.key = X.String("vol")),
				B<PlayerPrefs_GetInt_plyBlock>(b => { b.key = X.String("gold"); b.def = X.Int(9); }),
				B<PlayerPrefs_HasKey_plyBlock>(b => b.key = X.String("tmp")),
				B<PlayerPrefs_HasKey_plyBlock>(b => b.key = X.String("lvl")));
			Assert.Equal(new object[] { "Ann", 4, 0.7f, 9, false, true }, v);
			Run(go, B<PlayerPrefs_DeleteAll_plyBlock>());
			Assert.False(UnityEngine.PlayerPrefs.HasKey("name"));
		}

		[Fact]
		public void TimeScreenAndMiscellaneous()
		{
			StandIn.Reset();
			StandIn.RunFrame(0.5f);
			StandIn.RunFrame(0.25f);
			Screen.width = 800;
			Screen.height = 600;
			Screen.resolutions = new Resolution[3];
			Comment_plyBlock comment = B<Comment_plyBlock>();
			comment.children.Add(B<Debug_plyBlock>(b => b.label = "inside"));
			using (LogCapture log = new LogCapture())
			{
				GameObject go = new GameObject("Misc");
				Run(go,
					B<Debug_plyBlock>(b => { b.label = "hp="; b.val = X.Int(5); }),
					B<Debug_plyBlock>(),
					B<Comment2_plyBlock>(),
					comment,
					B<Screen_setFullscreen_plyBlock>(b => b.fullscreen = X.Bool(true)),
					B<SetLang_plyBlock>(b => b.lang.name = "French"));
				Assert.Equal(new[] { "hp=5", "-null-", "inside" }, log.Lines);
				object[] v = Values(go, B<DeltaTime_plyBlock>(), B<Time_plyBlock>(), B<FixedTime_plyBlock>(), B<FixedDeltaTime_plyBlock>(),
					B<Screen_width_plyBlock>(), B<Screen_height_plyBlock>(), B<Screen_resCount_plyBlock>(), B<Screen_isFullscreen_plyBlock>(), B<IsLoadingScene_plyBlock>());
				Assert.Equal(new object[] { 0.25f, 0.75f, 0.75f, 0.02f, 800, 600, 3, true, false }, v);
			}
			Assert.Equal("French", cyveTra.Languages.Instance.activeLanguage);
		}

		[Fact]
		public void MissingAnimatorStopsTheEventAndTheFailedBlockIsSkippedAfter()
		{
			StandIn.Reset();
			using (LogCapture log = new LogCapture())
			{
				plyBlox blox = X.Make(new GameObject("NoAnim"), X.Event("Go", B<Mecanim_SetTriggerParam_plyBlock>(b => b.paramName = X.String("Jump")), T("after", X.Int(1))));
				blox.RunEvent("Go");
				Assert.Null(blox.GetEvent("Go").GetTempVarValue("after"));
				Assert.Equal(new[] { "Error: [NoAnim] [Go] [Mecanim_SetTriggerParam_plyBlock] The target is invalid." }, log.Lines);
				blox.RunEvent("Go");
				Assert.Equal("Error: [NoAnim] [Go] [Mecanim_SetTriggerParam_plyBlock] The block is invalid and was not run.", log.Lines[1]);
				Assert.Equal(1, blox.GetEvent("Go").GetTempVarValue("after"));
			}
		}

		[Fact]
		public void BadTouchOrEventIndexAndMissingControllerLogAndGiveDefaults()
		{
			StandIn.Reset();
			Input.touches = new Touch[1];
			using (LogCapture log = new LogCapture())
			{
				object[] v = Values(new GameObject("Bad"),
					B<UnityInput_touchPosition_plyBlock>(b => b.touchNumber = X.Int(3)),
					B<UnityInput_AccelerationEvent_plyBlock>(),
					B<CharacterController_Velocity_plyBlock>(),
					B<CharacterController_isGrounded_plyBlock>(b => b.target = X.Object(null)));
				Assert.Equal(new object[] { Vector2.zero, null, Vector3.zero, false }, v);
				Assert.Equal(new[] {
					"Error: [Bad] [Go] [UnityInput_touchPosition_plyBlock] The touch number [3] is invalid. There are only [1] touches.",
					"Error: [Bad] [Go] [UnityInput_AccelerationEvent_plyBlock] The index [0] is invalid. There are only [0] acceleration events.",
					"Error: [Bad] [Go] [CharacterController_Velocity_plyBlock] The Target is invalid. Could not find any Unity CharacterController on it.",
					"Error: [Bad] [Go] [CharacterController_isGrounded_plyBlock] The Target is invalid." }, log.Lines);
			}
		}

		[Fact]
		public void EmptyRequiredFieldsAndBadValues()
		{
			StandIn.Reset();
			GameObject go = new GameObject("Strict");
			using (LogCapture log = new LogCapture())
			{
				plyEvent ev = Run(go,
					B<SendMessage_plyBlock>(b => b.method = ""),
					B<Light_SetIntensity_plyBlock>(),
					T("ran", X.Int(1)),
					B<SetObjectLayer_plyBlock>(b => b.val = X.Int(40)),
					T("after", X.Int(2)));
				Assert.Equal(new object[] { 1, null, 0 }, new[] { ev.GetTempVarValue("ran"), ev.GetTempVarValue("after"), go.layer });
				Assert.Equal(new[] {
					"Error: [Strict] [Go] [SendMessage_plyBlock] Method Name must be set.",
					"Error: [Strict] [Go] [Light_SetIntensity_plyBlock] Intensity value should be set.",
					"Error: [Strict] [Go] [SendMessage_plyBlock] The block is invalid and was not run.",
					"Error: [Strict] [Go] [Light_SetIntensity_plyBlock] The block is invalid and was not run.",
					"Error: [Strict] [Go] [SetObjectLayer_plyBlock] The value is invalid (must be value from 0 to 31)." }, log.Lines);
			}
		}
	}
}
