/*
 * The four rotation-limit choices: no limit, or rotate, tilt or roll only.
 */
namespace brimeNix
{
	public enum plyRotationLimit
	{
		None, RotateOnly, TiltOnly, RollOnly
	}
}
