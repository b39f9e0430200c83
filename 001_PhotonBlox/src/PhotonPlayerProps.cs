/*
 * Reads a Photon player's custom properties by key.
 */
public static class PhotonPlayerProps
{
	public static bool HasProperty(PhotonPlayer player, string key)
	{
		return player.customProperties.ContainsKey(key);
	}

	public static object GetProperty(PhotonPlayer player, string key)
	{
		return player.customProperties[key];
	}
}
