/*
 * Names the X and Y components of a two-dimensional vector.
 */
namespace brimeNix
{
	public enum plyAxisV2
	{
		X, Y
	}
}
