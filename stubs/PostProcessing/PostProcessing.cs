// Stand-in for UnityEngine.Rendering.PostProcessing (PostProcessing v2): profiles, layers and the bloom, vignette and
// colour grading settings with their float parameters. Plain state.
namespace UnityEngine.Rendering.PostProcessing
{
    public class FloatParameter
    {
        public float value;
        public bool overrideState;
    }

    /// <summary>
    /// An empty body in this stub; the library's PostProcessLayer holds the camera's volume,
    /// antialiasing and fog settings.
    /// </summary>
    public class PostProcessLayer : MonoBehaviour { }

    public class PostProcessProfile : ScriptableObject
    {
        public Il2CppSystem.Collections.Generic.List<PostProcessEffectSettings> settings = new();
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
        public bool active = true;
    }

    public class Bloom : PostProcessEffectSettings
    {
        public FloatParameter intensity = new(), threshold = new() { value = 1f }, clamp = new() { value = 65472f }, dirtIntensity = new();
    }

    public class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new();
    }

    public class ColorGrading : PostProcessEffectSettings
    {
        public FloatParameter postExposure = new(), contrast = new(), saturation = new(), hueShift = new();
    }
}
