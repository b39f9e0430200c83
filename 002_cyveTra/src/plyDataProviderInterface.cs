namespace cyveTra {
	// gets the data to be displayed in the inspector panel
	public interface plyDataProviderInterface
	{
		object DataProvider_GetValue(string[] nfo);

		void DataProvider_SetValue(string[] nfo, object value);

		void DataProvider_Callback(string[] nfo);
	}
}
