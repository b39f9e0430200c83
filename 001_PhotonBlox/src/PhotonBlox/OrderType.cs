/*
 * The kinds of order that PhotonCrowdManager batches and sends to the other clients. Each is sent
 * as its int value, which is the key of its group in the orders Hashtable.
 */
namespace PhotonBlox
{
	public enum OrderType
	{
		Move,
		Attribute,
		Target,
		Death,
		Restore,
		Skill
	}
}
