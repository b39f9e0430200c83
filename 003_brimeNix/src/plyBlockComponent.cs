/*
 * Defines blocks that act on the components and child objects of a GameObject. One adds a
 * component found by type name, one switches a component on or off, and two return a child object
 * as their value. Each block checks its required fields once in Created and stores the result in
 * blockIsValid, then does its work in Run and answers BlockReturn.OK or BlockReturn.Error. An
 * unset target field means the block works on the plyBlox it belongs to. The value-returning
 * blocks put their result in the inherited value field rather than returning it.
 */
using UnityEngine;
using System;

namespace brimeNix
{
    /// <summary>
    /// This action block resolves a GameObject, adds the component type named by typeName to it,
    /// and can pass the new component to a variable.
    /// </summary>
    [plyBlockAttribute("Object", "Component", "Add Component", BlockType.Action, Description = "Add the Component type to a GameObject. Can save a reference to the created component to a local, temp or global variable.", Order = 11)]
    public class AddComponent_plyBlock : plyBlock
    {
        [plyBlockField("to", SubName = "Target - GameObject", ShowName = true, ShowValue = true, EmptyValueName = "-self-", Description = "The GameObject to add the Component to.")]
        public GameObject_Value target = null;

        [plyBlockField("Add", SubName = "Component Type - String", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "The Type of the component to add.")]
        public string typeName = "ComponentName";

        [plyBlockField("and set", SubName = "Variable", ShowName = true, ShowValue = true, Description = "The variable to set with a reference to the created component. Leave -null- if you do not want to use this.")]
        public plyVar_Value saveIn = null;

        public override void Created()
        {
            blockIsValid = (!string.IsNullOrEmpty(typeName));
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Component Type and Target should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // A null target field, not a null result, selects the owning plyBlox's GameObject. If
            // a target block is set but yields null, the "Target is invalid." branch runs instead.
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // The type is resolved here and not in Created, so the lookup happens each time
                // the block runs and each run adds another component.
                UnityEngine.Component c = g.AddComponent(cyveTra.plyReflectionUtil.FindType(typeName));
                if (c != null)
                {
                    // saveIn is optional. When it is unset, or resolves to no variable, the
                    // component is still added and the block still returns OK.
                    plyVar v = (saveIn == null) ? null : saveIn.RunAndGetVariable();
                    if (v != null)
                    {
                        v.SetValue(c);
                    }

                    return BlockReturn.OK;
                }
                else
                {
                    Log(UnityEngine.LogType.Error, "Could not add the component type.");
                }
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    [plyBlockAttribute("Object", "Component", "EnDisable Component", BlockType.Action, Description = "Enable or Disable a Component (Behaviour).", Order = 11)]
    public class EnDisableComponent_plyBlock : plyBlock
    {
        /// <summary>
        /// Enable is 0, so a freshly created block enables its target unless State is changed.
        /// </summary>
        public enum State { Enable = 0, Disable }

        [plyBlockField("State", SubName = "State", ShowValue = true, Description = "Enable or Disable the Object.")]
        public State st = State.Enable;

        [plyBlockField("Target", SubName = "Target - Component", ShowValue = true, EmptyValueName = "-self-plyBlox-", Description = "The Target Component.")]
        public Component_Value target = null;

        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // With no target, the owning plyBlox component itself is switched on or off, not its
            // GameObject.
            UnityEngine.Component c = (target == null) ? owningBlox : target.RunAndGetComponent();

            if (c != null)
            {
                // The helper's boolean says whether it could toggle this component type. On false,
                // the runtime type name goes into the error log and the block falls through to
                // return Error.
                if (cyveTra.plyUtil.EnDisableComponent(c, (st == State.Enable)))
                    return BlockReturn.OK;
                else
                    Log(LogType.Error, "This Block does not know how to Enabled/ Disabled the target component type [" + c.GetType() + "]");
            }
            else
            {
                Log(LogType.Error, "The Target is invalid.");
            }

            return BlockReturn.Error;
        }

    }

    /// <summary>
    /// This value block returns, on success, the GameObject of the child at the given index in
    /// hierarchy order, counting from 0.
    /// </summary>
    [plyBlockAttribute("Object", "Object", "Get Child", BlockType.Variable, Description = "Get and return the child object of the GameObject by index. Count (index) starts at 0.", Order = 10, ReturnValueString = "Return - GameObject",
    ReturnValueType = typeof(GameObject_Value), ShowIcon = "object", CustomStyle = "plyBlox_VarYellowDark")]
    public class GetObjectChild_plyBlock : GameObject_Value
    {
        [plyBlockField("Get child", ShowName = true, ShowValue = true, SubName = "Index - Integer", DefaultObject = typeof(Int_Value), Description = "Index of child object to get.")]
        public Int_Value index = null;

        [plyBlockField("in", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        public override void Created()
        {
            // Only index is required. The target may stay empty and fall back to the owning
            // object.
            blockIsValid = (index != null);
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Index field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // The index is evaluated after the target and on every Run, so a variable-driven
                // index can change between runs.
                int iIndex = index.RunAndGetInt();

                // Bounds are checked before GetChild is called. With three children, indices 0, 1
                // and 2 succeed, while -1 or 3 give null and lead to the error log and an Error
                // result.
                UnityEngine.Transform child = (iIndex >= 0 && iIndex < g.transform.childCount) ? g.transform.GetChild(iIndex) : null;

                if (child != null)
                {
                    value = child.gameObject;
                    return BlockReturn.OK;
                }
                else
                {
                    Log(LogType.Error, "Could not get the child object at index: " + iIndex);
                }
            }
            else
            {
                Log(LogType.Error, "Target is invalid.");
            }

            return BlockReturn.Error;
        }
    }

    [plyBlockAttribute("Object", "Object", "Find Child", BlockType.Variable, Description = "Find and return the named Child of the GameObject. If no child with name can be found, null is returned. If name contains a '/' character it will traverse the hierarchy like a path name.", Order = 10, ReturnValueString = "Return - GameObject",
    ReturnValueType = typeof(GameObject_Value), ShowIcon = "object", CustomStyle = "plyBlox_VarYellowDark")]
    public class FindObjectChildByName_plyBlock : GameObject_Value
    {
        [plyBlockField("Find", ShowName = true, ShowValue = true, SubName = "Name - String", CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of child object to find.")]
        public string name = "ObjectName";

        [plyBlockField("in", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject", Description = "The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        public override void Created()
        {
            blockIsValid = (!string.IsNullOrEmpty(name));
            if (!blockIsValid)
            {
                Log(UnityEngine.LogType.Error, "Name field should be set.");
            }
        }

        public override BlockReturn Run(BlockReturn param)
        {
            UnityEngine.GameObject g = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();

            if (g != null)
            {
                // Transform.Find searches the direct children by name. A name with '/' separators
                // walks down one hierarchy level per segment.
                UnityEngine.Transform child = g.transform.Find(name);

                if (child != null)
                {
                    value = child.gameObject;
                    return BlockReturn.OK;
                }
                else
                {
                    // A missing child is not a block failure. value is cleared to null and OK is
                    // returned so later blocks can test for null, although an error is still
                    // logged.
                    value = null;
                    Log(UnityEngine.LogType.Error, "Could not find the child object.");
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
}
