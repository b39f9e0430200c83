/*
 * Plain plyBlox state block that reads a slot and a choice from its parameter blocks and switches
 * on the matching choice circle through the shared GameManager instance.
 */
using brimeNix;
using RuneArena;
using UnityEngine;

namespace RuneArena
{
  [plyBlockAttribute("Rune Arena", "Game Manager", "ApplyChoicesToCircles", BlockType.State,
    ShowName = "Apply choices to Circles",
    Description = "Returns the next available slot.")]
  public class ApplyChoiceCircles : plyBlock
  {
    [plyBlockField(
      "Slot", 
      ShowName = true, ShowValue = true, 
      EmptyValueName = "0", 
      SubName = "parameters",
      Description = "Slot.")
    ]
    public Int_Value slot;
    
    [plyBlockField(
      "Choice", 
      ShowName = true, ShowValue = true, 
      EmptyValueName = "0", 
      SubName = "parameters",
      Description = "Choice.")
    ]
    public Int_Value choice;

    public ApplyChoiceCircles()
    {
    }

    public override BlockReturn Run (BlockReturn param)
    {
      // Both parameters are evaluated on every run, and the circle index is slot*2+choice, so slot
      // 1 with choice 1 lights circles[3]. An empty field counts as 0.
      GameManager.Instance.ApplyCurrentChoiceCircle(slot == null ? 0 : slot.RunAndGetInt(), choice == null ? 0 : choice.RunAndGetInt());

      return BlockReturn.OK;
    }
  }
}
