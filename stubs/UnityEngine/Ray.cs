// Stand-in for the Unity engine: UnityEngine.Ray.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            float m = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            m_Direction = m > 1e-6f ? new Vector3(direction.x / m, direction.y / m, direction.z / m) : new Vector3(0f, 0f, 0f);
        }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        /// <summary>
        /// Stored as given in this stub, while Unity normalizes a direction assigned after
        /// construction; GetPoint then scales by that length.
        /// </summary>
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value; } }
        public Vector3 GetPoint(float distance)
        {
            return new Vector3(m_Origin.x + m_Direction.x * distance, m_Origin.y + m_Direction.y * distance, m_Origin.z + m_Direction.z * distance);
        }
        public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
    }
}
