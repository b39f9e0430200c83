// Stand-in for plyGame's actor status (outside library, small working replacement): how an actor stands towards another.
namespace plyGame
{
	public enum ActorStatus
	{
		Neutral,
		Hostile
	}
}
