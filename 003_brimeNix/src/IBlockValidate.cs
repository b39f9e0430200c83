/*
 * Implementers answer IsValid with true or false; the test is theirs.
 */
namespace brimeNix
{
	public interface IBlockValidate
	{
		bool IsValid();
	}
}
