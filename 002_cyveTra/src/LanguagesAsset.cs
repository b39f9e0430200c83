/*
 * Declares no members, so it carries only its type and name.
 */
namespace cyveTra
{
	public class LanguagesAsset
	{
	}
}
