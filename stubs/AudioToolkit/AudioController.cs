// Stand-in for the Audio Toolkit's AudioController (outside library, small working replacement): keeps the volume set per audio category.
using System.Collections.Generic;

public class AudioController
{
	public static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
	}
}
