/*
 * Chooses whether a value is taken in world or local space.
 */
namespace brimeNix
{
	public enum plySpace
	{
		World, Local
	}
}
