// Stand-in for UnityEngine.Time: a fixed step of 1/30 s a frame, so runs repeat exactly.
namespace UnityEngine
{
	public static class Time
	{
		const float Step = 1f / 30f;
		static double t, rt;
		static float scale = 1;
		internal static double timeD { get { return t; } }
		/// <summary>
		/// Always one 1/30 s step times timeScale, whereas Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return Step * scale; } }
		public static float time { get { return (float)t; } }
		public static float realtimeSinceStartup { get { return (float)rt; } }
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; t += (double)Step * scale; rt += Step; }
		internal static void Reset() { t = rt = 0; scale = 1; frameCount = 0; }
	}
}
