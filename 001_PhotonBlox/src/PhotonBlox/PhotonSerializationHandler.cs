/*
 * Runs plyBlox script events whenever Photon serializes this object's PhotonView, passing the
 * stream and message details so scripts can write or read their own state. OnEnable registers the
 * component with the view, and StateChanged, AddEvent and CheckEvents rebuild the event list and
 * disable the component when nothing listens.
 */
using UnityEngine;

namespace PhotonBlox
{
	[AddComponentMenu("")]
	public class PhotonSerializationHandler : brimeNix.plyEventHandler, IPunObservable
	{
		private PhotonView photonView;
		private System.Collections.Generic.List<brimeNix.plyEvent> serializeViewEvents = new System.Collections.Generic.List<brimeNix.plyEvent>();

		private void OnEnable()
		{
			photonView = PhotonView.Get(this);

			if (photonView != null)
			{
				photonView.synchronization = ViewSynchronization.UnreliableOnChange;

				// Being in ObservedComponents is what makes Photon call OnPhotonSerializeView, and
				// the check keeps a re-enable from adding it twice.
				if (!photonView.ObservedComponents.Contains(this))
					photonView.ObservedComponents.Add(this);
			}
			else
				Debug.LogError("Could not found PhotonView on " + gameObject, gameObject);
		}

		public override void StateChanged()
		{
			serializeViewEvents = new System.Collections.Generic.List<brimeNix.plyEvent>();
		}

		public override void AddEvent(brimeNix.plyEvent e)
		{
			serializeViewEvents.Add(e);
		}

		public override void CheckEvents()
		{
			// photonView is set only in OnEnable, so the component stays enabled only once a view
			// has been found and at least one event is registered.
			enabled = serializeViewEvents.Count > 0 && photonView != null;
			serializeViewEvents.TrimExcess();
		}

		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			// Scripts check isWriting or isReading to decide whether to write to or read from the
			// same stream.
			RunEvents(serializeViewEvents, new brimeNix.plyEventArg("isReading", stream.isReading),
										   new brimeNix.plyEventArg("isWriting", stream.isWriting),
										   new brimeNix.plyEventArg("stream", stream),
										   new brimeNix.plyEventArg("view", info.photonView),
										   new brimeNix.plyEventArg("sender", info.sender),
										   new brimeNix.plyEventArg("timeStamp", info.timestamp));
		}
	}
}
