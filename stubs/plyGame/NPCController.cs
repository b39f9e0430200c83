// Stand-in for plyGame's NPCController (outside library, small working replacement): an NPC's controller with its spawn group and spawn data.
namespace plyGame
{
	public class NPCController : CharacterControllerBase
	{
		public int spawnGroupIdx;
		public object dataObject;

		public object DataObject()
		{
			return dataObject;
		}
	}
}
