/*
 * A plyBlox boolean block that says whether this client controls a target's PhotonView.
 * RunAndGetValue and Run take the same path. Each resolves the target, falling back to the owning
 * blox's object, and looks up a PhotonCharacter once per target. It then answers with the view's
 * isMine. When there is no view but the character uses the crowd manager, it answers with whether
 * this client is the master client. Only RunAndGetValue first returns true outright when offline,
 * disconnected or outside a room.
 */
using brimeNix;
using UnityEngine;

namespace PhotonBlox
{
	[plyBlock("Photon", "Photon View", "Is Mine", BlockType.Event, ReturnValueType=typeof(brimeNix.Bool_Value), ShowName = "PhotonView", Description = "True if the PhotonView is 'mine' and can be controlled by this client. If the target is using the Crowd Manager System this will return true only if the owner is the master client.", ReturnValueString = "Return Boolean")]
	public class PhotonViewIsMine : Bool_Value
	{
		[plyBlockField("Target", ShowValue=true, ShowName=false, ShowAfterField="is mine", EmptyValueName="-this-", Description = "The target from the photonView is get.")]
		public GameObject_Value go;

	    /// <summary>
	    /// Holds the PhotonCharacter found on the resolved target. fetchedFrom keeps later calls
	    /// from looking it up again until the target changes.
	    /// </summary>
	    private PhotonCharacter ch;
	    private GameObject fetchedFrom;


        public override object RunAndGetValue()
		{
		    // Without a live room there is no other client to share control with, so every object
		    // counts as controlled locally.
		    if (PhotonNetwork.offlineMode || PhotonNetwork.connectionState == ConnectionState.Disconnected || !PhotonNetwork.inRoom)
		    {
		        return true;
		    }


		    var go_ = (go == null ? owningBlox.gameObject : go.RunAndGetGameObject());

            // A target block that yields null falls back to the owning blox's object, the same as
            // an empty target field.
            if (go_ == null)
            {
                go_ = owningBlox.gameObject;
            }

            if (go_ == null)
            {
                Debug.LogError("Could not get PhotonView from this gamObject", owningBlox.gameObject);
                return BlockReturn.Error;
            }

            if (fetchedFrom != go_)
            {
                ch = go_.GetComponent<PhotonCharacter>();
                fetchedFrom = go_;
            }


		    var photonView = PhotonView.Get(go_);

            // A crowd-managed character may have no view of its own. The master client is then
            // treated as its controller.
            if (photonView == null && ch != null && ch.useCrowdManager)
		    {
		        return PhotonNetwork.isMasterClient;
		    }


		    if (photonView == null)
            {
                Debug.LogError( "Could not a PhotonView on this gamObject", owningBlox.gameObject);
                return BlockReturn.Error;
            }

            return photonView.isMine;
        }


        /// <summary>
        /// Does the same checks as RunAndGetValue but stores the answer in value and returns True.
        /// It has no offline shortcut, so offline it depends on the view's own isMine.
        /// </summary>
        public override BlockReturn Run(BlockReturn param)
        {
            var go_ = (go == null ? owningBlox.gameObject : go.RunAndGetGameObject());

            if (go_ == null)
            {
                go_ = owningBlox.gameObject;
            }

            if (go_ == null)
            {
                Debug.LogError("Could not get PhotonView from this gamObject", owningBlox.gameObject);
                return BlockReturn.Error;
            }

            if (fetchedFrom != go_)
            {
                ch = go_.GetComponent<PhotonCharacter>();
                fetchedFrom = go_;
            }

            var photonView = PhotonView.Get(go_);

            if (photonView == null && ch != null && ch.useCrowdManager)
            {
                value = PhotonNetwork.isMasterClient;
                return BlockReturn.True;
            }


            if (photonView == null)
            {
                Debug.LogError("Could not find a PhotonView on this gamObject: " + owningBlox.gameObject, owningBlox.gameObject);
                return BlockReturn.Error;
            }
            

            value = photonView.isMine;
            return BlockReturn.True;
        }
    }
}
