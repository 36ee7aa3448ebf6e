// Stand-in for UnityEngine.Collider and BoxCollider: hold their enabled state; no physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}
}
