/*
 * State block that rebuilds GameManager's slot order as a fresh random permutation of all slot
 * indices and rewinds it, so Next Available Slot starts again from the first entry.
 */
using brimeNix;
using RuneArena;
using UnityEngine;

namespace RuneArena
{
  [plyBlockAttribute("Rune Arena", "Game Manager", "SuffleSlots", BlockType.State, 
    ShowName = "Shuffle Slots",
    Description = "Shuffle the player slots for getting then in a random way later using the NextAvailableSlot")]
  public class SuffleSlots : plyBlock
  {
        public SuffleSlots()
    {
    }
    
    public override BlockReturn Run (BlockReturn param)
    {
      GameManager.Instance.ResetAvailableSlots();
      return BlockReturn.OK;
    }
  }
}
