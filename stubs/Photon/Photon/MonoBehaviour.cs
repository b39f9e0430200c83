// Stand-in for Photon PUN's Photon.MonoBehaviour (client library, not rebuilt): a script base with its photonView.
namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView {
			get { return PhotonView.Get(this); }
		}
	}
}
