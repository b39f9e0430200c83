/*
 * Provides value blocks that split a Rect, Vector2 or Vector3 into single float components, plus
 * blocks that yield PI and convert radians to degrees. Each block with an input checks that input
 * once in Created. In Run it evaluates the input and writes the chosen float into the inherited
 * value before returning OK. None of the Run methods shown here returns Error.
 */
using brimeNix;
using System;

namespace brimeNix
{
    [plyBlockAttribute("Math", "Rect", "Rect to XYWH", BlockType.Variable, Description = "Get the X, Y, Width, or Height value of a Rectangle.", ReturnValueString = "Return - Float",
    ReturnValueType = typeof(Float_Value), Order = 22, CustomStyle = "plyBlox_VarYellowDark")]
    public class Rect_XYWH_plyBlock : Float_Value
    {
        [plyBlockField("Get", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
        public plyRectValues axis = plyRectValues.X;

        [plyBlockField("from", ShowName = true, ShowValue = true, SubName = "Target - Rect", DefaultObject = typeof(Rect_Value), Description = "")]
        public Rect_Value target = null;

        public override void Created()
        {
            // The source Rect block is required because Run calls it without a null check.
            blockIsValid = (target != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Target field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // The Rect is evaluated once per Run, and only one of its four fields is copied out.
            UnityEngine.Rect r = target.RunAndGetRect();

            // For example, a Rect at (10, 20) with size 100 by 50 gives 10 for X, 20 for Y, 100
            // for Width and 50 for Height. If axis holds none of these four values, value keeps
            // what it held before.
            if (axis == plyRectValues.X)
            {
                value = r.x;
            }
            else if (axis == plyRectValues.Y)
            {
                value = r.y;
            }
            else if (axis == plyRectValues.Width)
            {
                value = r.width;
            }
            else if (axis == plyRectValues.Height)
            {
                value = r.height;
            }

            return BlockReturn.OK;
        }

    }

    [plyBlockAttribute("Math", "Vector2", "Vector2 to XY", BlockType.Variable, Description = "Get the X or Y value of a Vector2.", ReturnValueString = "Return - Float",
    ReturnValueType = typeof(Float_Value), Order = 21, CustomStyle = "plyBlox_VarYellowDark")]
    public class Vector3_XY_plyBlock : Float_Value
    {
        [plyBlockField("Get", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
        public plyAxisV2 axis = plyAxisV2.X;

        [plyBlockField("from", ShowName = true, ShowValue = true, SubName = "Target - Vector2", DefaultObject = typeof(Vector2_Value), Description = "")]
        public Vector2_Value target = null;

        public override void Created()
        {
            blockIsValid = (target != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Target field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // The input is a Vector2, so only X and Y exist. For example, (3, 4) gives 3 for X and
            // 4 for Y.
            UnityEngine.Vector2 v = target.RunAndGetVector2();

            if (axis == plyAxisV2.X)
            {
                value = v.x;
            }
            else if (axis == plyAxisV2.Y)
            {
                value = v.y;
            }

            return BlockReturn.OK;
        }
    }

    [plyBlockAttribute("Math", "Vector3", "Vector3 to XYZ", BlockType.Variable, Description = "Get the X, Y, or Z value of a Vector 3.", ReturnValueString = "Return - Float",
    ReturnValueType = typeof(Float_Value), Order = 20, CustomStyle = "plyBlox_VarYellowDark")]
    public class Vector3_XYZ_plyBlock : Float_Value
    {
        [plyBlockField("Get", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
        public plyAxisV3 axis = plyAxisV3.X;

        [plyBlockField("from", ShowName = true, ShowValue = true, SubName = "Value - Vector3", DefaultObject = typeof(Vector3_Value), Description = "")]
        public Vector3_Value target = null;

        public override void Created()
        {
            // The Vector3 source is required because Run calls it directly.
            blockIsValid = (target != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Target field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.Vector3 v = target.RunAndGetVector3();

            // For example, (1, 2, 3) gives 1, 2 or 3 for X, Y or Z. An axis value outside these
            // three leaves value unchanged.
            if (axis == plyAxisV3.X)
            {
                value = v.x;
            }
            else if (axis == plyAxisV3.Y)
            {
                value = v.y;
            }
            else if (axis == plyAxisV3.Z)
            {
                value = v.z;
            }

            return BlockReturn.OK;
        }
    }

    [plyBlockAttribute("Math", "MathF", "PI", BlockType.Variable, Description = ".14159265358979...", ReturnValueString = "Return - Float",
    ReturnValueType = typeof(Float_Value), Order = 10, ShowName = "PI")]
    public class Mathf_Pi_plyBlock : Float_Value
    {
        public override void Created()
        {
            // The constant is written once, at creation, and this class overrides no Run, so every
            // use reads the same float from value.
            value = UnityEngine.Mathf.PI;
            blockIsValid = true;
        }
    }

    [plyBlockAttribute("Math", "MathF", "Rad2Deg", BlockType.Variable, Description = "Returns the value converted from Radians to Degrees.", ReturnValueString = "Return - Float",
    ReturnValueType = typeof(Float_Value), Order = 10, CustomStyle = "plyBlox_VarYellowDark")]
    public class Mathf_Rad2Deg_plyBlock : Float_Value
    {
        [plyBlockField("Rad2Deg", ShowName = true, ShowValue = true, SubName = "Value - Float", DefaultObject = typeof(Float_Value), Description = "")]
        public Float_Value a = null;

        public override void Created()
        {
            // The input must be set because Run evaluates it without a null check.
            blockIsValid = (a != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Radians field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // This multiplies by Mathf.Rad2Deg, 180 divided by PI or about 57.2958. An input of
            // PI/2, about 1.5708, gives 90, and the input is read again on every Run.
            value = UnityEngine.Mathf.Rad2Deg * a.RunAndGetFloat();
            return BlockReturn.OK;
        }
    }
}
