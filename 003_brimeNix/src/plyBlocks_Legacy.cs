/*
 * Visual-script blocks that each read one engine value, or run their child blocks and combine the
 * results into the `value` field they inherit. Every block uses the same two-step contract.
 * Created checks once that the required child fields are assigned and stores the outcome in
 * blockIsValid. Run then evaluates the children through their RunAndGet methods and returns
 * BlockReturn.OK or BlockReturn.Error. The ordering comparisons at the end share a dispatch on the
 * runtime type of the first operand, falling back to text comparison when either side is a string,
 * and on every failure path they log, mark the block invalid and return Error.
 */
using UnityEngine;
using System;
using cyveTra;

namespace brimeNix
{
    #region Legacy Blocks

    #region Scene

    /// <summary>
    /// Has no child fields, so Created marks it valid unconditionally. Run copies
    /// plyUtil.isLoadingLevel into value on every evaluation instead of caching it.
    /// </summary>
    [plyBlock("Flow", "System", "Is Loading", BlockType.Condition, Order = 0, ShowName = "Is Loading", ShowIcon = "alert", ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "[OBSOLETE] There is no alternative to this Block. It will always return FALSE.")]
    public class IsLoadingScene_plyBlock : Bool_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            value = plyUtil.isLoadingLevel;

            return BlockReturn.OK;
        }
    }

    #endregion

    #region Screen

    /// <summary>
    /// Reads Screen.width again on each Run, so a block evaluated after a resize or a mode change
    /// reports the new width. It has no inputs, so Created has nothing to check.
    /// </summary>
    [plyBlock("Render", "Screen", "Screen Width", BlockType.Variable, Order = 30, ShowName = "Screen Width", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value), Description = "The current width of the screen window in pixels.")]
    public class Screen_width_plyBlock : Int_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            value = Screen.width;

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Same pattern as the width block but for Screen.height. Both are in pixels, so a block graph
    /// can divide width by height for the aspect ratio, e.g. 1920 / 1080 ≈ 1.78.
    /// </summary>
    [plyBlock("Render", "Screen", "Screen Height", BlockType.Variable, Order = 30, ShowName = "Screen Height", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value), Description = "The current height of the screen window in pixels.")]
    public class Screen_height_plyBlock : Int_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            value = Screen.height;

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Reports the length of the supported-resolution array, fetched again on each Run, so the
    /// count is not held between evaluations. For example, a count of 4 gives valid indices 0 to 3
    /// for a loop over the resolutions.
    /// </summary>
    [plyBlock("Render", "Screen", "Resolutions Count", BlockType.Variable, Order = 30, ShowName = "Resolutions Count", ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value), Description = "Returns a count of the number of resolutions that are supported. This value can be used in one of the Loop Blocks to go through all the resolutions as needed with the loop starting at 0 and the last value set to this Count minus 1.")]
    public class Screen_resCount_plyBlock : Int_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // Only the array length is kept. The resolutions themselves are not stored on the
            // block.
            value = Screen.resolutions.Length;

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// An action block rather than a value block: it derives from plyBlock and writes
    /// Screen.fullScreen instead of filling a value field. Created accepts an empty field because
    /// Run substitutes false for it.
    /// </summary>
    [plyBlock("Render", "Screen", "Set Mode", BlockType.Action, Order = 30, Description = "Set the screen to windowed or full-screen.")]
    public class Screen_setFullscreen_plyBlock : plyBlock
    {
        /// <summary>
        /// Optional input. When it is left empty the editor shows -false-, and Run treats the
        /// missing block as a request for windowed mode.
        /// </summary>
        [plyBlockField("Set Fullscreen", ShowName = true, ShowValue = true, EmptyValueName = "-false-")]
        public Bool_Value fullscreen;

        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // The null check lets an unassigned field mean windowed. Otherwise the child block
            // runs on each evaluation, so its current boolean decides the mode every time this
            // action executes.
            Screen.fullScreen = (fullscreen != null) ? fullscreen.RunAndGetBool() : false;

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Reports Screen.fullScreen as read at Run time. It pairs with the Set Mode block, which
    /// writes the same engine property.
    /// </summary>
    [plyBlock("Render", "Screen", "is Fullscreen", BlockType.Condition, Order = 30, ShowName = "is Fullscreen", ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Returns True if screen is currently in full-screen mode, else False.")]
    public class Screen_isFullscreen_plyBlock : Bool_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            value = Screen.fullScreen;

            return BlockReturn.OK;
        }
    }

    #endregion

    #region String

    /// <summary>
    /// String-valued block that runs both children, turns each result into text with ToString and
    /// joins them A then B. For example, a child returning the integer 3 and a child returning "px"
    /// yield "3px". Both fields are required: Created logs an error and leaves the block invalid if
    /// either is unset.
    /// </summary>
    [plyBlock("Common", "String", "String: A + B", BlockType.Variable, CustomStyle = "plyBlox_VarYellowDark", Order = 20, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value), Description = "Add two values together as Strings and return the resulting String value.")]
    public class StringConcat_plyBlock : String_Value
    {
        /// <summary>
        /// Typed as any value block, not only String_Value, so numbers and other values can be
        /// joined. Run relies only on ToString of whatever object the child returns.
        /// </summary>
        [plyBlockField("String", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Value A - String", Description = "First string to concatenate.")]
        public plyValue_Block a;
        [plyBlockField("+", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Value B - String", Description = "Second string to concatenate.")]
        public plyValue_Block b;

        public override void Created()
        {
            blockIsValid = (a != null && b != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All fields should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                // Both children are evaluated before the null check, so the second still runs when
                // the first returns null.
                object aObj = a.RunAndGetValue();
                object bObj = b.RunAndGetValue();

                // A null result from either side counts as a failure rather than as empty text, so
                // a partial string is never produced.
                if (aObj != null && bObj != null)
                {
                    value = aObj.ToString() + bObj.ToString(); // Combine the two values into one string
                    return BlockReturn.OK;
                }
                else
                {
                    Log(LogType.Error, "Could not process the values.");
                }
            }
            catch (Exception e)
            {
                Log(LogType.Error, e.Message);
            }

            // Reached after the null-result log or a caught exception. The failure is recorded on
            // the block itself through blockIsValid as well as in the Error return.
            blockIsValid = false;
            return BlockReturn.Error;
        }
    }

    #endregion

    #region Time

    /// <summary>
    /// Reports Time.fixedTime, the start time in seconds of the latest fixed step. It advances in
    /// whole steps of Time.fixedDeltaTime, e.g. 0.00, 0.02, 0.04 with a 0.02 step, so it can lag
    /// behind the frame time between steps.
    /// </summary>
    [plyBlock("Common", "Time", "Fixed Time", BlockType.Variable, Order = 10, ShowName = "Fixed Time", ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value), Description = "Return the time the latest FixedUpdate has started. This is the time in seconds since the start of the game. Fixed time is updated in regular intervals until the Time property is reached.")]
    public class FixedTime_plyBlock : Float_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            value = Time.fixedTime;

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Reports Time.time on each Run. The engine returns fixed time when this is read during a
    /// fixed update, so the same block gives step-aligned values when driven by the FixedUpdate
    /// event.
    /// </summary>
    [plyBlock("Common", "Time", "Time", BlockType.Variable, Order = 10, ShowName = "Time", ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value), Description = "Return the time this frame has started. This is the time in seconds since the start of the game. When called from inside FixedUpdate Event, returns in fixedTime property.")]
    public class Time_plyBlock : Float_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            value = Time.time;

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Reports the length of one fixed step. Multiplying a per-second rate by it gives the change
    /// per step, e.g. 5 units per second × 0.02 = 0.1 units per fixed step.
    /// </summary>
    [plyBlock("Common", "Time", "Fixed Delta Time", BlockType.Variable, Order = 10, ShowName = "Fixed Delta Time", ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value), Description = "Return the interval in seconds at which physics and other fixed frame rate updates, like FixedUpdate Event, are performed.")]
    public class FixedDeltaTime_plyBlock : Float_Value
    {
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            value = Time.fixedDeltaTime;

            return BlockReturn.OK;
        }
    }

    #endregion

    #endregion

    #region Comparison

    /// <summary>
    /// Logical AND over two boolean child blocks. Both fields are required, and Created logs an
    /// error and invalidates the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "a AND b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two Boolean values are True. Will return True if so, else False if any is False.")]
    public class ANDComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Boolean", Description = "Value to check.")]
        public Bool_Value var1;
        [plyBlockField("and", ShowName = true, ShowValue = true, SubName = "Value B - Boolean", Description = "Value to check.")]
        public Bool_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // Short-circuit evaluation: when A is false, B is never run, so any side effects of
            // the B block happen only when A is true. With A false and B true, value becomes false
            // and B is skipped.
            if (!var1.RunAndGetBool())
            {
                value = false;
            }
            else
            {
                // A is already known to be true here, so the result is simply B's current value.
                value = var2.RunAndGetBool();
            }

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two colour child blocks. Both are required, and Created logs an error and
    /// invalidates the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Color: a = b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two Color values are equal. Returns True if so, else False. Use this to compare the specific type of values as it is faster than the general purpose comparison block.")]
    public class Color_IsEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Color", Description = "Value to compare.")]
        public Color_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(Color_Value), SubName = "Value B - Color", Description = "Value to compare.")]
        public Color_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Color var1color = var1.RunAndGetColor();
            Color var2color = var2.RunAndGetColor();
            // Uses the engine's Color equality operator, which compares the four channels through
            // Vector4 equality. Colours differing by a tiny rounding amount therefore compare as
            // equal instead of requiring identical floats.
            value = (var1color == var2color);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Condition reporting whether a variable holds an object. Run resolves the variable through
    /// the plyVar_Value child, then inspects only the storage slot that matches the variable's type
    /// tag.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Value not Null", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Return True if the Value of a Variable is not Null. Will fail if the variable does not exist.")]
    public class IsVariableValueNotNull_plyBlock : Bool_Value
    {
        /// <summary>
        /// Required. Without it Created logs an error and leaves the block invalid.
        /// </summary>
        [plyBlockField("Variable", ShowAfterField = "not Null", ShowValue = true, SubName = "Variable", Description = "The variable for which the value should be checked. Only GameObject, UnityObject and SysteObject can result in a null and any other variable type will return False by default as they can't be null.")]
        public plyVar_Value v;

        public override void Created()
        {
            blockIsValid = (v != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "The variable must be specified.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // A variable that cannot be resolved comes back null here. The outer else turns that
            // into false rather than an error, so Run still returns OK in that case.
            plyVar returnVar = v.RunAndGetVariable();

            if (returnVar != null)
            {
                // The type tag chooses which of goValue, uObjValue or sObjValue is checked. The
                // other slots are not looked at, so only the slot for the variable's declared type
                // decides the result.
                if (returnVar.type == VariableType.GameObject)
                {
                    value = (returnVar.goValue != null);
                }
                else if (returnVar.type == VariableType.UnityObject)
                {
                    value = (returnVar.uObjValue != null);
                }
                else if (returnVar.type == VariableType.SystemObject)
                {
                    value = (returnVar.sObjValue != null);
                }
                else
                {
                    value = true;
                }
            }
            else
            {
                // An unresolved variable is reported as having no value instead of failing the
                // block.
                value = false;
            }

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Rect.Contains with a Vector2 includes the minimum edges and excludes the maximum edges. For
    /// a rect at (0,0) sized 10×10, point (0,5) is inside while (10,5) is not. Both fields are
    /// required.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Rect Contains", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Returns True if the x and y components of a point is inside the Rectangle.")]
    public class Rect_Contains_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Rect", Description = "Rectangle to check.")]
        public Rect_Value var1;
        [plyBlockField("contains", ShowName = true, ShowValue = true, SubName = "Value B - Vector2", Description = "Value to check.")]
        public Vector2_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Rect var1value = var1.RunAndGetRect();
            Vector2 var2value = var2.RunAndGetVector2();
            // Both children are evaluated before the test, so each runs on every evaluation
            // regardless of the other's result.
            value = var1value.Contains(var2value);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two Rect child blocks. Both are required, and Created logs an error and invalidates
    /// the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Rect: a = b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two Rect values are equal. Returns True if so, else False. Use this to compare the specific type of values as it is faster than the general purpose comparison block.")]
    public class Rect_IsEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Rect", Description = "Value to compare.")]
        public Rect_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(Rect_Value), SubName = "Value B - Rect", Description = "Value to compare.")]
        public Rect_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Rect var1rect = var1.RunAndGetRect();
            Rect var2rect = var2.RunAndGetRect();
            // Rect equality compares x, y, width and height as plain floats. Rects produced by
            // different arithmetic can differ by rounding and then compare unequal.
            value = (var1rect == var2rect);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two string child blocks. Both are required, and Created logs an error and
    /// invalidates the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "String: a = b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two String values are equal. Returns True if so, else False. Use this to compare the specific type of values as it is faster than the general purpose comparison block.")]
    public class String_IsEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - String", Description = "Value to compare.")]
        public String_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "Value B - String", Description = "Value to compare.")]
        public String_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            string var1str = var1.RunAndGetString();
            string var2str = var2.RunAndGetString();
            // C# string equality is ordinal and case-sensitive, so "Abc" and "abc" are unequal.
            // Two null strings count as equal, and null against any non-null string is unequal.
            value = (var1str == var2str);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two Vector2 child blocks. Both are required, and Created logs an error and
    /// invalidates the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Vector2: a = b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two Vector2 values are equal. Returns True if so, else False. Use this to compare the specific type of values as it is faster than the general purpose comparison block.")]
    public class Vector2_IsEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Vector2", Description = "Value to compare.")]
        public Vector2_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(Vector2_Value), SubName = "Value B - Vector2", Description = "Value to compare.")]
        public Vector2_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Vector2 var1vec = var1.RunAndGetVector2();
            Vector2 var2vec = var2.RunAndGetVector2();
            // The engine's Vector2 equality treats vectors as equal when the squared length of
            // their difference is below a tiny threshold. So (1,1) and (1.000001,1) compare equal
            // here even though their components differ.
            value = (var1vec == var2vec);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two Vector3 child blocks. Both are required, and Created logs an error and
    /// invalidates the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Vector3: a = b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two Vector3 values are equal. Returns True if so, else False. Use this to compare the specific type of values as it is faster than the general purpose comparison block.")]
    public class Vector3_IsEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Vector3", Description = "Value to compare.")]
        public Vector3_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(Vector3_Value), SubName = "Value B - Vector3", Description = "Value to compare.")]
        public Vector3_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Vector3 var1vec = var1.RunAndGetVector3();
            Vector3 var2vec = var2.RunAndGetVector3();
            // Uses the engine's Vector3 equality, which tolerates a very small difference in
            // position rather than demanding identical components. Points a hundred-thousandth
            // apart or less compare as equal.
            value = (var1vec == var2vec);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two integer child blocks. Both are required, and Created logs an error and
    /// invalidates the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Int: a = b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two Float values are equal. Returns True if so, else False. Use this to compare the specific type of values as it is faster than the general purpose comparison block.")]
    public class Int_IsEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Integer", Description = "Value to compare.")]
        public Int_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(Int_Value), SubName = "Value B - Integer", Description = "Value to compare.")]
        public Int_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            int var1int = var1.RunAndGetInt();
            int var2int = var2.RunAndGetInt();
            // Integer equality is exact. Both children are read through RunAndGetInt before
            // comparing, so both always run.
            value = (var1int == var2int);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two float child blocks. Both are required, and Created logs an error and
    /// invalidates the block when either is missing.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Float: a = b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if two Float values are equal. Returns True if so, else False. Use this to compare the specific type of values as it is faster than the general purpose comparison block.")]
    public class Float_IsEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Float", Description = "Value to compare.")]
        public Float_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(Float_Value), SubName = "Value B - Float", Description = "Value to compare.")]
        public Float_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            float var1f = var1.RunAndGetFloat();
            float var2f = var2.RunAndGetFloat();
            // Exact float equality: values that differ only in their last bit compare unequal. The
            // Approximately block below uses a tolerance instead.
            value = (var1f == var2f);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Compares two float child blocks with a tolerance. Both fields must be set, or Created logs
    /// an error and invalidates the block.
    /// </summary>
    [plyBlock("Flow", "Comparison", "Approximately", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Compares two floating point values to check if they are similar. Due to floating point imprecision it is not recommended to compare floats using the equal operator. eg. 1.0 == 10.0 / 10.0 might not return true.")]
    public class Approximately_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Float", Description = "Value to compare.")]
        public Float_Value var1;
        [plyBlockField("=", ShowName = true, ShowValue = true, DefaultObject = typeof(Float_Value), SubName = "Value B - Float", Description = "Value to compare.")]
        public Float_Value var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All fields must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            float var1f = var1.RunAndGetFloat();
            float var2f = var2.RunAndGetFloat();
            // Mathf.Approximately scales its tolerance with the larger magnitude, roughly one
            // millionth of it, with a tiny floor near zero. For example, 1000 and 1000.0001
            // compare equal here, while the exact Float block would report them unequal.
            value = Mathf.Approximately(var1f, var2f);

            return BlockReturn.OK;
        }
    }

    /// <summary>
    /// Generic ordering check on two value blocks of any type. Run picks a comparison from the
    /// runtime types of the results, and every unsupported or failed case logs, marks the block
    /// invalid and returns Error.
    /// </summary>
    [plyBlock("Flow", "Comparison", "a <= b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if value one is smaller than or equal to value two. Returns True if so, else False.")]
    public class IsSmallerEqualComparison_plyBlock : Bool_Value
    {
        /// <summary>
        /// Either side may be any value block. Only strings, ints and floats lead to a result;
        /// other types make Run fail.
        /// </summary>
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Any Type", Description = "Value to compare.")]
        public plyValue_Block var1;
        [plyBlockField("<=", ShowName = true, ShowValue = true, SubName = "Value B - Any Type", Description = "Value to compare.")]
        public plyValue_Block var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                // Both operands are evaluated before the null check, so both child blocks run even
                // when the first returns null.
                object var1Obj = var1.RunAndGetValue();
                object var2Obj = var2.RunAndGetValue();

                // A null operand is treated as incomparable and fails the block rather than
                // yielding false.
                if (var1Obj == null || var2Obj == null)
                {
                    Log(LogType.Error, "Could not compare the values in this way.");

                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                // Only the first operand's type chooses between the int and float branches. The
                // second operand's type matters only for the string test.
                Type t = var1Obj.GetType();
                Type t2 = var2Obj.GetType();
                int resultInt = 0;

                // Text fallback when either side is a string: both values go through ToString and
                // string CompareTo, so ordering is by text, not number. For example, "10" against
                // 9 compares "10" with "9", gets a negative result, and reports 10 <= 9 as true.
                if (t == typeof(string) || t2 == typeof(string))
                {
                    resultInt = (var1Obj.ToString()).CompareTo(var2Obj.ToString());
                    value = (resultInt <= 0);
                }
                else if (t == typeof(int))
                {
                    // The cast cannot fail because t is int. Value 2 is passed as object to
                    // TryCompareTo, and a false return is taken to mean it could not be used as an
                    // integer. Otherwise resultInt is read like a CompareTo result: negative or
                    // zero means A <= B.
                    if (!plyReflectionUtil.TryCompareTo((int)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Integer value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt <= 0);
                }
                else if (t == typeof(float))
                {
                    // Reached when A is a float. An int A with a float B goes through the int
                    // branch above, and a float A with an int B comes here, so the first operand
                    // fixes the comparison type.
                    if (!plyReflectionUtil.TryCompareTo((float)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Float value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt <= 0);
                }
                else
                {
                    // Any other first-operand type, such as bool, double or a vector, has no
                    // ordering here and fails the block.
                    Log(LogType.Error, "Could not compare the values in this way.");
                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                return BlockReturn.OK;
            }
            catch (Exception e)
            {
                Log(LogType.Error, e.Message);
            }

            // Reached only after an exception was caught and logged. Every other path has already
            // returned.
            blockIsValid = false;
            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// Same type dispatch as the a &lt;= b block, accepting a non-negative comparison result. Equal
    /// operands therefore give true: 5 &gt;= 5 is true.
    /// </summary>
    [plyBlock("Flow", "Comparison", "a >= b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if value one is bigger than or equal to value two. Returns True if so, else False.")]
    public class IsBiggerEqualComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Any Type", Description = "Value to compare.")]
        public plyValue_Block var1;
        [plyBlockField(">=", ShowName = true, ShowValue = true, SubName = "Value B - Any Type", Description = "Value to compare.")]
        public plyValue_Block var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                object var1Obj = var1.RunAndGetValue();
                object var2Obj = var2.RunAndGetValue();

                if (var1Obj == null || var2Obj == null)
                {
                    Log(LogType.Error, "Could not compare the values in this way.");

                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                Type t = var1Obj.GetType();
                Type t2 = var2Obj.GetType();
                int resultInt = 0;

                // Text ordering applies as soon as either side is a string. "9" against 10
                // compares "9" with "10", gets a positive result, and reports true.
                if (t == typeof(string) || t2 == typeof(string))
                {
                    resultInt = (var1Obj.ToString()).CompareTo(var2Obj.ToString());
                    value = (resultInt >= 0);
                }
                else if (t == typeof(int))
                {
                    // The first operand is an int here. A false return from the helper means value
                    // 2 could not be compared as an integer, and the block fails instead of
                    // guessing.
                    if (!plyReflectionUtil.TryCompareTo((int)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Integer value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt >= 0);
                }
                else if (t == typeof(float))
                {
                    // Float path for a float first operand. The comparison sign is read the same
                    // way as in the int branch.
                    if (!plyReflectionUtil.TryCompareTo((float)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Float value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt >= 0);
                }
                else
                {
                    // Unsupported first-operand types fail with the same message as a null
                    // operand, so the log alone does not tell the two cases apart.
                    Log(LogType.Error, "Could not compare the values in this way.");
                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                return BlockReturn.OK;
            }
            catch (Exception e)
            {
                Log(LogType.Error, e.Message);
            }

            blockIsValid = false;
            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// Same type dispatch as the other ordering blocks but strict: only a positive comparison
    /// result gives true, so equal operands give false, e.g. 5 &gt; 5 is false.
    /// </summary>
    [plyBlock("Flow", "Comparison", "a > b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if value one is bigger than value two. Returns True if so, else False.")]
    public class IsBiggerComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Any Type", Description = "Value to compare.")]
        public plyValue_Block var1;
        [plyBlockField(">", ShowName = true, ShowValue = true, SubName = "Value B - Any Type", Description = "Value to compare.")]
        public plyValue_Block var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                object var1Obj = var1.RunAndGetValue();
                object var2Obj = var2.RunAndGetValue();

                if (var1Obj == null || var2Obj == null)
                {
                    Log(LogType.Error, "Could not compare the values in this way.");

                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                Type t = var1Obj.GetType();
                Type t2 = var2Obj.GetType();
                int resultInt = 0;

                // Strings compare by text, so "2" > "10" is true because '2' sorts after '1'.
                if (t == typeof(string) || t2 == typeof(string))
                {
                    resultInt = (var1Obj.ToString()).CompareTo(var2Obj.ToString());
                    value = (resultInt > 0);
                }
                else if (t == typeof(int))
                {
                    // An int first operand sends value 2 through TryCompareTo. A failed conversion
                    // logs and fails the block rather than returning false.
                    if (!plyReflectionUtil.TryCompareTo((int)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Integer value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt > 0);
                }
                else if (t == typeof(float))
                {
                    // A float first operand takes this branch whatever the numeric type of value
                    // 2, as long as the helper can compare it.
                    if (!plyReflectionUtil.TryCompareTo((float)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Float value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt > 0);
                }
                else
                {
                    Log(LogType.Error, "Could not compare the values in this way.");
                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                return BlockReturn.OK;
            }
            catch (Exception e)
            {
                Log(LogType.Error, e.Message);
            }

            // Only the exception path arrives here. The other failure paths return inside the try.
            blockIsValid = false;
            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// Strict less-than using the shared type dispatch. Only a negative comparison result gives
    /// true, so equal operands give false, e.g. 3 &lt; 3 is false.
    /// </summary>
    [plyBlock("Flow", "Comparison", "a < b", BlockType.Condition, Order = 10, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), Description = "Check if value one is smaller than value two. Returns True if so, else False.")]
    public class IsSmallerComparison_plyBlock : Bool_Value
    {
        [plyBlockField("A", ShowValue = true, SubName = "Value A - Any Type", Description = "Value to compare.")]
        public plyValue_Block var1;
        [plyBlockField("<", ShowName = true, ShowValue = true, SubName = "Value B - Any Type", Description = "Value to compare.")]
        public plyValue_Block var2;

        public override void Created()
        {
            blockIsValid = (var1 != null && var2 != null);

            if (!blockIsValid)
            {
                Log(LogType.Error, "All values must be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                object var1Obj = var1.RunAndGetValue();
                object var2Obj = var2.RunAndGetValue();

                if (var1Obj == null || var2Obj == null)
                {
                    Log(LogType.Error, "Could not compare the values in this way.");

                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                Type t = var1Obj.GetType();
                Type t2 = var2Obj.GetType();
                int resultInt = 0;

                // Text fallback: 10 < "9" compares "10" with "9" and reports true, because
                // ordering is by characters rather than numeric value.
                if (t == typeof(string) || t2 == typeof(string))
                {
                    resultInt = (var1Obj.ToString()).CompareTo(var2Obj.ToString());
                    value = (resultInt < 0);
                }
                else if (t == typeof(int))
                {
                    // Int branch. A negative helper result means A is less than B, e.g. 2 against
                    // 7 gives a negative result and value true.
                    if (!plyReflectionUtil.TryCompareTo((int)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Integer value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt < 0);
                }
                else if (t == typeof(float))
                {
                    // Float branch. It is chosen only by the first operand's type, so 2.5 against
                    // the integer 3 is compared here.
                    if (!plyReflectionUtil.TryCompareTo((float)var1Obj, var2Obj, out resultInt))
                    {
                        Log(LogType.Error, "Could not convert value 2 to Float value.");

                        blockIsValid = false;
                        return BlockReturn.Error;
                    }

                    value = (resultInt < 0);
                }
                else
                {
                    Log(LogType.Error, "Could not compare the values in this way.");
                    blockIsValid = false;
                    return BlockReturn.Error;
                }

                return BlockReturn.OK;
            }
            catch (Exception e)
            {
                Log(LogType.Error, e.Message);
            }

            // Shared failure tail for caught exceptions: the message is already logged, and the
            // block is marked invalid before returning Error.
            blockIsValid = false;
            return BlockReturn.Error;
        }
    }

    #endregion 
}
