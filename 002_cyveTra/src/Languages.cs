/*
 * One shared Languages object, made on the first Instance read, holds the active language name
 * that SetActiveLanguage sets.
 */
namespace cyveTra
{
	public class Languages
	{
		private static Languages _instance;
		public static Languages Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = new Languages();
				}

				return _instance;
			}
		}

		public string activeLanguage { get; private set; }

		public void SetActiveLanguage(string name)
		{
			activeLanguage = name;
		}
	}
}
