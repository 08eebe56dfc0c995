// Stand-in for the Unity engine: UnityEngine.Rigidbody2D.

namespace UnityEngine
{
    /// <summary>
    /// Forces, torque and Sleep do nothing here, IsSleeping is always false and IsAwake always
    /// true, and rotation is a stored number not tied to the transform as in Unity.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public bool fixedAngle { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public Vector2 position
        {
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
            set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
        }
        public float rotation { get; set; }
        public void MovePosition(Vector2 position) { this.position = position; }
        public void MoveRotation(float angle) { rotation = angle; }
        public void AddForce(Vector2 force) { }
        public void AddForce(Vector2 force, ForceMode2D mode) { }
        public void AddTorque(float torque) { }
        public void AddTorque(float torque, ForceMode2D mode) { }
        public void Sleep() { }
        public void WakeUp() { }
        public bool IsSleeping() { return false; }
        public bool IsAwake() { return true; }
    }
}
