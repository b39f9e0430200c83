// Stand-in for the Unity engine's Collider, CharacterController and legacy NavMeshAgent (host program, not rebuilt): no physics or navigation runs; state is stored.
namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class CharacterController : Collider
	{
		// setters: stand-in, host sets state
		public Vector3 velocity { get; set; }
		public bool isGrounded { get; set; }
	}

	public sealed class NavMeshAgent : Behaviour
	{
		public Vector3 destination { get; set; }
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
	}

	public enum ObstacleAvoidanceType
	{
		NoObstacleAvoidance = 0,
		HighQualityObstacleAvoidance = 4
	}
}
