// Stand-in for Unity's physics (UnityEngine): plain bodies and colliders, moved by Engine.Frame, no physics engine.
namespace UnityEngine {

	public class Rigidbody2D : Component {
		public float angularVelocity;
		public bool isKinematic;
		internal float rotation;

		public void AddTorque(float torque){ angularVelocity += torque; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		internal Collider2D touching;
	}

	public class Rigidbody : Component {
		internal bool landed;
	}

	public class BoxCollider : Behaviour {}

	public class Collision {}
}
