using System.Collections.Generic;

// Gets the metadata (for example for Inspector windows)

namespace cyveTra {
	public interface plyMetaDataInterface
	{
		Dictionary<string, plyMetaData> AllMetaData();
		List<plyMetaData> AllMetaDataList();
		plyMetaData GetMetaData(string name);
		object GetMetaDataValue(string name);
		void SetMetaDataValue(string name, object val);
	}
}
