/*
 * Supplies plyBlox blocks for string handling, event return values, OnGUI checks, device input,
 * integer clamping and component lookup. Every block follows one pattern. Created checks that the
 * required input fields are wired, records the outcome in blockIsValid and logs an error if they
 * are not. Run then evaluates the input blocks through their RunAndGet methods, stores the result
 * in the inherited value field and returns BlockReturn.OK or BlockReturn.Error. Most string blocks
 * wrap Run in a try/catch, so an exception is logged, the value is reset to a neutral result
 * (null, -1 or false) and the block is marked invalid. The two event blocks share state only
 * through the returnValue field of a plyEvent, and the acceleration blocks pass an
 * AccelerationEvent to each other boxed as a system object.
 */
namespace brimeNix
{
   using UnityEngine;

   #region String Upper
   /// <summary>
   /// Variable block that yields the upper-case form of its input string. The result comes from
   /// string.ToUpper, so it follows the current culture's casing rules.
   /// </summary>
   [plyBlock("Common", "String", "To Upper", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 20, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
      Description = "Returns string where all characters where converted to uppercase.")]
   public class StringUpper_plyBlock : String_Value
   {
      /// <summary>
      /// Required input; Created marks the block invalid when it is left unset.
      /// </summary>
      [plyBlockField("Uppercase of", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "String",
         Description = "Target string.")]
      public String_Value target;

      /// <summary>
      /// Only checks that the target field is wired; the string's contents are not checked until
      /// run time.
      /// </summary>
      public override void Created()
      {
         blockIsValid = target != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      /// <summary>
      /// On success value holds the converted string and OK is returned, e.g. "abc" gives "ABC". A
      /// null input passes through as null with OK rather than failing.
      /// </summary>
      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = target.RunAndGetString();
            value = s != null ? s.ToUpper() : null;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            // Only the exception message is logged; the fallback below then runs.
            Log(LogType.Error, ex.Message);
         }

         // Reached only after an exception: the output is cleared and the block is flagged invalid
         // before Error is returned.
         value = null;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Lower
   /// <summary>
   /// Counterpart of the upper-case block, using string.ToLower with the current culture; "AbC"
   /// becomes "abc".
   /// </summary>
   [plyBlock("Common", "String", "To Lower", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 20, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
      Description = "Returns string where all characters where converted to lowercase.")]
   public class StringLower_plyBlock : String_Value
   {
      [plyBlockField("Lowercase of", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "String",
         Description = "Target string.")]
      public String_Value target;

      public override void Created()
      {
         // Same single-field check as the upper-case block.
         blockIsValid = target != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      /// <summary>
      /// A null input string passes through as null with OK; only an exception leads to the Error
      /// path.
      /// </summary>
      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = target.RunAndGetString();
            value = s != null ? s.ToLower() : null;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            Log(LogType.Error, ex.Message);
         }

         // Same exception fallback as the upper-case block: null output, invalid flag, Error.
         value = null;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String SubString
   /// <summary>
   /// Extracts part of a string by start index and optional length. Both numbers are read fresh on
   /// every run, so other blocks can supply them.
   /// </summary>
   [plyBlock("Common", "String", "SubString", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 20, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value), ShowName = "Get String",
      Description = "Returns a part of a string between the specified start index and length. Indexing starts at 0.")]
   public class StringSub_plyBlock : String_Value
   {
      /// <summary>
      /// Optional; when unset the start defaults to 0.
      /// </summary>
      [plyBlockField("start at", ShowName = true, ShowValue = true,
         EmptyValueName = "0", SubName = "Start - String", Description = "Start index.")]
      public Int_Value start;

      /// <summary>
      /// Optional; when unset the copy runs to the end of the string.
      /// </summary>
      [plyBlockField("with length", ShowName = true, ShowValue = true,
         EmptyValueName = "-up-to-end-", SubName = "Length - String", Description = "Length to copy.")]
      public Int_Value len;

      /// <summary>
      /// Required source string, the only field Created checks.
      /// </summary>
      [plyBlockField("from", ShowName = true, ShowValue = true, 
         DefaultObject = typeof(String_Value), SubName = "String", Description = "Source string.")]
      public String_Value target;

      public override void Created()
      {
         blockIsValid = target != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = target.RunAndGetString();
            // The start block is run even when the source turns out to be null.
            int start = (this.start == null ? 0 : this.start.RunAndGetInt());

            // For "Hello" with start 1 and no length the result is "ello"; with length 3 it is
            // "ell". A start equal to the length gives "". A start past the end, a negative number
            // or a length that overruns the string makes Substring throw, and the catch turns that
            // into Error with a null value.
            if (s != null)
               if (len == null)
                  value = s.Substring(start);
               else
                  value = s.Substring(start, len.RunAndGetInt());
            else
               value = null;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            Log(LogType.Error, ex.Message);
         }

         // After any thrown exception the output is null and the block is marked invalid.
         value = null;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Replace
    /// <summary>
    /// Replaces every occurrence of one string with another through string.Replace, which
    /// substitutes all matches, not just the first.
    /// </summary>
    [plyBlock("Common", "String", "Replace", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
       Order = 20, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
       Description = "Returns a new string in which the specified characters where replaced with another series of characters.")]
   public class StringReplace_plyBlock : String_Value
   {
      [plyBlockField("Replace", ShowName = true, ShowValue = true, 
         DefaultObject = typeof(String_Value), SubName = "Value - String", Description = "String to find.")]
      public String_Value val;

      [plyBlockField("with", ShowName = true, ShowValue = true, 
         DefaultObject = typeof(String_Value), SubName = "NewValue - String", Description = "String to replace the found string with.")]
      public String_Value val2;

      [plyBlockField("in", ShowName = true, ShowValue = true, 
         DefaultObject = typeof(String_Value), SubName = "String", Description = "String to look in.")]
      public String_Value target;

      public override void Created()
      {
         // All three inputs must be wired for the block to count as valid.
         blockIsValid = target != null && val != null && val2 != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      /// <summary>
      /// All three strings are evaluated before any null check, so each input block runs on every
      /// pass.
      /// </summary>
      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = target.RunAndGetString();
            string s1 = val.RunAndGetString();
            string s2 = val2.RunAndGetString();

            // "a-b-c" with "-" and "+" gives "a+b+c". When any of the three strings is null the
            // source is returned unchanged, possibly as null, and the run still reports OK.
            if (s != null && s1 != null && s2 != null)
               value = s.Replace(s1, s2);
            else
               value = s;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            // An empty search string makes string.Replace throw, so that case ends here and the
            // block returns Error with a null value.
            Log(LogType.Error, ex.Message);
         }

         value = null;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Last Index of
   /// <summary>
   /// Integer block giving the position of the last occurrence of the search string, with -1
   /// meaning not found.
   /// </summary>
   [plyBlock("Common", "String", "Last Index Of", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 20, ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
      Description = "Return the last position that the specified series of character(s) occurs in the string. Indexing starts at 0. Return -1 if not found.")]
   public class StringLastIndex_plyBlock : Int_Value
   {
      [plyBlockField("Last Index of", ShowName = true, ShowValue = true, 
         DefaultObject = typeof(String_Value), SubName = "Value - String", Description = "String to find.")]
      public String_Value val;

      [plyBlockField("in", ShowName = true, ShowValue = true, 
         DefaultObject = typeof(String_Value), SubName = "String", Description = "String to look in.")]
      public String_Value target;

      public override void Created()
      {
         // Both the source and the search string are required.
         blockIsValid = target != null && val != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = target.RunAndGetString();
            string s2 = val.RunAndGetString();

            // Searching "abcabc" for "bc" gives 4. A null source or search string yields -1 with
            // OK, the same as not found, so the value alone cannot tell the two apart.
            if (s != null && s2 != null)
               value = s.LastIndexOf(s2);
            else
               value = -1;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            Log(LogType.Error, ex.Message);
         }

         // After an exception the value is -1 and the block is marked invalid.
         value = -1;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Index of
   /// <summary>
   /// Integer block giving the first position of the search string at or after a start position, or
   /// -1 when it is absent.
   /// </summary>
   [plyBlock("Common", "String", "Index Of", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 20, ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
      Description = "Return the position of the specified series of character(s) in the string. Indexing starts at 0. Return -1 if not found.")]
   public class StringIndex_plyBlock : Int_Value
   {
      [plyBlockField("Index of", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "Value - String", Description = "String to find.")]
      public String_Value val;

      [plyBlockField("in", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "String", Description = "String to look in.")]
      public String_Value target;

      /// <summary>
      /// Optional start position; unset means the search begins at 0.
      /// </summary>
      [plyBlockField("starting at", ShowName = true, ShowValue = true,
         EmptyValueName = "0", SubName = "Start Position - Integer", Description = "Start looking from this position in the string.")]
      public Int_Value pos;

      public override void Created()
      {
         // The start position is optional and is not part of the validity check.
         blockIsValid = target != null && val != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = target.RunAndGetString();
            string s2 = val.RunAndGetString();
            // Read even when one of the strings is null.
            int pos = (this.pos == null ? 0 : this.pos.RunAndGetInt());

            // In "abcabc", searching for "c" from 3 gives 5, and from 0 gives 2. A start that is
            // negative or beyond the string length makes IndexOf throw, which is caught and
            // reported as Error with value -1.
            if (s != null && s2 != null)
               value = s.IndexOf(s2, pos);
            else
               value = -1;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            Log(LogType.Error, ex.Message);
         }

         value = -1;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Starts With
   /// <summary>
   /// Condition block that tests whether string a begins with string b.
   /// </summary>
   [plyBlock("Common", "String", "Starts With", BlockType.Condition,
      Order = 20, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
      Description = "Return True if the String starts with the specified series of character.")]
   public class StringStartWIth_plyBlock : Bool_Value
   {
      [plyBlockField("String", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "String", Description = "String to look in.")]
      public String_Value a;

      [plyBlockField("end with", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "Value - String", Description = "String to look for.")]
      public String_Value b;

      public override void Created()
      {
         // Both strings are required.
         blockIsValid = a != null && b != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = a.RunAndGetString();
            string s2 = b.RunAndGetString();

            // The single-argument StartsWith compares using the current culture, unlike the
            // ordinal match done by Contains. "Hello" with "He" gives true, and a null on either
            // side gives false with OK.
            if (s != null && s2 != null)
               value = s.StartsWith(s2);
            else
               value = false;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            Log(LogType.Error, ex.Message);
         }

         // After an exception the result is false and the block is marked invalid.
         value = false;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Ends With
   /// <summary>
   /// Condition block that tests whether string a ends with string b; "Hello" with "lo" gives true.
   /// </summary>
   [plyBlock("Common", "String", "Ends With", BlockType.Condition,
      Order = 20, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
      Description = "Return True if the String ends in the specified series of character.")]
   public class StringEndWIth_plyBlock : Bool_Value
   {
      [plyBlockField("String", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "String", Description = "String to look in.")]
      public String_Value a;

      [plyBlockField("end with", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "Value - String", Description = "String to look for.")]
      public String_Value b;

      public override void Created()
      {
         // Both strings are required.
         blockIsValid = a != null && b != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = a.RunAndGetString();
            string s2 = b.RunAndGetString();

            // Like StartsWith, the single-argument EndsWith is culture-sensitive. A null on either
            // side yields false with OK.
            if (s != null && s2 != null)
               value = s.EndsWith(s2);
            else
               value = false;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            Log(LogType.Error, ex.Message);
         }

         value = false;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Contains
    /// <summary>
    /// Condition block that tests whether b occurs anywhere in a. string.Contains is an ordinal,
    /// case-sensitive match, so "Hello" contains "ell" but not "ELL".
    /// </summary>
    [plyBlock("Common", "String", "Contains", BlockType.Condition,
       Order = 20, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
       Description = "Return True if the String contains the specified series of characters.")]
   public class StringContain_plyBlock : Bool_Value
   {
      [plyBlockField("String", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "String", Description = "String to look in.")]
      public String_Value a;

      [plyBlockField("contains", ShowName = true, ShowValue = true,
         DefaultObject = typeof(String_Value), SubName = "Value - String", Description = "String to look for.")]
      public String_Value b;

      public override void Created()
      {
         // Both strings are required.
         blockIsValid = a != null && b != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         try
         {
            string s = a.RunAndGetString();
            string s2 = b.RunAndGetString();

            // An empty b counts as found in any non-null a, because Contains returns true for an
            // empty string.
            if (s != null && s2 != null)
               value = s.Contains(s2);
            else
               value = false;
            return BlockReturn.OK;
         }
         catch (System.Exception ex)
         {
            Log(LogType.Error, ex.Message);
         }

         value = false;
         blockIsValid = false;
         return BlockReturn.Error;
      }
   }
   #endregion

   #region String Is Empty
   /// <summary>
   /// Condition block that treats both a null string and "" as empty.
   /// </summary>
   [plyBlock("Flow", "Comparison", "String Is Empty", BlockType.Condition,
      Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
      Description = "Returns True if the string is null or empty (0 characters in it).")]
   public class StringIsEmpty_plyBlock : Bool_Value
   {
      [plyBlockField("string", ShowAfterField = "is empty", ShowValue = true,
         SubName = "Value - String", Description = "The string to test.")]
      public String_Value str;

      public override void Created()
      {
         // The only required field; an unset string is reported here.
         blockIsValid = str != null;

         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      /// <summary>
      /// Unlike the other string blocks this Run has no try/catch. The result comes straight from
      /// string.IsNullOrEmpty, so null and "" both give true and " " gives false.
      /// </summary>
      public override BlockReturn Run(BlockReturn param)
      {
         string s = str.RunAndGetString();
         value = string.IsNullOrEmpty(s);
         return BlockReturn.OK;
      }
   }
   #endregion

   #region Get Event Value
    /// <summary>
    /// Reads the return value held by a plyEvent, which the Set Event Return block writes. This
    /// lets one event read a result stored by another.
    /// </summary>
    [plyBlock("Flow", "System", "Get Event Return", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
       Order = 0, ShowName = "Get Event Return", ReturnValueString = "Return - SystemObject", ReturnValueType = typeof(SystemObject_Value),
       Description = "Get the Return Value of named Event and Blox object.")]
   public class EventReturnGet_plyBlock : SystemObject_Value
   {
      /// <summary>
      /// Optional; when unset the block reads the event it is running in.
      /// </summary>
      [plyBlockField("of", SubName = "Event Name - String", ShowName = true, ShowValue = true,
         EmptyValueName = "-this-event-", Description = "Name fo Event to get the return value from.")]
      public String_Value eventName;

      /// <summary>
      /// Optional; when unset the block's own plyBlox is used.
      /// </summary>
      [plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, ShowValue = true,
         EmptyValueName = "-self-", Description =
         "The plyBlox Object that has the event. You may leave this unset to use current blox object (Self plyBlox).")]
      public plyBlox_Value target;

      public override void Created()
      {
         // Both fields are optional, so the block is valid at creation; failures are detected in
         // Run.
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // Resolves the blox first. An unset target means the owning blox; otherwise the target
         // block is run to obtain one.
         plyBlox blox = target == null ? owningBlox : target.RunAndGetplyBlox();
         if (blox == null)
         {
            Log(LogType.Error, "The Target is invalid.");
            return BlockReturn.Error;
         }

         // When eventName is unset the owning event is taken even if another target blox was
         // given, so the target matters only together with an event name. Otherwise the name is
         // looked up on the resolved blox with GetEvent.
         plyEvent ev = eventName == null ? owningEvent : blox.GetEvent(eventName.RunAndGetString());
         if (ev == null) // if the event does not exist on the target then abort this
         {
            Log(LogType.Error, "The Event is invalid.");
            return BlockReturn.Error;
         }

         // The stored object is passed on as it is. Its type is whatever the setter stored, and it
         // may be null.
         value = ev.returnValue;

         return BlockReturn.OK;
      }
   }
   #endregion

   #region Set Event Return
   /// <summary>
   /// Action block that writes a value into the returnValue of the event it runs in; Get Event
   /// Return can later read it.
   /// </summary>
   [plyBlock("Flow", "System", "Set Event Return", BlockType.Action,
      Order = 0, ShowName = "Set Event Return",
      Description = "The the Return Value of the Event that this Blocks is called in.")]
   public class EventReturnSet_plyBlock : plyBlock
   {
      /// <summary>
      /// Any value block; when unset the return value is cleared to null.
      /// </summary>
      [plyBlockField("to", ShowValue = true, ShowName = true,
         EmptyValueName = "-null-", SubName = "Value - Any", Description = "Value to set it to.")]
      public plyValue_Block val;

      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // The value block is run at this moment and only its result is stored.
         owningEvent.returnValue = val == null ? null : val.RunAndGetValue();
         return BlockReturn.OK;
      }
   }
   #endregion

   #region Is Layout
   /// <summary>
   /// Condition block that reports whether the GUI event being handled is the Layout pass.
   /// </summary>
   [plyBlock("GUI", "OnGUI", "Is Layout", BlockType.Condition, 
      Order = 100, ShowName = "Is Layout", ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
      Description = "Return True if it is the Layout Event.")]
   public class OnGUI_IsLayout_plyBlock : Bool_Value
   {
      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // Event.current is set by Unity while OnGUI code runs, so this gives a meaningful answer
         // only when the block runs inside an OnGUI pass.
         value = Event.current.type == EventType.Layout;
         return BlockReturn.OK;
      }
   }
   #endregion

   #region Is Repaint
   /// <summary>
   /// Condition block that reports whether the GUI event being handled is the Repaint pass.
   /// </summary>
   [plyBlock("GUI", "OnGUI", "Is Repaint", BlockType.Condition, 
      Order = 100, ShowName = "Is Repaint", ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
      Description = "Return True if it is the Repaint Event.")]
   public class OnGUI_IsRepaint_plyBlock : Bool_Value
   {
      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // Layout and Repaint are different event types, so for a given event at most one of the
         // two blocks returns true.
         value = Event.current.type == EventType.Repaint;
         return BlockReturn.OK;
      }
   }
   #endregion

   #region GUIContent
   /// <summary>
   /// Builds a GUIContent from optional text, image and tooltip inputs for use by OnGUI blocks.
   /// </summary>
   [plyBlock("GUI", "OnGUI", "GUIContent", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 100, ShowName = "GUIContent: ", ReturnValueString = "Return - SystemObject", ReturnValueType = typeof(SystemObject_Value),
      Description = "Returns a GUI Content object that can be used as value in most OnGUI Blocks.")]
   public class OnGUI_Content_plyBlock : SystemObject_Value
   {
      [plyBlockField("Text", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), 
         SubName = "Text - String", Description ="[Option] The text to display in the control.")]
      public String_Value textVal;

      /// <summary>
      /// The object is cast with as Texture2D, so an object of any other type ends up as no image.
      /// </summary>
      [plyBlockField("Image", ShowName = true, ShowValue = true, BasicTypeHint = typeof(Texture2D), 
         SubName = "Image - UnityObject (Texture2D)", Description = "[Option] The image to display in the control.")]
      public UnityObject_Value imgVal;

      [plyBlockField("Tooltip", ShowName = true, ShowValue = true, 
         SubName = "Tooltip - String", Description = "[Option] The tooltip text to use with the control.")]
      public String_Value tipVal;

      /// <summary>
      /// Created on the first Run and then reused, so every run returns the same GUIContent
      /// instance with its fields overwritten. A caller that kept an earlier result sees it change
      /// on the next run.
      /// </summary>
      GUIContent gc;
      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         if (gc == null)
            gc = new GUIContent();

         // Each unset field is written as null, which clears whatever the previous run stored
         // there.
         gc.text = textVal == null ? null : textVal.RunAndGetString();
         gc.image = imgVal == null ? null : imgVal.RunAndGetUnityObject() as Texture2D;
         gc.tooltip = tipVal == null ? null : tipVal.RunAndGetString();

         value = gc;

         return BlockReturn.OK;
      }
   }
   #endregion

   #region Mouse Position (xy)
   /// <summary>
   /// Float block that returns either the x or the y of Input.mousePosition, in pixels.
   /// </summary>
   [plyBlock("Input", "Input", "Mouse Position (XY)", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 5, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value),
      Description = "The current mouse x or y position in pixel coordinates. "+
                    "The bottom-left of the screen or window is at (x, y) = (0, 0). The top-right of the screen or window is at (Screen.width, Screen.height). (z) = (0)")]
   public class UnityInput_mouseXY_plyBlock : Float_Value
   {
      /// <summary>
      /// Chooses which coordinate is returned.
      /// </summary>
      [plyBlockField("Mouse", ShowAfterField = "position", ShowName = true, ShowValue = true, CustomValueStyle="plyBlox_BoldLabel",
         SubName = "Axis", Description = "Specify the x or y of mouse to be returned.")]
      public plyAxisV2 axis;

      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // Only X is tested; any other axis value falls through to y.
         if (axis == plyAxisV2.X)
            value = Input.mousePosition.x;
         else
            value = Input.mousePosition.y;
         return BlockReturn.OK;
      }
   }
   #endregion

   #region Device Orientation
   /// <summary>
   /// Integer block that exposes Input.deviceOrientation as a number.
   /// </summary>
   [plyBlock("Input", "Input", "Device Orientation", BlockType.Condition,
      Order = 5, ShowName = "Device Orientation", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
      Description = "Return:\n0: Unknown - The orientation of the device cannot be determined.\n1: Portrait - The device is in portrait mode, with the device held upright and the home button at the bottom.\n"+
                    "2: PortraitUpsideDown - The device is in portrait mode but upside down, with the device held upright and the home button at the top.\n3: LandscapeLeft - The device is in landscape mode, "+
                    "with the device held upright and the home button on the right side.\n4: LandscapeRight - The device is in landscape mode, with the device held upright and the home button on the left side.\n"+
                    "5: FaceUp - The device is held parallel to the ground with the screen facing upwards.\n6: FaceDown - The device is held parallel to the ground with the screen facing downwards.")]
   public class UnityInput_deviceOrientation_plyBlock : Int_Value
   {
      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // The cast keeps the enum's underlying number, so the numbering follows Unity's
         // DeviceOrientation enum.
         value = (int)Input.deviceOrientation;
         return BlockReturn.OK;
      }
   }
   #endregion

   #region Acceleration Event DeltaTime 
   /// <summary>
   /// Float block that reads deltaTime from an AccelerationEvent produced by the Acceleration Event
   /// block.
   /// </summary>
   [plyBlock("Input", "Input", "AccelerationEvent.deltatime", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 5, ShowName = "Delta Time", ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value),
      Description = "Return the amount of time passed since last accelerometer measurement. Can be used with the value returned by the 'Acceleration Event' Block.")]
   public class UnityInput_AV_deltaTime_plyBlock : Float_Value
   {
      [plyBlockField("of Acceleration Event", ShowName = true, ShowValue = true,
         SubName = "AccelerationEvent - SystemObject", Description = "The Acceleration Event information object.")]
      public SystemObject_Value ev;

      public override void Created()
      {
         // The event input is required.
         blockIsValid = ev != null;

         if (!blockIsValid)
            Log(LogType.Error, "The AccelerationEvent field should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // The input arrives as a plain object, so its type is checked before unboxing. A null or
         // any other type is logged and reported as Error, and value is left as it was.
         object obj = ev.RunAndGetSystemObject();
         if (!(obj is AccelerationEvent))
         {
            Log(LogType.Error, "The AccelerationEvent field does not contain a valid AccelerationEvent object.");
            return BlockReturn.Error;
         }
         // AccelerationEvent is a struct, so this cast unboxes a copy.
         AccelerationEvent aEv = (AccelerationEvent)obj;
         
         value = aEv.deltaTime;

         return BlockReturn.OK;
      }
   }
   #endregion

   #region Acceleration Event acceleration
   /// <summary>
   /// Vector3 block that reads the acceleration vector from an AccelerationEvent supplied as a
   /// system object.
   /// </summary>
   [plyBlock("Input", "Input", "AccelerationEvent.Acceleration", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 5, ShowName = "Acceleration", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value),
      Description = "Return the value of the specified acceleration. Can be used with the value returned by the 'Acceleration Event' Block.")]
   public class UnityInput_AV_Acceleration_plyBlock : Vector3_Value
   {
      [plyBlockField("of Acceleration Event", ShowName = true, ShowValue = true,
         SubName = "AccelerationEvent - SystemObject", Description = "The Acceleration Event information object.")]
      public SystemObject_Value ev;

      public override void Created()
      {
         // The event input is required.
         blockIsValid = ev != null;

         if (!blockIsValid)
            Log(LogType.Error, "The AccelerationEvent field should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // Same type check as the delta-time block; on failure value keeps its previous content.
         object obj = ev.RunAndGetSystemObject();
         if (!(obj is AccelerationEvent))
         {
            Log(LogType.Error, "The AccelerationEvent field does not contain a valid AccelerationEvent object.");
            return BlockReturn.Error;
         }
         AccelerationEvent aEv = (AccelerationEvent)obj;

         value = aEv.acceleration;

         return BlockReturn.OK;
      }
   }
   #endregion

   #region Acceleration Event
   /// <summary>
   /// Returns one of last frame's accelerometer measurements, boxed as a system object for the two
   /// AccelerationEvent reader blocks.
   /// </summary>
   [plyBlock("Input", "Input", "Acceleration Event", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 5, ReturnValueString = "Return - SystemObject", ReturnValueType = typeof(SystemObject_Value),
      Description = "Returns specific acceleration measurement which occurred during last frame.")]
   public class UnityInput_AccelerationEvent_plyBlock : SystemObject_Value
   {
      /// <summary>
      /// Optional index; unset means the first event.
      /// </summary>
      [plyBlockField("Acceleration Event", ShowName = true, ShowValue = true, EmptyValueName = "0",
         SubName = "Index - Integer", Description = "Acceleration Event at this Index.")]
      public Int_Value idxVal;

      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // The index is read on every run, so it can change from one run to the next.
         int idx = idxVal == null ? 0 : idxVal.RunAndGetInt();
         // Valid indices run from 0 to accelerationEventCount - 1, so with a count of 3, index 3
         // fails. When the count is 0 every index fails, including the default 0.
         if (idx < 0 || idx >= Input.accelerationEventCount)
         {
            // Unlike most blocks here, this one marks itself invalid at run time when the index is
            // out of range.
            blockIsValid = false;
            Log(LogType.Error, string.Format("The index [{0}] is invalid. There are only [{1}] acceleration events.", idx, Input.accelerationEventCount));
            return BlockReturn.Error;
         }

         // The returned struct is boxed into value.
         value = Input.GetAccelerationEvent(idx);

         return BlockReturn.OK;
      }
   }
   #endregion

   #region Acceleration Event Count
   /// <summary>
   /// Integer block giving Input.accelerationEventCount, the exclusive upper bound for the
   /// Acceleration Event block's index.
   /// </summary>
   [plyBlock("Input", "Input", "Acceleration Event Count", BlockType.Variable,
      Order = 5, ShowName = "Acceleration Event Count", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
      Description = "Number of acceleration measurements which occurred during last frame.")]
   public class UnityInput_AccelerationEventCount_plyBlock : Int_Value
   {
      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         value = Input.accelerationEventCount;
         return BlockReturn.OK;
      }
   }
   #endregion

   #region Acceleration
   /// <summary>
   /// Vector3 block that returns Input.acceleration, the latest accelerometer reading, without
   /// going through the per-event list.
   /// </summary>
   [plyBlock("Input", "Input", "Acceleration", BlockType.Variable, 
      Order = 5, ShowName = "Acceleration", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value),
      Description = "Last measured linear acceleration of a device in three-dimensional space.")]
   public class UnityInput_Acceleration_plyBlock : Vector3_Value
   {
      public override void Created()
      {
         blockIsValid = true;
      }

      public override BlockReturn Run(BlockReturn param)
      {
         value = Input.acceleration;
         return BlockReturn.OK;
      }
   }
   #endregion

   #region Clamp Int
   /// <summary>
   /// Integer clamp built on the int overload of Mathf.Clamp.
   /// </summary>
   [plyBlock("Math", "MathF", "Clamp (Int)", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark",
      Order = 10, ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
      Description = "Returns a value clamped between a minimum integer and maximum integer value.")]
   public class Mathf_ClampInt_plyBlock : Int_Value
   {
      [plyBlockField("Clamp", DefaultObject = typeof(Int_Value), ShowName = true, ShowValue = true, SubName = "Value - Integer", Description = "")]
      public Int_Value a;

      [plyBlockField("between", DefaultObject = typeof(Int_Value), ShowName = true, ShowValue = true, SubName = "Min - Integer", Description = "")]
      public Int_Value b;

      [plyBlockField("and", DefaultObject = typeof(Int_Value), ShowName = true, ShowValue = true, SubName = "Max - Integer", Description = "")]
      public Int_Value c;

      public override void Created()
      {
         // All three numbers are required.
         blockIsValid = a != null && b != null && c != null;
         if (!blockIsValid)
            Log(LogType.Error, "All fields should be set.");
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // The value, min and max blocks are run in that order on every pass.
         int num = a.RunAndGetInt();
         int min = b.RunAndGetInt();
         int max = c.RunAndGetInt();

         // With min 0 and max 10, a value of 15 gives 10, -3 gives 0, and 7 stays 7.
         value = Mathf.Clamp(num, min, max);

         return BlockReturn.OK;
      }
   }
   #endregion

   #region Has Component
   /// <summary>
   /// Condition block that checks a GameObject for a component whose type is given by name.
   /// </summary>
   [plyBlock("Object", "Component", "Has Component", BlockType.Condition,
      Order = 11, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
      Description = "Returns True if the Component exist on the target object, else False.")]
   public class HasComponent_plyBlock : Bool_Value
   {
      /// <summary>
      /// A plain string set in the editor rather than a value block, so the type can be resolved
      /// once in Created.
      /// </summary>
      [plyBlockField("has Component", SubName = "Component - String", ShowName = true, ShowValue = true,
         CustomValueStyle = "plyBlox_BoldLabel", Description =
            "Type of component to find. This is typically exactly the same name as the one seen in the Inspector (for the component) but remember " +
            "that there should be no spaces included and that the same case should be used for the characters.")]
      public string componentName = "ComponentType";

      [plyBlockField("Object", SubName = "Target - GameObject", EmptyValueName = "-self-", ShowValue = true,
         Description = "Object to get component from.")]
      public GameObject_Value target;

      /// <summary>
      /// When true the search uses GetComponentInChildren, which also checks the target itself
      /// before its children.
      /// </summary>
      [plyBlockField("or Children", Description =
         "Set to True if the component should also be looked for in child objects of the target object, if not found on the target. The first found will be returned.")]
      public bool orChildren = false;

      /// <summary>
      /// The type resolved from componentName in Created; every Run uses it.
      /// </summary>
      System.Type t;

      public override void Created()
      {
         // An empty name fails here, before any type lookup.
         blockIsValid = System.String.IsNullOrEmpty(componentName) == false;

         if (!blockIsValid)
         {
            Log(LogType.Error, "The Component name should be set.");
            return;
         }

         // A name that resolves to no type leaves t null and marks the block invalid.
         t = cyveTra.plyReflectionUtil.FindType(componentName);

         if (t == null)
         {
            blockIsValid = false;
            Log(LogType.Error, string.Format("The Component name in invalid [{0}]", componentName));
         }
      }

      public override BlockReturn Run(BlockReturn param)
      {
         // Starts from false, so every path that finds nothing keeps that result.
         value = false;

         // An unset target means the GameObject holding the owning blox.
         GameObject trg = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();

         if (trg != null)
         {
            if (orChildren)
            {
               if (trg.GetComponentInChildren(t) != null)
               {
                  value = true;
                  return BlockReturn.OK;
               }
            }
            else
            {
               if (trg.GetComponent(t) != null)
               {
                  value = true;
                  return BlockReturn.OK;
               }
            }
         }
         else
            Log(LogType.Error, "Failed to get the target object.");

         // A missing target is the only Error case; a target without the component gives false
         // with OK.
         return trg != null ? BlockReturn.OK : BlockReturn.Error;
      }
   }
   #endregion
}
