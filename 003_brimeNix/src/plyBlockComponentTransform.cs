/*
 * Provides blocks that move, rotate, aim and scale a GameObject's Transform, and blocks that read
 * its direction vectors, scale, angles and position. Every Run first resolves the GameObject: an
 * empty target field means the owning plyBlox's object, and a target that evaluates to null logs
 * "Target is invalid." and returns Error. The action blocks validate their required value field in
 * Created and clear stopAllOnError there. The read blocks need no field and write their result
 * into the inherited value. The two look-at blocks share one axis-limiting step, which copies one
 * coordinate of the object's own position into the aim point before calling Transform.LookAt.
 */
using UnityEngine;
using System;

using cyveTra;

namespace brimeNix
{
    /// <summary>
    /// This action block aims a GameObject at a world position given as a Vector3. It can flatten
    /// the aim point on one axis and can take an up hint.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Look at Location", BlockType.Action, Description = "Rotates the object so the forward vector points at the world location. Then it rotates the transform to point its up direction vector in the direction hinted at by the worldUp vector. If you leave out the worldUp field, the function will use the world-y axis. worldUp is only a hint vector. The up vector of the rotation will only match the worldUp vector if the forward direction is perpendicular to worldUp.", Order = 8, ShowIcon = "transform")]
    public class ObjectLookAtLocation_plyBlock : plyBlock
    {
        [plyBlockField("Let", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to affect. You can leave this -self- to affect the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        [plyBlockField("look at", ShowName = true, ShowValue = true, SubName = "LookAt - Vector3", DefaultObject = typeof(Vector3_Value), Description = "The location to look at.")]
        public Vector3_Value location = null;

        /// <summary>
        /// When this field is left empty, Transform.LookAt uses the world y axis as up.
        /// </summary>
        [plyBlockField("relative to", ShowName = true, ShowValue = true, EmptyValueName = "-world-", SubName = "relativeTo - Vector3", Description = "Vector specifying the upward direction. Leave -world- to use world up.")]
        public Vector3_Value worldUp = null;

        /// <summary>
        /// None leaves the aim point as given. Each other option pins one coordinate of it to the
        /// object's own position; see Run.
        /// </summary>
        [plyBlockField("limit to", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", EmptyValueName = "-world-", Description = "Limit the Look At rotation to work around specific axis only.")]
        public plyRotationLimit limit = plyRotationLimit.None;

        public override void Created()
        {
            // Only the transform action blocks in this file clear this flag. The read blocks leave
            // it at its inherited value.
            stopAllOnError = false;
            blockIsValid = (location != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "LookAt field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // Resolving the target before reading location means an invalid target returns Error
            // without evaluating the location block.
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // The location is evaluated on every Run, so a block that runs repeatedly follows
                // a moving point.
                UnityEngine.Vector3 v = location.RunAndGetVector3();

                // v is a struct copy, so pinning a coordinate below changes only the aim point and
                // never the location's source value.
                UnityEngine.Transform t = g.transform;

                // RotateOnly copies the object's own height into the aim point, so the look
                // direction stays level. For example, an object at (0, 2, 0) and a location of (5,
                // 7, 5) give the aim point (5, 2, 5), a purely horizontal direction.
                if (limit == plyRotationLimit.RotateOnly)
                {
                    v.y = t.position.y;
                }
                else if (limit == plyRotationLimit.TiltOnly)
                {
                    v.z = t.position.z;
                }
                else if (limit == plyRotationLimit.RollOnly)
                {
                    v.x = t.position.x;
                }

                if (worldUp != null)
                {
                    // The up hint is evaluated only when the field is set, and then on every Run.
                    UnityEngine.Vector3 wv = worldUp.RunAndGetVector3();

                    // LookAt keeps the forward axis exactly on the aim point and only bends the up
                    // axis toward wv.
                    t.LookAt(v, wv);

                    return BlockReturn.OK;
                }
                else
                {
                    // This single-argument overload uses Vector3.up as the up hint.
                    t.LookAt(v);

                    return BlockReturn.OK;
                }
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// This action block moves a GameObject by a Vector3 offset each time it runs.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Translate (move)", BlockType.Action, Description = "Moves the object in the direction and distance of translation. If relativeTo is set to Self the movement is applied relative to the object's local axes. If relativeTo is World the movement is applied relative to the world coordinate system.", Order = 8, ShowIcon = "transform")]
    public class ObjectTranslate_plyBlock : plyBlock
    {
        [plyBlockField("Translate", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to affect. You can leave this -self- to affect the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        [plyBlockField("relative to", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", SubName = "relativeTo - Space", Description = "World or Local space.")]
        public Space rel = Space.Self;

        [plyBlockField("by", ShowName = true, ShowValue = true, SubName = "Value - Vector3", DefaultObject = typeof(Vector3_Value), Description = "The value to apply.")]
        public Vector3_Value value = null;

        public override void Created()
        {
            stopAllOnError = false;
            blockIsValid = (value != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Value field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // The offset is evaluated on every Run, after the target has been resolved.
                UnityEngine.Vector3 v = value.RunAndGetVector3();

                // Translate adds the offset to the current position, so the offset applies once
                // per Run. Running the block every frame moves the object by v per frame unless v
                // already includes a time factor.
                g.transform.Translate(v, rel);

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// This action block adds a rotation in degrees about one chosen axis to a GameObject.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Rotate", BlockType.Action, Description = @"Applies a rotation to the object around specified axis.", Order = 8, ShowIcon = "transform")]
    public class ObjectRotate_plyBlock : plyBlock
    {
        [plyBlockField("Rotate", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to affect. You can leave this -self- to affect the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        /// <summary>
        /// With Space.Self the angle is applied around the object's own axis, and with Space.World
        /// around the world axis of the same letter.
        /// </summary>
        [plyBlockField("relative to", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", SubName = "relativeTo - Space", Description = "If relativeTo is World the rotation is applied around the world x, y, z axis, else the object's axis.")]
        public Space rel = Space.Self;

        [plyBlockField("by", ShowName = true, ShowValue = true, ShowAfterField = "degrees", SubName = "Angle - Float", DefaultObject = typeof(Float_Value), Description = "Angle (degrees) to apply.")]
        public Float_Value angle = null;

        /// <summary>
        /// Chooses which Euler component receives the angle. Any value other than X or Y falls
        /// through to Z in Run.
        /// </summary>
        [plyBlockField("around", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", SubName = "Axis", Description = "Axis to rotate around.")]
        public plyAxisV3 axis = plyAxisV3.X;

        public override void Created()
        {
            stopAllOnError = false;
            blockIsValid = (angle != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Angle field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // The angle is in degrees and is added to the current rotation rather than
                // replacing it. For example, 90 around Y with Space.Self turns the object a
                // quarter turn about its own up axis on each Run.
                float f = angle.RunAndGetFloat();

                if (axis == plyAxisV3.X)
                {
                    g.transform.Rotate(f, 0, 0, rel);
                }
                else if (axis == plyAxisV3.Y)
                {
                    g.transform.Rotate(0, f, 0, rel);
                }
                else
                {
                    g.transform.Rotate(0, 0, f, rel);
                }

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// This action block aims a GameObject at another GameObject's position, with the same up hint
    /// and axis limiting as Look at Location.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Look at Object", BlockType.Action, Description = "Rotates the object so the forward vector points at the target object. Then it rotates the transform to point its up direction vector in the direction hinted at by the worldUp vector. If you leave out the worldUp field, the function will use the world-y axis. worldUp is only a hint vector. The up vector of the rotation will only match the worldUp vector if the forward direction is perpendicular to worldUp.", Order = 8, ShowIcon = "transform")]
    public class ObjectLookAtObject_plyBlock : plyBlock
    {
        [plyBlockField("Let", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to affect. You can leave this -self- to affect the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        /// <summary>
        /// Despite its name, this field holds a GameObject. Its transform position at Run time is
        /// the aim point.
        /// </summary>
        [plyBlockField("look at", ShowName = true, ShowValue = true, SubName = "LookAt - GameObject", Description = "The GameObject to look at.")]
        public GameObject_Value location = null;

        [plyBlockField("relative to", ShowName = true, ShowValue = true, EmptyValueName = "-world-", SubName = "relativeTo - Vector3", Description = "Vector specifying the upward direction. Leave -world- to use world up.")]
        public Vector3_Value worldUp = null;

        [plyBlockField("limit to", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", EmptyValueName = "-world-", Description = "Limit the Look At rotation to work around specific axis only.")]
        public plyRotationLimit limit = plyRotationLimit.None;

        /// <summary>
        /// Only the object to look at is required here. worldUp and target may stay empty.
        /// </summary>
        public override void Created()
        {
            stopAllOnError = false;
            blockIsValid = (location != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "LookAt field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // The looked-at object is checked separately from the target, so a missing one
                // logs its own message and returns Error without rotating anything.
                UnityEngine.GameObject go = location.RunAndGetGameObject();

                if (go != null)
                {
                    // Vector3 is a struct, so pinning a coordinate below edits this local copy and
                    // leaves the looked-at object's position unchanged.
                    UnityEngine.Vector3 v = go.transform.position;

                    UnityEngine.Transform t = g.transform;

                    // The limiting matches Look at Location: RotateOnly pins y, TiltOnly pins z
                    // and RollOnly pins x to the turning object's own position.
                    if (limit == plyRotationLimit.RotateOnly)
                    {
                        v.y = t.position.y;
                    }
                    else if (limit == plyRotationLimit.TiltOnly)
                    {
                        v.z = t.position.z;
                    }
                    else if (limit == plyRotationLimit.RollOnly)
                    {
                        v.x = t.position.x;
                    }

                    // The worldUp block is evaluated only after both objects have been found
                    // valid.
                    if (worldUp != null)
                    {
                        UnityEngine.Vector3 wv = worldUp.RunAndGetVector3();

                        t.LookAt(v, wv);

                        return BlockReturn.OK;
                    }
                    else
                    {
                        t.LookAt(v);

                        return BlockReturn.OK;
                    }
                }
                else
                {
                    Log(UnityEngine.LogType.Error, "Object to look at is invalid.");
                }
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// This action block turns a GameObject so that its forward, up or right axis points along a
    /// given world-space vector.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Set Vector", BlockType.Action, Description = "Set the Forward, Up or Right Vector of a GameObject in world space.", Order = 8, ShowIcon = "transform")]
    public class SetDirectionVector_plyBlock : plyBlock
    {
        [plyBlockField("Set", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", SubName = "Vector Type", Description = "The kind of Vector to set.")]
        public plyVectorType vec = plyVectorType.Forward;

        [plyBlockField("Vector of", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to set value for. You can leave this -self- to use the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        /// <summary>
        /// Only the direction of this vector is used when it is assigned to a transform axis, so
        /// (0, 0, 5) acts like (0, 0, 1).
        /// </summary>
        [plyBlockField("to", ShowName = true, ShowValue = true, SubName = "Value - Vector3", DefaultObject = typeof(Vector3_Value), Description = "Value to use.")]
        public Vector3_Value value = null;

        public override void Created()
        {
            stopAllOnError = false;
            blockIsValid = (value != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Value field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // The vector is evaluated on every Run, after the target has been resolved.
                UnityEngine.Vector3 v = value.RunAndGetVector3();

                // Assigning forward, up or right replaces the whole rotation so that the chosen
                // local axis points along v. The other two axes are worked out by Unity from that
                // one vector, not kept from the old rotation.
                if (vec == plyVectorType.Forward)
                {
                    g.transform.forward = v;
                }
                else if (vec == plyVectorType.Up)
                {
                    g.transform.up = v;
                }
                else
                {
                    g.transform.right = v;
                }

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// This value block yields one of the target's world-space direction axes.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Get Vector", BlockType.Variable, Description = "Get the Forward, Up or Right Vector of a GameObject in world space. Will return Vector3.zero and print an error if failed.", Order = 8, ReturnValueString = "Return - Vector3",
    ReturnValueType = typeof(Vector3_Value), ShowIcon = "transform", CustomStyle = "plyBlox_VarYellowDark")]
    public class GetDirectionVector_plyBlock : Vector3_Value
    {
        [plyBlockField("Get", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", SubName = "Vector Type", Description = "The kind of Vector to get.")]
        public plyVectorType vec = plyVectorType.Forward;

        [plyBlockField("vector of", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to get value from. You can leave this -self- to use the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        public override void Created()
        {
            // No field is required, since an empty target falls back to the owning object.
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // These axes are derived from the world rotation alone and have unit length, so
                // the object's scale does not change them. For example, an unrotated object gives
                // (0, 0, 1) for forward.
                if (vec == plyVectorType.Forward)
                {
                    value = g.transform.forward;
                }
                else if (vec == plyVectorType.Up)
                {
                    value = g.transform.up;
                }
                else
                {
                    value = g.transform.right;
                }

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    [plyBlockAttribute("Object", "Transform", "Get Scale", BlockType.Variable, Description = "Get the scale of the GameObject. Will return Vector3.zero and print an error if failed.", Order = 8, ReturnValueString = "Return - Vector3",
    ReturnValueType = typeof(Vector3_Value), ShowIcon = "transform", CustomStyle = "plyBlox_VarYellowDark")]
    public class GetPosition_plyBlock : Vector3_Value
    {
        [plyBlockField("Get <b>Local</b> scale of", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to get value from. You can leave this -self- to use the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // This reads localScale, the scale relative to the parent. A child with scale (2,
                // 2, 2) under a parent of scale 3 still yields (2, 2, 2).
                value = g.transform.localScale;

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    [plyBlockAttribute("Object", "Transform", "Get Angles", BlockType.Variable, Description = "Get the euler angles of the GameObject. Will return Vector3.zero and print an error if failed.", Order = 8, ReturnValueString = "Return - Vector3",
    ReturnValueType = typeof(Vector3_Value), ShowIcon = "transform", CustomStyle = "plyBlox_VarYellowDark")]
    public class GetAngles_plyBlock : Vector3_Value
    {
        /// <summary>
        /// World is the default, so a fresh block reports the rotation including all parents.
        /// </summary>
        [plyBlockField("Get", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", SubName = "Space", Description = "Get value in World or Local space?")]
        public plySpace sp = plySpace.World;

        [plyBlockField("angles of", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to get value from. You can leave this -self- to use the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // World angles come from the full rotation, and local ones from the rotation
                // relative to the parent. Unity reports each component in the range 0 to 360, so a
                // turn of -90 about y reads as 270.
                if (sp == plySpace.World)
                {
                    value = g.transform.eulerAngles;
                }
                else
                {
                    value = g.transform.localEulerAngles;
                }

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    [plyBlockAttribute("Object", "Transform", "Get Position", BlockType.Variable, Description = "Get the position of the GameObject. Will return Vector3.zero and print an error if failed.", Order = 8, ReturnValueString = "Return - Vector3",
    ReturnValueType = typeof(Vector3_Value), ShowIcon = "transform", CustomStyle = "plyBlox_VarYellowDark")]
    public class GetScale_plyBlock : Vector3_Value
    {
        [plyBlockField("Get", ShowName = false, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", SubName = "Space", Description = "Get value in World or Local space?")]
        public plySpace sp = plySpace.World;

        [plyBlockField("position of", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to get value from. You can leave this -self- to use the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // World gives the position in the scene. Local gives it relative to the parent,
                // which equals the world position when the object has no parent.
                if (sp == plySpace.World)
                {
                    value = g.transform.position;
                }
                else
                {
                    value = g.transform.localPosition;
                }

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    /// <summary>
    /// This action block overwrites the local scale of a GameObject with a Vector3.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Set Scale", BlockType.Action, Description = "Set the scale of the GameObject.", Order = 8, ShowIcon = "transform")]
    public class SetScale_plyBlock : plyBlock
    {
        [plyBlockField("Set <b>Local</b> scale of", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The GameObject to affect. You can leave this -self- to affect the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        [plyBlockField("to", ShowName = true, ShowValue = true, SubName = "Value - Vector3", DefaultObject = typeof(Vector3_Value), Description = "The value to apply.")]
        public Vector3_Value value = null;

        public override void Created()
        {
            stopAllOnError = false;
            blockIsValid = (value != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Value should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                UnityEngine.Vector3 v = value.RunAndGetVector3();

                // This overwrites localScale rather than multiplying it, so (1, 1, 1) restores the
                // unscaled size relative to the parent, and a 0 component flattens the object on
                // that axis.
                g.transform.localScale = v;

                return BlockReturn.OK;
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }
}
