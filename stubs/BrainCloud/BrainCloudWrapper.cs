// Stand-in for the brainCloud client library's wrapper (not rebuilt): a plain static entry to the one
// client of this process. Initialize takes no settings, there is no server to configure.
using BrainCloud;

public class BrainCloudWrapper {
	static BrainCloudClient client = new BrainCloudClient();

	public static BrainCloudClient GetBC() {
		return client;
	}

	public static void Initialize() {
		client.Initialize();
	}
}
