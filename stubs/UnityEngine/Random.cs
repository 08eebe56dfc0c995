// Stand-in for the Unity engine: UnityEngine.Random.
namespace UnityEngine
{
    public sealed class Random
    {
        static System.Random rng = new System.Random();

        public static int seed { set { InitState(value); } get { return 0; } }
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>
        /// Never 1 in this stub, because NextDouble stays below 1; Unity's value includes both 0
        /// and 1.
        /// </summary>
        public static float value { get { return (float)rng.NextDouble(); } }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return rng.Next(min, max);
        }
        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = rng.NextDouble() * System.Math.PI * 2.0, r = System.Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
            }
        }
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v = onUnitSphere; float r = (float)System.Math.Pow(rng.NextDouble(), 1.0 / 3.0);
                return new Vector3(v.x * r, v.y * r, v.z * r);
            }
        }
        public static Vector3 onUnitSphere
        {
            get
            {
                double z = rng.NextDouble() * 2.0 - 1.0, a = rng.NextDouble() * System.Math.PI * 2.0, r = System.Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)), (float)z);
            }
        }
        public static Quaternion rotation { get { return Transform.FromEuler(new Vector3(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f))); } }
        /// <summary>
        /// Picks red, green and blue at random directly, unlike Unity, which draws hue, saturation
        /// and value and converts them to a colour.
        /// </summary>
        public static Color ColorHSV() { return new Color(value, value, value, 1f); }
    }
}
