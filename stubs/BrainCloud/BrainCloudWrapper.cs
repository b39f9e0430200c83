// Stand-in for the brainCloud client library's wrapper (not rebuilt): a plain static entry to the one
// client of this process. Initialize takes no settings, there is no server to configure; it makes, once,
// the object kept across scene loads whose Update delivers the client's replies each frame.
using BrainCloud;
using UnityEngine;

public class BrainCloudWrapper {
	static BrainCloudClient client = new BrainCloudClient();
	static Pump pump;

	public static BrainCloudClient GetBC() {
		return client;
	}

	public static void Initialize() {
		client.Initialize();
		if (pump != null) return;
		GameObject go = new GameObject("BrainCloudWrapper");
		Object.DontDestroyOnLoad(go);
		pump = go.AddComponent<Pump>();
	}

	class Pump : MonoBehaviour {
		void Update() {
			client.Update();
		}
	}
}
