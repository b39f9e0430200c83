/*
 * Scans every Photon player whose TagObject is set, skips players whose Actor is dead, and returns
 * the owner ID of a living player's PhotonView, or -1 when nobody is alive.
 */
using brimeNix;
using plyGame;
using RuneArena;
using UnityEngine;

namespace RuneArena
{
  [plyBlockAttribute("Rune Arena", "GamePlay", "Get Winner", BlockType.Value,
    ReturnValueType = typeof(SystemObject_Value),
    ShowName = "Get Winner",
    ReturnValueString = "Return Int",
    Description = "Returns the Photon Player ID of the Winner.")]
  public class GetWinner : Int_Value
  {
    private int counter;
    
    public GetWinner ()
    {
    }

    public override BlockReturn Run(BlockReturn param)
    {
      int WinnerId = -1;
      
      for(int i=0, count=PhotonNetwork.playerList.Length; i <count; i++)
      {
        object tagObject = PhotonNetwork.playerList[i].TagObject;
        if (tagObject != null)
        {
          PhotonView pv = (tagObject as GameObject).GetComponent<PhotonView>();
          Actor actor = (tagObject as GameObject).GetComponent<Actor>();

          if(actor.IsDead()) continue;
          
          // Each living player overwrites the previous result, so with several survivors the ID of
          // the last one in playerList order is returned.
          WinnerId = pv.owner.ID;
        }
      }

      value = WinnerId;
      return param;
    }
  }
}
