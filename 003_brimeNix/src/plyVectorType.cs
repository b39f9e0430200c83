/*
 * Names the three direction vectors: forward, up and right.
 */
namespace brimeNix
{
	public enum plyVectorType
	{
		Forward, Up, Right
	}
}
