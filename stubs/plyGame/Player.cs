// Stand-in for plyGame's Player (outside library, small working replacement): the local player's controller, reachable as Player.Instance.
namespace plyGame
{
	public class Player : PlayerBaseController
	{
		public static Player Instance { get; private set; }

		void Awake()
		{
			Instance = this;
		}
	}
}
