/*
 * Defines visual-scripting blocks that draw Unity's immediate-mode GUILayout controls, each meant
 * to run during the OnGUI event. Most blocks follow the same two steps. Created checks the
 * configured fields and converts the editor's layout options into GUILayoutOption values once.
 * Run, called on each GUI pass, looks up an optional named style from the current skin on its
 * first call and then makes one GUILayout call. Container blocks call RunChildren to run their
 * nested blocks: the buttons only when the control reports a press, the scroll view and vertical
 * layout always, between matching Begin and End calls. The password field and sliders resolve a
 * plyVar through targetVar, force its type, and write back whatever the control returns.
 */
using System;
using UnityEngine;
using brimeNix;

namespace brimeNix
{
	/// <summary>
	/// Container block whose nested blocks run on every GUI pass in which GUILayout.RepeatButton
	/// reports the button as held. They can therefore run many times during one press, while the
	/// Button block further down reacts only in the pass where a click is reported.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Repeat Button", BlockType.Container,
		Order = 100, ShowName = "GUI Repeat Button",
		Description = "Draw a Button. Will execute the contained blocks as long as the user holds down the mouse " +
						"after having pressed down over it. " +
						"Can only be used in the OnGUI Event."
						)]
	public class GUI_RepeatButton_plyBlock : plyBlock 
	{
		/// <summary>
		/// Evaluated anew on every Run, so a bound value block can change the button's content
		/// between frames; its result is only used if it is a GUIContent.
		/// </summary>
		[plyBlockField("Content", 
			Description="The content (text, image and/ or tooltip) to display in this control.",
			ShowValue = true, 
			DefaultObject = typeof(OnGUI_Content_plyBlock),
			SubName = "GUIContent - SystemObject")]
		public SystemObject_Value contentVal;
		
		/// <summary>
		/// Looked up in GUI.skin only on the first Run; an empty string keeps the control type's
		/// default style.
		/// </summary>
		[plyBlockField("Style Name [optional]", 
			Description="Style to use from current Skin. If not set then the default style for this GUI control type will be used.",
			SubName = "Style Name - String" 
		)]
		public string styleName = "";
		
		/// <summary>
		/// Filled from opts in Created. It stays a zero-length array when opts is null, so the
		/// GUILayout calls always receive an options array.
		/// </summary>
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		UnityEngine.GUIContent guiContent;
		/// <summary>
		/// Stays null when styleName is empty or the lookup finds nothing, which selects the
		/// GUILayout overloads that take no style.
		/// </summary>
		UnityEngine.GUIStyle style;
		/// <summary>
		/// Set on the first Run, so the skin lookup happens once for the life of the block.
		/// </summary>
		bool inited = false;
		
		public override void Created ()
		{
			this.stopAllOnError = false;
			// The block is valid only when a Content value is attached, because Run dereferences
			// contentVal without checking it.
			this.blockIsValid = (this.contentVal != null);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "Content field should be set.");
			
			// Each editor layout option is converted once here rather than on every GUI pass;
			// later changes to opts do not reach layoutOpts.
			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// One-time style lookup. If the named style is not found, style stays null and every
			// later run uses the default style without trying again.
			if (!inited) {
				inited = true;
				if (!string.IsNullOrEmpty(this.styleName)) {
					style = UnityEngine.GUI.skin.FindStyle(this.styleName);
				}
			}
			// The 'as' cast yields null rather than throwing when the content block returns some
			// other object type.
			this.guiContent = this.contentVal.RunAndGetSystemObject() as GUIContent;
			
			// The two branches differ only in the overload used; in both, the nested blocks run
			// only in passes where RepeatButton returns true.
			if (style != null) {
				if (UnityEngine.GUILayout.RepeatButton(this.guiContent, this.style, this.layoutOpts))
					this.RunChildren();
				
			} else {
				if (UnityEngine.GUILayout.RepeatButton(this.guiContent, this.layoutOpts))
					this.RunChildren();
			}
			// Returns OK whether or not the button was held.
			return BlockReturn.OK;
		}
	}
	
	
	
	/// <summary>
	/// Action block that shows a variable's current string in a masked text field and stores back
	/// whatever the field returns, so typing edits the variable directly.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Password Field", BlockType.Action,
		Order = 100, ShowName = "GUI Password Field",
		Description = "A text field where the user can enter a password. " +
						"Can only be used in the OnGUI Event."
						)]
	public class OnGUI_PasswordField_plyBlock : plyBlock 
	{
		
		/// <summary>
		/// Resolved to a plyVar on every Run; if that yields null, the block logs an error, becomes
		/// invalid and returns Error.
		/// </summary>
		[plyBlockField("with value =", ShowName = true, ShowValue = true,
			SubName = "Variable",
			Description = "The variable to update with the text entered. This should be a String type variable."
		)]
		public plyVar_Value targetVar;
		
		[plyBlockField("Mask", 
			SubName = "Mask - Char",
			Description = "Character to mask the password with."
		)]
		public char maskChar = '*'; // Sets the character to mask password with
		
		/// <summary>
		/// Passed to GUILayout.PasswordField as the maximum length, so with the default of 100 the
		/// field accepts at most 100 characters.
		/// </summary>
		[plyBlockField("Max Length",
			SubName = "Max Length - Integer",
			Description = "The maximum length of the string."
		)]
		public int maxLen = 100;
		
		[plyBlockField("Style Name [optional]", 
			Description="Style to use from current Skin. If not set then the default style for this GUI control type will be used.",
			SubName = "Style Name - String" 
		)]
		public string styleName = "";
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		GUIStyle style;
		bool inited = false;
		
		public override void Created () 
		{
			// Unlike the content-based blocks, this one sets stopAllOnError to true and starts out
			// valid; it becomes invalid only when the variable is missing at run time.
			this.stopAllOnError = true;
			this.blockIsValid = true;
			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run ( BlockReturn param)
		{
			if (!inited) {
				inited = true;
				if (!string.IsNullOrEmpty(this.styleName)) {
					style = UnityEngine.GUI.skin.FindStyle(this.styleName);
				}
			}
			// The variable is looked up on every pass, so a different variable can be bound
			// between frames.
			plyVar tvar = this.targetVar.RunAndGetVariable();
			if (tvar != null) {
				// The type is switched to String on every run, before stringValue is read and
				// written.
				tvar.type = VariableType.String;
				// The field's return value replaces the stored string on each pass; if the user
				// typed nothing, the same text is written back.
				if (style != null)
					tvar.stringValue = UnityEngine.GUILayout.PasswordField(tvar.stringValue, this.maskChar, this.maxLen, style, this.layoutOpts);
				else
					tvar.stringValue = UnityEngine.GUILayout.PasswordField(tvar.stringValue, this.maskChar, this.maxLen, this.layoutOpts);
				return BlockReturn.OK;
			} else {
				// A missing variable marks the block invalid and returns Error instead of OK.
				this.Log(LogType.Error, "The variable could not be found.");
				this.blockIsValid = false;
				return BlockReturn.Error;
			}			
		}
		
	}	
	
	
	
	/// <summary>
	/// Action block that draws non-interactive content; it runs no children and returns OK after
	/// drawing.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Label", BlockType.Action,
		Order = 100, ShowName = "GUI Label",
		Description = "Draw a label. Labels have no user interaction. " +
						"Can only be used in the OnGUI Event."
						)]
	public class OnGUI_Label_plyBlock : plyBlock 
	{
		
		[plyBlockField("Content", 
			Description="The content (text, image and/ or tooltip) to display in this control.",
			ShowValue = true, 
			DefaultObject = typeof(OnGUI_Content_plyBlock),
			SubName = "GUIContent - SystemObject")]
		public SystemObject_Value contentVal;
		
		[plyBlockField("Style Name [optional]", 
			Description="Style to use from current Skin. If not set then the default style for this GUI control type will be used.",
			SubName = "Style Name - String" )]
		public string styleName = "";
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		UnityEngine.GUIContent guiContent;
		UnityEngine.GUIStyle style;
		bool inited = false;
		
		public override void Created ()
		{
			this.stopAllOnError = false;
			// Validity depends only on a Content value being attached; an empty styleName or opts
			// still gives a valid block.
			this.blockIsValid = (this.contentVal != null);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "Content field should be set.");
			
			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if (!inited) {
				inited = true;
				if (!string.IsNullOrEmpty(this.styleName)) {
					style = UnityEngine.GUI.skin.FindStyle(this.styleName);
				}
			}
			// Content is evaluated again each pass, so the label's text or image can follow a
			// changing value.
			this.guiContent = this.contentVal.RunAndGetSystemObject() as GUIContent;
			
			// A resolved style is passed explicitly; otherwise GUILayout uses its default label
			// style.
			if (style != null)
				UnityEngine.GUILayout.Label(this.guiContent, this.style, this.layoutOpts);
			else
				UnityEngine.GUILayout.Label(this.guiContent, this.layoutOpts);
			
			return BlockReturn.OK;
		}
	}

	
	
	/// <summary>
	/// Vertical counterpart of the horizontal slider. It has no style lookup and reports a missing
	/// variable through Debug.LogError with a fixed prefix rather than this.Log.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Vertical Slider", BlockType.Action,
		Order = 100, ShowName = "GUI Vertical Slider",
		Description = "A slider the user can drag to change a value between a min and a max. " +
						"Can only be used in the OnGUI Event."
						)]
	public class OnGUI_VerticalSlider_plyBlock : plyBlock 
	{
		
		[plyBlockField("with value =", ShowName = true, ShowValue = true,
			SubName = "Variable",
			Description = "The variable to update with the selected value. This should be a Float type variable."
		)]
		public plyVar_Value targetVar;
		
		/// <summary>
		/// Passed straight to GUILayout.VerticalSlider on each pass, together with maxValue; with
		/// the defaults the slider spans 0 to 10.
		/// </summary>
		[plyBlockField("Min",
			SubName = "min - Float",
			Description = "The minimum value."
		)]
		public float minValue = 0f;
		
		[plyBlockField("Max",
			SubName = "max - Float",
			Description = "The maximum value."
		)]
		public float maxValue = 10f;
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		public override void Created ()
		{
			// stopAllOnError is set to true here, as in the password field, while the horizontal
			// slider leaves it false.
			this.stopAllOnError = true;
			this.blockIsValid = true;
			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run ( BlockReturn param)
		{
			plyVar tvar = this.targetVar.RunAndGetVariable();
			if (tvar != null) {
				// Forces the variable to Float, then stores the slider's return value. With min 0,
				// max 10 and a stored 3.5, the slider is drawn at 3.5, and dragging it halfway
				// writes about 5 back.
				tvar.type = VariableType.Float;
				tvar.floatValue = UnityEngine.GUILayout.VerticalSlider(tvar.floatValue, this.minValue, this.maxValue, this.layoutOpts);
				return BlockReturn.OK;
			} else {
				// On failure the block marks itself invalid and returns Error, so the slider is
				// not drawn in that pass.
				Debug.LogError("[GUI Vertical Slider] Block Error: The variable could not be found.");
				this.blockIsValid = false;
				return BlockReturn.Error;
			}			
		}
		
	}	

	
	
	/// <summary>
	/// Same flow as the vertical slider, but it draws horizontally, logs errors through this.Log
	/// and leaves stopAllOnError false.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Horizontal Slider", BlockType.Action,
		Order = 100, ShowName = "GUI Horizontal Slider",
		Description = "A slider the user can drag to change a value between a min and a max. " +
						"Can only be used in the OnGUI Event."
						)]
	public class OnGUI_HorizontalSlider_plyBlock : plyBlock 
	{
		
		[plyBlockField("with value =", ShowName = true, ShowValue = true,
			SubName = "Variable",
			Description = "The variable to update with the selected value. This should be a Float type variable."
		)]
		public plyVar_Value targetVar;
		
		[plyBlockField("Min",
			SubName = "min - Float",
			Description = "The minimum value."
		)]
		public float minValue = 0f;
		
		[plyBlockField("Max", 
			SubName = "max - Float",
			Description = "The maximum value."
		)]
		public float maxValue = 10f;
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		public override void Created ()
		{
			this.stopAllOnError = false;
			this.blockIsValid = true;
			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run ( BlockReturn param)
		{
			plyVar tvar = this.targetVar.RunAndGetVariable();
			if (tvar != null) {
				tvar.type = VariableType.Float;
				// The stored float is both the slider's position and the target of its result. For
				// example, a value of 2 with the default range 0 to 10 draws the thumb one fifth
				// of the way along.
				tvar.floatValue = UnityEngine.GUILayout.HorizontalSlider(tvar.floatValue, this.minValue, this.maxValue, this.layoutOpts);
				return BlockReturn.OK;
			} else {
				this.Log(LogType.Error, "The variable could not be found.");
				this.blockIsValid = false;
				return BlockReturn.Error;
			}			
		}
		
	}	
	
	
	
	/// <summary>
	/// Takes no settings, so Created only marks it valid; each Run inserts one flexible space into
	/// the current layout group.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Flexible Space", BlockType.Action,
		Order = 100, ShowName = "GUI Flexible Space",
		Description = "Insert a flexible space element. Flexible spaces use up any leftover space in a layout. " +
						"Can only be used in the OnGUI Event."
						)]
	public class OnGUI_FlexibleSpace_plyBlock : plyBlock 
	{
		
		public override void Created ()
		{
			this.blockIsValid = true;
		}
		
		public override BlockReturn Run ( BlockReturn param)
		{
			UnityEngine.GUILayout.FlexibleSpace();
			
			return BlockReturn.OK;
		}
		
	}	

	
	/// <summary>
	/// Container block whose nested blocks run only in the GUI pass where GUILayout.Button reports
	/// a click.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Button", BlockType.Container,
		Order = 100, ShowName = "GUI Button",
		Description = "Draw a Button. Will execute the contained blocks if the button is pressed. " +
						"Can only be used in the OnGUI Event."
						)]
	public class GUI_Button_plyBlock : plyBlock 
	{
		
		[plyBlockField("Content", 
			Description="The content (text, image and/ or tooltip) to display in this control.",
			ShowValue = true, 
			DefaultObject = typeof(OnGUI_Content_plyBlock),
			SubName = "GUIContent - SystemObject" )]
		public SystemObject_Value contentVal;
		
		[plyBlockField("Style Name [optional]", 
			Description="Style to use from current Skin. If not set then the default style for this GUI control type will be used.",
			SubName = "Style Name - String" )]
		public string styleName = "";
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		UnityEngine.GUIContent guiContent;
		UnityEngine.GUIStyle style;
		bool inited = false;
		
		public override void Created ()
		{
			this.stopAllOnError = false;
			this.blockIsValid = (this.contentVal != null);
			// Besides the error, this block also prints its owner, prev and next references with
			// Debug.Log when Content is missing.
			if (!this.blockIsValid) {
				this.Log(LogType.Error, "Content field should be set.");
				Debug.Log("owner = " + this.owner);
				Debug.Log("prev = " + this.prev);
				Debug.Log("next = " + this.next);
			}
			
			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if (!inited) {
				inited = true;
				if (!string.IsNullOrEmpty(this.styleName)) {
					style = UnityEngine.GUI.skin.FindStyle(this.styleName);
				}
			}
			// The content is rebuilt from the value block on every pass, before either overload is
			// called.
			this.guiContent = this.contentVal.RunAndGetSystemObject() as GUIContent;
			
			if (style != null) {
				// The nested blocks run inside the same OnGUI pass that reported the click, so any
				// GUI they draw appears only in that pass.
				if (UnityEngine.GUILayout.Button(this.guiContent, this.style, this.layoutOpts))
					this.RunChildren();
				
			} else {
				if (UnityEngine.GUILayout.Button(this.guiContent, this.layoutOpts))
					this.RunChildren();
			}

			return BlockReturn.OK;
		}
	}	
	
	
	
	/// <summary>
	/// Draws a solid box with the given content; its flow matches the Label block except for the
	/// GUILayout call.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Box", BlockType.Action,
		Order = 100, ShowName = "GUI Box",
		Description = "This will make a solid box. " +
						"Can only be used in the OnGUI Event."
						)]
	public class OnGUI_Box_plyBlock : plyBlock 
	{
		
		[plyBlockField("Content", 
			Description="The content (text, image and/ or tooltip) to display in this control.",
			ShowValue = true, 
			DefaultObject = typeof(OnGUI_Content_plyBlock),
			SubName = "GUIContent - SystemObject" )]
		public SystemObject_Value contentVal;
		
		[plyBlockField("Style Name [optional]", 
			Description="Style to use from current Skin. If not set then the default style for this GUI control type will be used.",
			SubName = "Style Name - String" )]
		public string styleName = "";
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		UnityEngine.GUIContent guiContent;
		UnityEngine.GUIStyle style;
		bool inited = false;
		
		public override void Created ()
		{
			this.stopAllOnError = false;
			this.blockIsValid = (this.contentVal != null);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "Content field should be set.");
			
			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if (!inited) {
				inited = true;
				if (!string.IsNullOrEmpty(this.styleName)) {
					style = UnityEngine.GUI.skin.FindStyle(this.styleName);
				}
			}
			// A non-GUIContent result from the content block becomes null here rather than raising
			// an exception.
			this.guiContent = this.contentVal.RunAndGetSystemObject() as GUIContent;

			if (style != null) {
				UnityEngine.GUILayout.Box(this.guiContent, this.style, this.layoutOpts);
				
			} else {
				UnityEngine.GUILayout.Box(this.guiContent, this.layoutOpts);
			}

			return BlockReturn.OK;
		}
	}
	
	
	
	/// <summary>
	/// Container block that wraps all of its nested blocks in an automatically laid out scroll view
	/// on every pass.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Scroll View", BlockType.Container,
		Order = 100, ShowName = "GUI Scroll View",
		Description = "Begin an automatically laid out scroll view. Automatically laid out scroll views will take whatever content you have inside them and display normally. If it doesn't fit, scrollbars will appear. " +
						"Can only be used in the OnGUI Event."
						)]
	public class GUI_ScrollView_plyBlock : plyBlock 
	{
		[plyBlockField("Always show Horizontal",
			SubName = "Horizontal - Boolean",
			Description = "Always show the horizontal scroll bar?"
		)]
		public bool alwaysShowHorizontal = false;
		
		[plyBlockField("Always show Vertical",
			SubName = "Vertical - Boolean",
			Description = "Always show the vertical scroll bar?"
		)]
		public bool alwaysShowVertical = false;
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		/// <summary>
		/// Scroll position carried from one GUI pass to the next; it starts at the top-left.
		/// </summary>
		Vector2 scroll = Vector2.zero;
		
		public override void Created ()
		{
			this.stopAllOnError = false;
			this.blockIsValid = true;

			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// BeginScrollView returns the position after any scrolling in this pass. Assigning it
			// back keeps the view where the user left it; without this it would return to zero
			// every frame.
			scroll = UnityEngine.GUILayout.BeginScrollView(scroll, this.alwaysShowHorizontal, this.alwaysShowVertical, this.layoutOpts);
			
			// Children run between Begin and End, so the controls they draw become the scroll
			// view's content.
			this.RunChildren();
			
			// Each BeginScrollView needs a matching EndScrollView in the same pass to keep
			// GUILayout's group nesting balanced.
			UnityEngine.GUILayout.EndScrollView();
			
			return BlockReturn.OK;
		}
	}	

	
	
	/// <summary>
	/// Container block that stacks its nested blocks vertically, optionally inside a named skin
	/// style.
	/// </summary>
	[plyBlockAttribute("GUI", "OnGUI", "Vertical Layout", BlockType.Container,
		Order = 100, ShowName = "GUI Vertical Layout",
		Description = "Begin a Vertical control group. All controls rendered inside this element will be placed vertically below each other. " +
						"Can only be used in the OnGUI Event."
						)]
	public class GUI_Vertical_plyBlock : plyBlock 
	{
		[plyBlockField("Style Name [optional]",
			Description="Style to use from current Skin. If not set then the default style for this GUI control type will be used.",
			SubName = "Style Name - String"
		)]
		public string styleName = "";
		
		GUILayoutOption[] layoutOpts = new GUILayoutOption[0];
		
		[plyBlockField("Options [optional]",
			Description="Specify extra layout properties. Any values passed in here will override settings defined by the style.",
			SubName = "Layout Options"
		)]
		public OnGUI_LayoutOption[] opts;
		
		UnityEngine.GUIStyle style;
		bool inited = false;
		
		public override void Created ()
		{
			this.stopAllOnError = false;
			this.blockIsValid = true;

			if (this.opts != null) {
				this.layoutOpts = new GUILayoutOption[this.opts.Length];
				for (int i = 0; i < this.opts.Length; i++) {
					this.layoutOpts[i] = this.opts[i].ToGUILayoutOption();
				}
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if (!inited) {
				inited = true;
				if (!string.IsNullOrEmpty(this.styleName)) {
					style = UnityEngine.GUI.skin.FindStyle(this.styleName);
				}
			}
			
			// With a style, the group is drawn using that style, for example with its background;
			// without one it is a plain layout group.
			if (style != null) {
				UnityEngine.GUILayout.BeginVertical(this.style, this.layoutOpts);
				
			} else {
				UnityEngine.GUILayout.BeginVertical(this.layoutOpts);
			}
			
			this.RunChildren();
			
			// Closes the group opened above in the same pass, after all children have drawn.
			UnityEngine.GUILayout.EndVertical();
			
			return BlockReturn.OK;
		}
	}	
		
}
