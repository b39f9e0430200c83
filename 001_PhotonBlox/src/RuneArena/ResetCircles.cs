/*
 * State block that hides every choice circle through GameManager, so circles lit by Apply choices
 * to Circles are all switched off again.
 */
using brimeNix;
using RuneArena;
using UnityEngine;

namespace RuneArena
{
  [plyBlockAttribute("Rune Arena", "Game Manager", "ResetCircles", BlockType.State,
    ShowName = "Reset Circles",
    Description = "Resets circles")]
  public class ResetCircles : plyBlock
  {
    public ResetCircles()
    {
    }

    public override BlockReturn Run (BlockReturn param)
    {
      GameManager.Instance.ResetCircles();

      return BlockReturn.OK;
    }
  }
}
