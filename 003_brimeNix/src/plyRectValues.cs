/*
 * Names the four parts of a rectangle: its position and size.
 */
namespace brimeNix
{
	public enum plyRectValues
	{
		X, Y, Width, Height
	}
}
