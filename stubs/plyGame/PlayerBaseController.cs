// Stand-in for plyGame's PlayerBaseController (outside library, small working replacement): the controller base of player characters.
namespace plyGame
{
	public class PlayerBaseController : CharacterControllerBase
	{
	}
}
