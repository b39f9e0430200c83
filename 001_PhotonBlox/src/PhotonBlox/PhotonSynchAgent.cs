/*
 * Synchronizes a navigating object's destination through the Photon stream held by the owning
 * plyBlox event. The writing side sends the agent's destination only when it differs from the last
 * one sent, and null in its place otherwise, so the reading side always reads one value. The
 * reading side sets the object's position directly on the first update or while the actor is dead,
 * and otherwise asks the character controller to move there.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox {
	[plyBlockAttribute("Photon","Serialize","Synch Agent",BlockType.Action,ShowName="Serialize Agent Position",Description="Serialize the position of a nav mesh agent.\n\nThe object needs to have CharacterController and NavMeshAgent components in order for this to work.", Order=50)]
	public class PhotonSynchAgent : plyBlock{

		private UnityEngine.NavMeshAgent agent ;
		/// <summary>
		/// Starts as the zero vector, so a zero destination is not written until a different one
		/// has been (null is written in its place).
		/// </summary>
		private Vector3 lastDestination ;
		private plyGame.CharacterControllerBase	controller ;
		private plyGame.Actor actor ;
		/// <summary>
		/// Cleared after the first received position is applied.
		/// </summary>
		private bool firstTime = true ;

		public PhotonSynchAgent(){}

		public override void Created() {
			blockIsValid = true;
		}

		public override void Initialise() {
		}
  
		public override brimeNix.BlockReturn Run(brimeNix.BlockReturn param) {
			// Each component is fetched once and cached; one that is missing stays null and is
			// looked up again on the next run.
			if(agent == null){
				agent = owningBlox.GetComponent<UnityEngine.NavMeshAgent>() ;
			}
			if(controller == null){
				controller = owningBlox.GetComponent<plyGame.CharacterControllerBase>() ;
			}
			if(actor == null){
				actor = owningBlox.GetComponent<plyGame.Actor>() ;
			}

			PhotonStream stream = owningEvent.GetTempVarValue("stream") as PhotonStream ;
			if(stream.isWriting){		
				// Sending only on change keeps traffic down.
				if(lastDestination != agent.destination){
					stream.SendNext(agent.destination);
					lastDestination = agent.destination ;
				}else{
					stream.SendNext(null);
				}
			}else{
				object recData = stream.ReceiveNext() ;
				// The cast below runs only after the received object is confirmed to be a Vector3.
				if(recData is Vector3){
					/* ************************************************************
					 * 
					 * CAREFUL!!! This is a problem from a speed point of view.
					 * We can keep the warping down by using the network rate.  
					 * But use of it may mean other work arounds have to be used.
					 * 
					 * ************************************************************
					 * 
					 */
					if(firstTime || (actor != null && actor.IsDead())){
						firstTime = false ;
						owningBlox.transform.position = (Vector3)recData ;
					}else{
						controller.RequestMoveTo((Vector3)recData, false) ;
					}
				}
			}
	      	return BlockReturn.Continue ;
	    }
	}
}
