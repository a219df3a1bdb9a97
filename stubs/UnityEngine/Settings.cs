// Stand-in for Unity's global settings: Screen, Cursor, Application, QualitySettings, RenderSettings and
// GraphicsSettings, with their enums. Plain state; nothing is displayed. Engine.Reset puts the defaults back.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen;
        /// <summary>The modes the display offers and its current mode; the host may set them to stand for another monitor.</summary>
        public static Resolution[] resolutions;
        /// <summary>
        /// A writable field here; in Unity, currentResolution is a read-only property that reports
        /// the display's actual mode.
        /// </summary>
        public static Resolution currentResolution;
        static Screen() => Reset();

        internal static void Reset()
        {
            width = 1920; height = 1080; fullScreen = true;
            resolutions = new[] { Mode(1280, 720), Mode(1600, 900), Mode(1920, 1080) };
            currentResolution = Mode(1920, 1080);
        }

        static Resolution Mode(int w, int h, int hz = 60) => new Resolution { width = w, height = h, refreshRate = hz };

        /// <summary>Takes effect at once; in fullscreen the display's current mode follows.</summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            // Width and height change during this call, whereas in Unity a resolution switch
            // happens only after the current frame has finished.
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
            if (fullscreen) currentResolution = Mode(width, height, preferredRefreshRate > 0 ? preferredRefreshRate : currentResolution.refreshRate);
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible;
        public static CursorLockMode lockState;
        static Cursor() => Reset();
        internal static void Reset() { visible = true; lockState = CursorLockMode.None; }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool runInBackground;
        static Application() => Reset();
        internal static void Reset() { targetFrameRate = -1; runInBackground = false; }
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class QualitySettings
    {
        public static int vSyncCount, maxQueuedFrames, masterTextureLimit, antiAliasing, particleRaycastBudget, asyncUploadBufferSize, asyncUploadTimeSlice;
        public static AnisotropicFiltering anisotropicFiltering;
        public static float lodBias;
        public static bool softParticles, realtimeReflectionProbes;
        static QualitySettings() => Reset();

        internal static void Reset()
        {
            vSyncCount = 1; maxQueuedFrames = 2; masterTextureLimit = 0; antiAliasing = 0; particleRaycastBudget = 256;
            asyncUploadBufferSize = 16; asyncUploadTimeSlice = 2; anisotropicFiltering = AnisotropicFiltering.Enable;
            lodBias = 1f; softParticles = false; realtimeReflectionProbes = true;
        }
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode;
        public static float fogDensity, fogStartDistance, fogEndDistance, ambientIntensity;
        public static Color ambientLight;
        public static Material skybox;
        static RenderSettings() => Reset();

        internal static void Reset()
        {
            fog = false; fogMode = FogMode.ExponentialSquared; fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f;
            ambientIntensity = 1f; ambientLight = new Color(0.2f, 0.2f, 0.2f); skybox = null;
        }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Empty and concrete here; Unity's RenderPipelineAsset is abstract, and its subclasses must
    /// create the pipeline.
    /// </summary>
    public class RenderPipelineAsset : ScriptableObject { }

    public static class GraphicsSettings
    {
        public static RenderPipelineAsset renderPipelineAsset;
    }

    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
