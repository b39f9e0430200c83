// Stand-in for plyGame's plyGameObjectIdentifyingType (outside library, small working replacement): how a lookup names its object.
namespace plyGame
{
	public enum plyGameObjectIdentifyingType
	{
		ID
	}
}
