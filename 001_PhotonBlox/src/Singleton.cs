/*
 * Gives a plain class one shared instance, created on first use. GameConfig derives from it, so
 * GameConfig.Instance and Singleton<GameConfig>.Instance reach the same object.
 */
public class Singleton<T> where T : class, new()
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
				mInstance = new T();
			return mInstance;
		}
	}
}
