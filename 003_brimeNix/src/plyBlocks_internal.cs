/*
 * Exposes Unity's touch, mouse and keyboard queries, PlayerPrefs storage, Color arithmetic and
 * random-vector helpers as plyBlock classes for a visual scripting graph. Each class's attributes
 * place it in an editor category and describe its input fields. Created checks that the required
 * fields are linked, sets blockIsValid and logs an error when they are not. Run evaluates linked
 * child blocks through their RunAndGet calls, calls the matching Unity API, stores any result in
 * the inherited value field and returns OK or Error. The blocks share no state with each other;
 * they only meet through Unity's own input state, preference store and global random generator.
 */
using System;
using System.Text;

using UnityEngine;

using brimeNix;

// ============================================================================
// ============================ Unity INPUT ===================================
// ============================================================================



namespace brimeNix
{
    /// <summary>
    /// Block to query number of taps for a touch finger
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Touch Tap Count", BlockType.Variable,
    Order = 5, ShowName = "Touch Tap Count", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Number of taps. This is intended as a way to detect 'double-clicks', etc, from the finger in a particular position.")]
    public class UnityInput_touchTapCount_plyBlock : Int_Value
    {
        /// <summary>
        /// Target touch
        /// </summary>
        [plyBlockField("of Touch #", ShowName = true, ShowValue = true, 
            EmptyValueName = "0", SubName = "Touch Number - Integer",
            Description = "The touch to query. Touch numbers starts at 0.")]
        public Int_Value touchNumber;
       
        /// <summary>
        /// Always valid at creation, because an unlinked touchNumber is read as touch 0 in Run.
        /// Validity can only be lost later, when Run meets an out-of-range index.
        /// </summary>
        public override void Created() { blockIsValid = true; }


        /// <summary>
        /// Resolves the touch index, checks it against the live touch count, then copies that
        /// touch's tap count into value. Example: with two fingers down, indices 0 and 1 pass,
        /// while 2 or -1 log an error and return Error with value left as it was.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // An empty field falls back to index 0, matching the field's EmptyValueName. A linked
            // field is evaluated again on every run, so the index can change from frame to frame.
            int touch = touchNumber == null ? 0 : touchNumber.RunAndGetInt();
            
            // Reading Input.touches past touchCount would go out of range, so this guard keeps the
            // lookup below in bounds. With no fingers down, even index 0 fails here.
            if (touch < 0 || touch >= Input.touchCount)
            {
                // Clearing the flag records the failure on the block itself; within this file only
                // Created sets it back to true.
                blockIsValid = false;
                Log(LogType.Error, string.Format("The touch number [{0}] is invalid. There are only [{1}] touches.", touch, Input.touchCount));
                return BlockReturn.Error;
            }

            // Quick repeated taps at about the same spot raise this count, so comparing it with 2
            // is how a graph detects a double tap.
            value = Input.touches[touch].tapCount;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query position of a touch
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Touch Position", BlockType.Variable,
    Order = 5, ShowName = "Touch Position", ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"The position of the touch in pixel coordinates. The bottom-left of the screen or window is at (x, y) = (0, 0)")]
    public class UnityInput_touchPosition_plyBlock : Vector2_Value
    {
        /// <summary>
        /// Target touch
        /// </summary>
        [plyBlockField("of Touch #", ShowName = true, ShowValue = true,
            EmptyValueName = "0", SubName = "Touch Number - Integer",
            Description = "The touch to query. Touch numbers starts at 0.")]
        public Int_Value touchNumber;

        /// <summary>
        /// Same rule as the tap-count block: the empty touch field means index 0, so creation never
        /// fails.
        /// </summary>
        public override void Created() { blockIsValid = true; }


        /// <summary>
        /// Same index check as Touch Tap Count, then the touch's screen position is copied into
        /// value.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Evaluated on every run, so a linked counter can step through the touches, for
            // example looping from 0 up to Touch Count minus 1.
            int touch = touchNumber == null ? 0 : touchNumber.RunAndGetInt();

            // Valid indices run from 0 to touchCount minus 1; with 3 touches that is 0, 1 and 2.
            if (touch < 0 || touch >= Input.touchCount)
            {
                blockIsValid = false;
                Log(LogType.Error, string.Format("The touch number [{0}] is invalid. There are only [{1}] touches.", touch, Input.touchCount));
                return BlockReturn.Error;
            }

            // The Vector2 is stored as Unity gives it, in screen pixels, with no conversion to
            // world or viewport space.
            value = Input.touches[touch].position;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query phase of a touch
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Touch Phase", BlockType.Variable,
    Order = 5, ShowName = "Touch Phase", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Describes the phase of the touch. The touch phase refers to the action the finger has taken on the most recent frame update. Since a touch is tracked over its 'lifetime' by the device, the start and end of a touch and movements in between can be reported on the frames they occur.

The returned value has the following meaning:
1 = Began: A finger touched the screen.
2 = Moved: A finger moved on the screen.
3 = Stationary: A finger is touching the screen but hasn't moved.
4 = Ended: A finger was lifted from the screen. This is the final phase of a touch.
5 = Canceled: The system cancelled tracking for the touch.
")]
    public class UnityInput_touchPhase_plyBlock : Int_Value
    {
        /// <summary>
        /// Target touch
        /// </summary>
        [plyBlockField("of Touch #", ShowName = true, ShowValue = true,
            EmptyValueName = "0", SubName = "Touch Number - Integer",
            Description = "The touch to query. Touch numbers starts at 0.")]
        public Int_Value touchNumber;

        /// <summary>
        /// Valid from creation; an unlinked touch field selects touch 0.
        /// </summary>
        public override void Created() { blockIsValid = true; }


        /// <summary>
        /// Converts Unity's TouchPhase of the chosen touch into the small integers listed in the
        /// block description, since this block's return type is Int_Value and graphs compare it
        /// against plain numbers.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Same index fallback and bounds rule as the other touch blocks.
            int touch = touchNumber == null ? 0 : touchNumber.RunAndGetInt();

            // An out-of-range index returns Error before the phase is read.
            if (touch < 0 || touch >= Input.touchCount)
            {
                blockIsValid = false;
                Log(LogType.Error, string.Format("The touch number [{0}] is invalid. There are only [{1}] touches.", touch, Input.touchCount));
                return BlockReturn.Error;
            }

            // the touch phase uses an enum, so the blocks return a value as appropriate

            switch (Input.touches[touch].phase)
            {
                // The numbering starts at 1 and is fixed by these case lines rather than by the
                // enum's own underlying values, so changing a case also means updating the
                // description text that users read.
                case TouchPhase.Began: value = 1; break;
                case TouchPhase.Moved: value = 2; break;
                case TouchPhase.Stationary: value = 3; break;
                case TouchPhase.Ended: value = 4; break;
                case TouchPhase.Canceled: value = 5; break;
            }

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query finger ID of a touch
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Touch Finger ID", BlockType.Variable,
    Order = 5, ShowName = "Touch Finger ID", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"The unique index for the touch. All current touches are reported as a numbered list but it is not guaranteed to be the same order from one frame to the next. The fingerID value, however, consistently refers to the same touch across frames. This ID value is very useful when analysing gestures and is more reliable than identifying fingers by their proximity to previous position, etc.")]
    public class UnityInput_touchFingerId_plyBlock : Int_Value
    {
        /// <summary>
        /// Target touch
        /// </summary>
        [plyBlockField("of Touch #", ShowName = true, ShowValue = true,
            EmptyValueName = "0", SubName = "Touch Number - Integer",
            Description = "The touch to query. Touch numbers starts at 0.")]
        public Int_Value touchNumber;

        /// <summary>
        /// Valid from creation; the touch field is optional and defaults to 0.
        /// </summary>
        public override void Created() { blockIsValid = true; }


        /// <summary>
        /// Checks the index like the other touch blocks, then returns that touch's finger ID.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // The index selects a position in this frame's touch list, which may be ordered
            // differently next frame.
            int touch = touchNumber == null ? 0 : touchNumber.RunAndGetInt();

            // Errors for any index outside 0 to touchCount minus 1.
            if (touch < 0 || touch >= Input.touchCount)
            {
                blockIsValid = false;
                Log(LogType.Error, string.Format("The touch number [{0}] is invalid. There are only [{1}] touches.", touch, Input.touchCount));
                return BlockReturn.Error;
            }

            // Unlike the index, the finger ID stays with one finger across frames. A graph can
            // store it when the phase is Began, then on later frames loop over the indices and
            // compare IDs to find the same finger again.
            value = Input.touches[touch].fingerId;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query time since the last change of a touch
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Touch Delta Time", BlockType.Variable,
    Order = 5, ShowName = "Touch Delta Time", ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Amount of time that has passed since the last recorded change in Touch values. Values for the various touch properties are updated periodically. The deltaTime value is simply the amount of time that elapsed between the previous update and the current one. This is primarily useful for determining the movement speed of the touch position with reference to deltaPosition.")]
    public class UnityInput_touchDeltaTime_plyBlock : Float_Value
    {
        /// <summary>
        /// Target touch
        /// </summary>
        [plyBlockField("of Touch #", ShowName = true, ShowValue = true,
            EmptyValueName = "0", SubName = "Touch Number - Integer",
            Description = "The touch to query. Touch numbers starts at 0.")]
        public Int_Value touchNumber;

        /// <summary>
        /// Valid from creation; an empty touch field means touch 0.
        /// </summary>
        public override void Created() { blockIsValid = true; }


        /// <summary>
        /// Returns the time between this touch's previous and current update, after the usual index
        /// check.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Same fallback to index 0 as the other touch blocks.
            int touch = touchNumber == null ? 0 : touchNumber.RunAndGetInt();

            // Guards the Input.touches lookup below against an index outside the current touches.
            if (touch < 0 || touch >= Input.touchCount)
            {
                blockIsValid = false;
                Log(LogType.Error, string.Format("The touch number [{0}] is invalid. There are only [{1}] touches.", touch, Input.touchCount));
                return BlockReturn.Error;
            }

            // Seconds between updates of this touch. Dividing the magnitude of Touch Delta
            // Position by it gives speed: 30 pixels over 0.016 seconds is 1875 pixels per second.
            value = Input.touches[touch].deltaTime;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query position change of a touch
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Touch Delta Position", BlockType.Variable,
    Order = 5, ShowName = "Touch Delta Position", ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"The position delta since last change. The absolute position of the touch is recorded periodically and available in the position property. The deltaPosition value is a Vector2 that represents the difference between the touch position recorded on the most recent update and that recorded on the previous update. The deltaTime value gives the time that elapsed between the previous and current updates; you can calculate the touch's speed of motion by dividing deltaPosition.magnitude by deltaTime.")]
    public class UnityInput_touchDeltaPosition_plyBlock : Vector2_Value
    {
        /// <summary>
        /// Target touch
        /// </summary>
        [plyBlockField("of Touch #", ShowName = true, ShowValue = true,
            EmptyValueName = "0", SubName = "Touch Number - Integer",
            Description = "The touch to query. Touch numbers starts at 0.")]
        public Int_Value touchNumber;

        /// <summary>
        /// Valid from creation; an empty touch field means touch 0.
        /// </summary>
        public override void Created() { blockIsValid = true; }


        /// <summary>
        /// Returns how far the chosen touch moved since its last update, after the usual index
        /// check.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Evaluated each run, so the same block can read different touches in one frame.
            int touch = touchNumber == null ? 0 : touchNumber.RunAndGetInt();

            // Returns Error and leaves value unchanged when the index is outside the current
            // touches.
            if (touch < 0 || touch >= Input.touchCount)
            {
                blockIsValid = false;
                Log(LogType.Error, string.Format("The touch number [{0}] is invalid. There are only [{1}] touches.", touch, Input.touchCount));
                return BlockReturn.Error;
            }

            // Pixel movement since the previous update of this touch. Summing it over frames
            // rebuilds the total drag: (5, 0) followed by (3, -2) gives (8, -2).
            value = Input.touches[touch].deltaPosition;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query number of touches
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Touch Count", BlockType.Variable,
    Order = 5, ShowName = "Touch Count", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
    Description = @"Number of touches. Guaranteed not to change throughout the frame.")]
    public class UnityInput_touchCount_plyBlock : Int_Value
    {
        /// <summary>
        /// Has no fields, so nothing can be missing and creation always succeeds.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Reads the current number of touches with no checks needed.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // This is the bound the touch blocks above check their index against. Unity keeps it
            // fixed within a frame, so a loop from 0 to this count minus 1 stays in range for
            // every one of them in that frame.
            value = Input.touchCount;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query mouse position
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Mouse Position", BlockType.Variable,
    Order = 5, ShowName = "mousePosition", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value),
    Description = @"The current mouse position in pixel coordinates. The bottom-left of the screen or window is at (x, y) = (0, 0). The top-right of the screen or window is at (Screen.width, Screen.height). (z) = (0)")]
    public class UnityInput_mousePosition_plyBlock : Vector3_Value
    {
        /// <summary>
        /// Has no fields, so the block is always valid.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Copies Unity's mouse position straight into value.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Unity returns a Vector3 with z at 0, so this block plugs into Vector3 consumers;
            // take x and y for screen pixels.
            value = Input.mousePosition;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query input string
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Input String", BlockType.Variable,
    Order = 5, ShowName = "inputString", ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
    Description = "Returns the keyboard input entered this frame. Only ASCII characters are returned. The string can contain two special characters which should be handled: Character '\b' represents backspace. Character '\n' represents return or enter.")]
    public class UnityInput_inputString_plyBlock : String_Value
    {
        /// <summary>
        /// Has no fields, so the block is always valid.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Returns only the characters typed during the current frame.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // The string is empty on frames with no typing. Backspace arrives as the '\b'
            // character rather than removing text, so a graph that appends to a buffer must drop
            // its own last character when it sees one.
            value = Input.inputString;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query keys
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Any key go down", BlockType.Condition,
    Order = 5, ShowName = "Any key go down", ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
    Description = @"Returns True the first frame the user hits any key or mouse button. You should be polling this from the Update Event (or similar), since the state gets reset each frame. It will not return true until the user has released all keys / buttons and pressed any key / buttons again.")]
    public class UnityInput_anyKeyDown_plyBlock : Bool_Value
    {
        /// <summary>
        /// Has no fields, so the block is always valid.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Condition block: the result lands in the inherited bool value.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // True only on the frame of the press, so a graph that does not run every frame can
            // miss it. Any key held, below, is the counterpart that stays true while a key is
            // down.
            value = Input.anyKeyDown;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to query keys
    /// </summary>
    [plyBlockAttribute("Input", "Input", "Any key held", BlockType.Condition,
    Order = 5, ShowName = "Any key held", ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
    Description = @"Returns True if any key or mouse button is currently held down.")]
    public class UnityInput_anyKey_plyBlock : Bool_Value
    {
        /// <summary>
        /// Has no fields, so the block is always valid.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Condition block reporting whether anything is currently held.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Stays true for every frame a key or mouse button is down, unlike Input.anyKeyDown
            // above.
            value = Input.anyKey;
            return BlockReturn.OK;
        }
    }
}

// ============================================================================
// ========================== Unity PlayerPrefs ===============================
// ============================================================================

namespace brimeNix
{
    /// <summary>
    /// Block to save a string in preferences
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Set String", BlockType.Action,
    Order = 10,
    Description = @"Sets the value of the preference of this project, identified by key.")]
    public class PlayerPrefs_SetString_plyBlock : plyBlock
    {
        /// <summary>
        /// Key under which the value is stored; passing the same string to the Get, Has Key and
        /// Delete Key blocks addresses this entry.
        /// </summary>
        [plyBlockField("Set", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to save.")]
        public String_Value key;

        /// <summary>
        /// String to store; it replaces any value already saved under the key.
        /// </summary>
        [plyBlockField("to", ShowAfterField = "in PlayerPrefs", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Value - String",
            Description = "Value to save.")]
        public String_Value val;

        /// <summary>
        /// Both fields are required because Run reads each one without a null check; a missing
        /// field leaves the block invalid and logs an error at creation.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null && val != null;
            if (!blockIsValid) Log(LogType.Error, "Both fields must be set.");
        }

        /// <summary>
        /// Evaluates the key first and then the value, so if both source blocks have side effects,
        /// the key's happen first.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            string k = key.RunAndGetString();
            string v = val.RunAndGetString();
            // The write goes into Unity's preference store; the Save block forces it to disk,
            // otherwise Unity writes it when the application quits normally.
            PlayerPrefs.SetString(k, v);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to save an integer in preferences
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Set Int", BlockType.Action,
    Order = 10,
    Description = @"Sets the value of the preference of this project, identified by key.")]
    public class PlayerPrefs_SetInt_plyBlock : plyBlock
    {
        /// <summary>
        /// Key name; the matching Get Int block must use the same string to read the value back.
        /// </summary>
        [plyBlockField("Set", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to save.")]
        public String_Value key;

        /// <summary>
        /// Integer to store under the key.
        /// </summary>
        [plyBlockField("to", ShowAfterField = "in PlayerPrefs", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Int_Value),
            SubName = "Value - Integer",
            Description = "Value to save.")]
        public Int_Value val;

        /// <summary>
        /// Both fields are required; Run reads them without null checks.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null && val != null;
            if (!blockIsValid) Log(LogType.Error, "Both fields must be set.");
        }

        /// <summary>
        /// Evaluates key then value, and writes the integer.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            string k = key.RunAndGetString();
            int v = val.RunAndGetInt();
            // Stored as a 32-bit integer and persisted by Save or on a normal quit.
            PlayerPrefs.SetInt(k, v);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to save a float in preferences
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Set Float", BlockType.Action,
    Order = 10,
    Description = @"Sets the value of the preference of this project, identified by key.")]
    public class PlayerPrefs_SetFloat_plyBlock : plyBlock
    {
        /// <summary>
        /// Key name shared with Get Float, Has Key and Delete Key.
        /// </summary>
        [plyBlockField("Set", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to save.")]
        public String_Value key;

        /// <summary>
        /// Float value to store.
        /// </summary>
        [plyBlockField("to", ShowAfterField = "in PlayerPrefs", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Float_Value),
            SubName = "Value - Float",
            Description = "Value to save.")]
        public Float_Value val;

        /// <summary>
        /// Both fields are required; a missing one leaves the block invalid and logs once.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null && val != null;
            if (!blockIsValid) Log(LogType.Error, "Both fields must be set.");
        }

        /// <summary>
        /// Evaluates key then value, and writes the float.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            string k = key.RunAndGetString();
            float v = val.RunAndGetFloat();
            // Not necessarily on disk until a Save block runs or the application quits.
            PlayerPrefs.SetFloat(k, v);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to retrieve a string from the preferences
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Get String", BlockType.Variable,
    Order = 10, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Returns the value corresponding to key in the preference of this project if it exists.")]
    public class PlayerPrefs_GetString_plyBlock : String_Value
    {
        /// <summary>
        /// Key to look up; required.
        /// </summary>
        [plyBlockField("Get", ShowAfterField = "from PlayerPrefs,", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to load.")]
        public String_Value key;

        /// <summary>
        /// Optional fallback; when left empty, Run uses an empty string.
        /// </summary>
        [plyBlockField("defaulting to", ShowAfterField = "if failed", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Default - String",
            Description = "Default value to return if key not found.")]
        public String_Value def;

        /// <summary>
        /// Only the key is required. The default may stay empty, unlike the Set blocks, where both
        /// fields are needed.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null;
            if (!blockIsValid) Log(LogType.Error, "The Key must be set.");
        }

        /// <summary>
        /// Evaluates the key and the fallback, then stores whatever PlayerPrefs returns in value.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            string k = key.RunAndGetString();
            // An empty default becomes "", so a missing key and a key saved as an empty string
            // look the same here; Has Key tells them apart.
            string d = def == null ? "" : def.RunAndGetString();
            // Returns the stored string when the key exists and d otherwise. For example, a
            // missing key "name" with default "Player" gives "Player".
            value = PlayerPrefs.GetString(k, d);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to retrieve an int from the preferences
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Get Int", BlockType.Variable,
    Order = 10, ReturnValueString = "Return - Int", ReturnValueType = typeof(Int_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Returns the value corresponding to key in the preference of this project if it exists.")]
    public class PlayerPrefs_GetInt_plyBlock : Int_Value
    {
        /// <summary>
        /// Key to look up; required.
        /// </summary>
        [plyBlockField("Get", ShowAfterField = "from PlayerPrefs,", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to load.")]
        public String_Value key;

        /// <summary>
        /// Optional fallback; an empty field means 0.
        /// </summary>
        [plyBlockField("defaulting to", ShowAfterField = "if failed", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Int_Value),
            SubName = "Default - Integer",
            Description = "Default value to return if key not found.")]
        public Int_Value def;

        /// <summary>
        /// Only the key is required for this block to be valid.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null;
            if (!blockIsValid) Log(LogType.Error, "The Key must be set.");
        }

        /// <summary>
        /// Evaluates key and fallback, then asks PlayerPrefs for the integer.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            string k = key.RunAndGetString();
            // With no default, a missing key yields 0; if 0 is also a meaningful stored value,
            // check Has Key first.
            int d = def == null ? 0 : def.RunAndGetInt();
            // Example: key "level" saved as 4 returns 4, while an unsaved key with default 1
            // returns 1.
            value = PlayerPrefs.GetInt(k, d);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to retrieve a float from the preferences
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Get Float", BlockType.Variable,
    Order = 10, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Returns the value corresponding to key in the preference of this project if it exists.")]
    public class PlayerPrefs_GetFloat_plyBlock : Float_Value
    {
        /// <summary>
        /// Key to look up; required.
        /// </summary>
        [plyBlockField("Get", ShowAfterField = "from PlayerPrefs,", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to load.")]
        public String_Value key;

        /// <summary>
        /// Optional fallback; an empty field means 0.
        /// </summary>
        [plyBlockField("defaulting to", ShowAfterField = "if failed", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Float_Value),
            SubName = "Default - Float",
            Description = "Default value to return if key not found.")]
        public Float_Value def;

        /// <summary>
        /// Only the key is required for this block to be valid.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null;
            if (!blockIsValid) Log(LogType.Error, "The Key must be set.");
        }


        /// <summary>
        /// Evaluates key and fallback, then asks PlayerPrefs for the float.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            string k = key.RunAndGetString();
            // A missing key with no default reads as 0, the same as a stored 0.
            float d = def == null ? 0f : def.RunAndGetFloat();
            // The stored float when present, d otherwise; e.g. an unsaved "volume" with default
            // 0.8 gives 0.8.
            value = PlayerPrefs.GetFloat(k, d);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to check existance of a key
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Has Key", BlockType.Condition,
    Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
    Description = @"Return True if the key is present in the preferences of this project.")]
    public class PlayerPrefs_HasKey_plyBlock : Bool_Value
    {
        /// <summary>
        /// Key whose presence is tested; required.
        /// </summary>
        [plyBlockField("Has", ShowAfterField = "in PlayerPrefs", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to check.")]
        public String_Value key;

        /// <summary>
        /// Only the key is needed; without it Run would have nothing to test.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null;
            if (!blockIsValid) Log(LogType.Error, "The Key must be set.");
        }

        /// <summary>
        /// Reports presence only, whichever Set block wrote the key.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            string v = key.RunAndGetString();

            // The result goes into the inherited bool value, for use as a condition.
            value = PlayerPrefs.HasKey(v);
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to save the preference of this project to disk
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Save", BlockType.Action,
    Order = 10,
    ShowName = "Save PlayerPrefs",
    Description = "Writes all modified preferences of this project to disk.")]
    public class PlayerPrefs_Save_plyBlock : plyBlock
    {
        /// <summary>
        /// Has no fields, so the block is always valid.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Writes every pending change from the Set and Delete Key blocks to disk at once.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Without this call, changes rely on Unity saving them when the application quits
            // normally.
            PlayerPrefs.Save();
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to delete a saved value from preferences
    /// </summary>
    [plyBlockAttribute("IO", "PlayerPrefs", "Delete Key", BlockType.Action,
    Order = 10, Description = "Removes a saved key and value of this project from the preferences.")]
    public class PlayerPrefs_DeleteKey_plyBlock : plyBlock
    {
        /// <summary>
        /// Key to remove; required.
        /// </summary>
        [plyBlockField("Delete", ShowAfterField = "from PlayerPrefs", ShowName = true, ShowValue = true,
            DefaultObject = typeof(String_Value),
            SubName = "Key Name - String",
            Description = "Name of key to remove.")]
        public String_Value key;

        /// <summary>
        /// Only the key is needed; Run reads it without a null check.
        /// </summary>
        public override void Created()
        {
            blockIsValid = key != null;
            if (!blockIsValid) Log(LogType.Error, "The Key must be set.");
        }

        /// <summary>
        /// Removes the key and its value, whichever type it was saved as.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Afterwards Has Key reports false and the Get blocks fall back to their defaults
            // until the key is set again; as with the Set blocks, Save makes the removal
            // persistent.
            PlayerPrefs.DeleteKey(key.RunAndGetString());
            return BlockReturn.OK;
        }
    }
}

// ============================================================================
// ============================ COLOR ARITHMETIC ==============================
// ============================================================================

namespace brimeNix
{
    /// <summary>
    /// COLOR ARITHMETIC Block
    /// </summary>
    [plyBlockAttribute("Math", "Color", "Color: C / f", BlockType.Variable,
    Order = 30, ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Divide a Color by a Number and return the resulting Color value.")]
    public class Color_A_div_B_plyBlock : Color_Value
    {
        /// <summary>
        /// Color to be divided; required.
        /// </summary>
        [plyBlockField("A", ShowValue = true,
            DefaultObject = typeof(Color_Value),
            SubName = "Value A - Color",
            Description = "Color value.")]
        public Color_Value a;

        /// <summary>
        /// Divisor applied to every channel; required.
        /// </summary>
        [plyBlockField("/", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Float_Value),
            SubName = "Value B - Float",
            Description = "Number value.")]
        public Float_Value b;

        /// <summary>
        /// Both operands must be linked, because Run evaluates each without a null check.
        /// </summary>
        public override void Created()
        {
            blockIsValid = (a != null && b != null);
            if (!blockIsValid) Log(LogType.Error, "All fields should be set.");
        }

        /// <summary>
        /// Evaluates the color and then the number, and stores the divided color.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            Color A = a.RunAndGetColor();
            float B = b.RunAndGetFloat();

            // Unity divides all four channels, alpha included, and does not clamp: (1, 0.5, 0, 1)
            // / 2 gives (0.5, 0.25, 0, 0.5), so the result is also half transparent.
            value = A / B;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// COLOR ARITHMETIC Block
    /// </summary>
    [plyBlockAttribute("Math", "Color", "Color: C * f", BlockType.Variable,
    Order = 30, ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Multiply a Color by a Number and return the resulting Color value.")]
    public class Color_A_mul_B_plyBlock : Color_Value
    {
        /// <summary>
        /// Color to be scaled; required.
        /// </summary>
        [plyBlockField("A", ShowValue = true,
            DefaultObject = typeof(Color_Value),
            SubName = "Value A - Color",
            Description = "Color value.")]
        public Color_Value a;

        /// <summary>
        /// Factor applied to every channel; required.
        /// </summary>
        [plyBlockField("*", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Float_Value),
            SubName = "Value B - Float",
            Description = "Number value.")]
        public Float_Value b;

        /// <summary>
        /// Both operands must be linked for the block to be valid.
        /// </summary>
        public override void Created()
        {
            blockIsValid = (a != null && b != null);
            if (!blockIsValid) Log(LogType.Error, "All fields should be set.");
        }

        /// <summary>
        /// Evaluates the color and then the number, and stores the scaled color.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            Color A = a.RunAndGetColor();
            float B = b.RunAndGetFloat();

            // Each channel is scaled with no clamp: (0.5, 0.2, 1, 1) * 2 gives (1, 0.4, 2, 2), so
            // values can pass 1 and alpha is scaled too.
            value = A * B;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// COLOR ARITHMETIC Block
    /// </summary>
    [plyBlockAttribute("Math", "Color", "Color: A + B", BlockType.Variable,
    Order = 30, ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Add two Colors and return the resulting Color value.")]
    public class Color_A_plus_B_plyBlock : Color_Value
    {
        /// <summary>
        /// First color; required.
        /// </summary>
        [plyBlockField("A", ShowValue = true,
            DefaultObject = typeof(Color_Value),
            SubName = "Value A - Color",
            Description = "Value to add to.")]
        public Color_Value a;

        /// <summary>
        /// Second color added to the first; required.
        /// </summary>
        [plyBlockField("+", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Color_Value),
            SubName = "Value B - Color",
            Description = "Value to add.")]
        public Color_Value b;

        /// <summary>
        /// Both operands must be linked for the block to be valid.
        /// </summary>
        public override void Created()
        {
            blockIsValid = (a != null && b != null);
            if (!blockIsValid) Log(LogType.Error, "All fields should be set.");
        }

        /// <summary>
        /// Evaluates A before B, then adds them channel by channel.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            Color A = a.RunAndGetColor();
            Color B = b.RunAndGetColor();

            // Alpha is summed like the other channels: (0.5, 0, 0, 1) + (0.5, 0.5, 0, 1) gives (1,
            // 0.5, 0, 2).
            value = A + B;
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// COLOR ARITHMETIC Block
    /// </summary>
    [plyBlockAttribute("Math", "Color", "Color: A - B", BlockType.Variable,
    Order = 30, ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Subtract two Colors and return the resulting Color value.")]
    public class Color_A_sub_B_plyBlock : Color_Value
    {
        /// <summary>
        /// Color to subtract from; required.
        /// </summary>
        [plyBlockField("A", ShowValue = true,
            DefaultObject = typeof(Color_Value),
            SubName = "Value A - Color",
            Description = "Value to subtract from.")]
        public Color_Value a;

        /// <summary>
        /// Color subtracted from A; required.
        /// </summary>
        [plyBlockField("-", ShowName = true, ShowValue = true,
            DefaultObject = typeof(Color_Value),
            SubName = "Value B - Color",
            Description = "Value to subtract.")]
        public Color_Value b;

        /// <summary>
        /// Both operands must be linked for the block to be valid.
        /// </summary>
        public override void Created()
        {
            blockIsValid = (a != null && b != null);
            if (!blockIsValid) Log(LogType.Error, "All fields should be set.");
        }

        /// <summary>
        /// Evaluates A before B, then subtracts channel by channel.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            Color A = a.RunAndGetColor();
            Color B = b.RunAndGetColor();

            // Alpha is subtracted too: (1, 1, 1, 1) - (0.2, 0.4, 0, 1) gives (0.8, 0.6, 1, 0),
            // fully transparent, and channels can go below 0.
            value = A - B;
            return BlockReturn.OK;
        }
    }
}



// ============================================================================
// ============================= MATH BLOCKS ==================================
// ============================================================================

namespace brimeNix
{
    /// <summary>
    /// Block to retrieve random point on the surface of a sphere
    /// </summary>
    [plyBlockAttribute("Math", "Common", "Random on Sphere", BlockType.Variable,
    Order = 1, ShowName = "Random on Sphere",
    ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Returns a random point on the surface of a sphere with radius 1.")]
    public class RandomOnSphere_plyBlock : Vector3_Value
    {
        /// <summary>
        /// Optional radius; when empty, the unit-length result is kept.
        /// </summary>
        [plyBlockField("with radius", ShowName = true, ShowValue = true,
            SubName = "Radius - Float", EmptyValueName = "-1-",
            Description = "Optional radius.")]
        public Float_Value r;

        /// <summary>
        /// Valid without a radius, since Run checks r for null itself.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Picks a unit direction, then scales it when a radius is linked.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Drawn from Unity's shared generator, so the Random Seed block below changes this
            // sequence.
            value = UnityEngine.Random.onUnitSphere;

            // Scaling keeps the point on a sphere of radius |r|: r = 3 gives length 3, and a
            // negative r mirrors the point through the centre, still on the same sphere.
            if (r != null) value *= r.RunAndGetFloat();
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to retrieve random number inside a sphere
    /// </summary>
    [plyBlockAttribute("Math", "Common", "Random in Sphere", BlockType.Variable,
    Order = 1, ShowName = "Random in Sphere",
    ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Returns a random point inside a sphere with radius 1.")]
    public class RandomInSphere_plyBlock : Vector3_Value
    {
        /// <summary>
        /// Optional radius; when empty, points stay within radius 1.
        /// </summary>
        [plyBlockField("with radius", ShowName = true, ShowValue = true,
            SubName = "Radius - Float", EmptyValueName = "-1-",
            Description = "Optional radius.")]
        public Float_Value r;

        /// <summary>
        /// Valid without a radius.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Picks a point in the unit ball, then scales it when a radius is linked.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Uses the same global generator as the other random blocks.
            value = UnityEngine.Random.insideUnitSphere;

            // Scaling by r maps the unit ball onto a ball of radius |r|; r = 0 collapses every
            // result to the origin.
            if (r != null) value *= r.RunAndGetFloat();
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to retrieve random number inside a circle
    /// </summary>
    [plyBlockAttribute("Math", "Common", "Random in Circle", BlockType.Variable,
    Order = 1, ShowName = "Random in Circle",
    ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value),
    CustomStyle = "telviVia_VarYellowDark",
    Description = @"Returns a random point inside a circle with radius 1.")]
    public class RandomInCircle_plyBlock : Vector2_Value
    {
        /// <summary>
        /// Optional radius; when empty, points stay within radius 1.
        /// </summary>
        [plyBlockField("with radius", ShowName = true, ShowValue = true,
            SubName = "Radius - Float", EmptyValueName = "-1-",
            Description = "Optional radius.")]
        public Float_Value r;

        /// <summary>
        /// Valid without a radius.
        /// </summary>
        public override void Created() { blockIsValid = true; }

        /// <summary>
        /// Picks a point in the unit disc, then scales it when a radius is linked.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // Shares Unity's global generator with the sphere blocks.
            value = UnityEngine.Random.insideUnitCircle;

            // Each component is multiplied: with radius 2, (0.3, -0.4) becomes (0.6, -0.8).
            if (r != null) value *= r.RunAndGetFloat();
            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Block to set rand seed
    /// </summary>
    [plyBlockAttribute("Math", "Common", "Random Seed", BlockType.Action,
    Order = 1, ShowName = "Set Random Seed", 
    Description = "Sets the seed for the random number generator. The random number generator is not truly random but produces numbers in a preset sequence (the values in the sequence 'jump' around the range in such a way that they appear random for most purposes). The point in the sequence where a particular run of pseudo-random values begins is selected using an integer called the seed value. The seed can be set from some arbitrary value.")]
    public class RandomSeed_plyBlock : plyBlock
    {
        /// <summary>
        /// Seed value; required.
        /// </summary>
        [plyBlockField("to", ShowValue = true,
            SubName = "Seed - Integer",
            DefaultObject = typeof(Int_Value),
            Description="")]
        public Int_Value a;

        /// <summary>
        /// The seed must be linked, because Run evaluates it without a null check.
        /// </summary>
        public override void Created()
        {
            blockIsValid = a != null;
            if (!blockIsValid) Log(LogType.Error, "All fields should be set.");
        }

        /// <summary>
        /// Reseeds the generator; value-less action block.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            // The generator is global, so this also changes later results of the three random
            // blocks above and of any other code using UnityEngine.Random. The same seed followed
            // by the same calls reproduces the same points.
            UnityEngine.Random.seed = a.RunAndGetInt();
            return BlockReturn.OK;
        }
    }
}
