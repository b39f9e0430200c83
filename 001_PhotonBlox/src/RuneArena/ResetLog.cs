/*
 * State block that destroys every on-screen symbol row and empties the recorded choice arrays. It
 * leaves the slot order, the recipe order and the circles as they are.
 */
using brimeNix;
using RuneArena;
using UnityEngine;

namespace RuneArena
{
  [plyBlockAttribute("Rune Arena", "Game Manager", "ResetLog", BlockType.State,
    ShowName = "Reset Log",
    Description = "Resets the log of the choices made by the players")]
  public class ResetLog : plyBlock
  {
    public ResetLog()
    {
    }

    public override BlockReturn Run (BlockReturn param)
    {
      //clean symbols for future matches
      GameManager.Instance.resetSymbolLog();
      
      //clean choices logs
      GameManager.Instance.choicesLog.Clear();

      return BlockReturn.OK;
    }
  }
}
