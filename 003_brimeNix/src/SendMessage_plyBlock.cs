/*
 * Calls a named method on the components of a single GameObject through Unity's SendMessage,
 * without reaching children or parents, optionally passing one value. Created requires a method
 * name. Run resolves the target, evaluates the value, sends the message, and maps the outcome to
 * OK or Error.
 */
using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// SendMessage_plyBlock
    /// 
    /// This block should send a message to a target.
    /// </summary>
    [plyBlockAttribute("Flow", "System", "Send Message"
        , BlockType.Action, Order = 0
        , Description = "Calls the named method on every Component in the GameObject. Note that messages will not be sent to inactive objects.")]
    public class SendMessage_plyBlock : plyBlock
    {
        #region Editor fields

        [plyBlockField("Call", SubName = "Method Name - String", ShowName = true, CustomValueStyle = "plyBlox_BoldLabel", ShowValue = true
            , Description = "Name of the method to call.")]
        public string method = "methodName";

        /// <summary>
        /// Null means the GameObject that owns this blox.
        /// </summary>
        [plyBlockField("in", SubName = "Target - GameObject", EmptyValueName = "-self-", ShowName = true, ShowValue = true, Description = "The GameObject to send the call to.")]
        public GameObject_Value target = null;

        /// <summary>
        /// Null uses the parameterless overload. A set block that returns null still sends null as
        /// the argument.
        /// </summary>
        [plyBlockField("with param", SubName = "Param - Any", ShowName = true, ShowValue = true, Description = "The parameter (value) to send along. Leave -null- if not used.")]
        public plyValue_Block val = null;
        #endregion

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = !string.IsNullOrEmpty(method);
            if (!blockIsValid) Log(LogType.Error, "Method Name must be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
                if (obj != null)
                {
                    if (val != null)
                    {
                        object v = val.RunAndGetValue();
                        // With DontRequireReceiver a missing method is ignored silently, so a
                        // misspelled method name still returns OK.
                        obj.SendMessage(method, v, SendMessageOptions.DontRequireReceiver);
                    }
                    else obj.SendMessage(method, SendMessageOptions.DontRequireReceiver);

                    return BlockReturn.OK;
                }

                // Only a null target reaches here. It and any exception caught below both end at
                // the Error return.
                Log(LogType.Error, "The Target is not a valid GameObject.");
            }
            catch (System.Exception e)
            {
                Log(LogType.Error, e.Message);
            }

            return BlockReturn.Error;
        }
    }
}
