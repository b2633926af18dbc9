// Stand-in for UnityEngine.Rigidbody: keeps velocity; AddForce adds one physics step of force; a non-kinematic body drifts by its velocity each frame (no gravity, no collisions).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }
        internal override void EngineUpdate()
        {
            if (!isKinematic && velocity != Vector3.zero) transform.position += velocity * Time.deltaTime;
        }
    }
}
