/*
 * Names the X, Y and Z components of a three-dimensional vector.
 */
namespace brimeNix
{
	public enum plyAxisV3
	{
		X, Y, Z
	}
}
