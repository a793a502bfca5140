// Stand-in for Unity's UnityEngine.Time and Application, written from the game's callers; Engine.Step
// advances the clock.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of this frame, scaled; during FixedUpdate it is fixedDeltaTime.</summary>
        public static float deltaTime { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get; internal set; }

        /// <summary>Unscaled seconds since the start.</summary>
        public static float realtimeSinceStartup { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }
    }
}
