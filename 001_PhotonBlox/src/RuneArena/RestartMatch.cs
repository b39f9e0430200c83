/*
 * State block that prepares the next match. GameManager reshuffles the slots and recipes, empties
 * the choice log and hides the circles, and then the symbol log rows are destroyed.
 */
using brimeNix;
using RuneArena;
using UnityEngine;

namespace RuneArena
{
  [plyBlockAttribute("Rune Arena", "Game Manager", "RestartMatch", BlockType.State, 
    ShowName = "Restart Match",
    Description = "Resets everything for preparing to start the next match")]
  public class RestartMatch : plyBlock
  {
    public RestartMatch()
    {
    }
    
    public override BlockReturn Run (BlockReturn param)
    {
      GameManager.Instance.ResetMe();

      GameManager.Instance.resetSymbolLog();
      
      return BlockReturn.OK;
    }
  }
}
