/*
 * Value block that reports the id of the PhotonNPC component on the owning blox's GameObject.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
    [plyBlockAttribute("Photon", "plyGame", "Get NPC Id", BlockType.Value, ReturnValueType = typeof(Int_Value), ShowName = "Get NPC Id", ReturnValueString = "Return Int", Description = "Returns the NPC ID.")]
    public class PhotonGetNPCId : Int_Value
    { 
        private PhotonNPC npc;

        public override BlockReturn Run(BlockReturn param)
        {
            // The component is looked up only on the first run and is reused from npc after that.
            if (npc == null)
            { 
                npc = owningBlox.GetComponent<PhotonNPC>();
            }
            
            value = npc.id; 

            return param;
        }
    }
}
