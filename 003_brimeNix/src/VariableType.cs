/*
 * The kinds of value a plyVar holds; encoded variables store the kind's number.
 */
namespace brimeNix
{
	public enum VariableType
	{
		Int,
		Float,
		Bool,
		String,
		Vector2,
		Vector3,
		Color,
		Rect,
		GameObject,
		Component,
		UnityObject,
		SystemObject,
		plyBlox
	}
}
