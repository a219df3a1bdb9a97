// Stand-in for the volume framework in UnityEngine.Rendering: Volume, VolumeProfile, VolumeComponent and the parameters.
// A clamped or min parameter's value setter keeps the value in bounds; m_Value is the raw field behind it.
using UnityEngine;

namespace UnityEngine.Rendering
{
    public class Volume : MonoBehaviour
    {
        /// <summary>
        /// Only sharedProfile is kept. Unity's Volume also carries isGlobal, weight, priority and
        /// profile, and none of these exist here.
        /// </summary>
        public VolumeProfile sharedProfile;
    }

    public class VolumeProfile : ScriptableObject
    {
        public Il2CppSystem.Collections.Generic.List<VolumeComponent> components = new();
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeParameter<T>
    {
        public T m_Value;
        public bool overrideState;
        public VolumeParameter(T value, bool overrideState = false) { m_Value = value; this.overrideState = overrideState; }
        public virtual T value { get => m_Value; set => m_Value = value; }
    }

    public class BoolParameter(bool value, bool overrideState = false) : VolumeParameter<bool>(value, overrideState);
    public class Vector4Parameter(Vector4 value, bool overrideState = false) : VolumeParameter<Vector4>(value, overrideState);
    public class FloatParameter(float value, bool overrideState = false) : VolumeParameter<float>(value, overrideState);

    public class MinFloatParameter(float value, float min, bool overrideState = false) : FloatParameter(value, overrideState)
    {
        public float min = min;
        public override float value { get => m_Value; set => m_Value = Mathf.Max(value, min); }
    }

    public class ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : FloatParameter(value, overrideState)
    {
        public float min = min, max = max;
        public override float value { get => m_Value; set => m_Value = Mathf.Clamp(value, min, max); }
    }

    public class ClampedIntParameter(int value, int min, int max, bool overrideState = false) : VolumeParameter<int>(value, overrideState)
    {
        public int min = min, max = max;
        public override int value { get => m_Value; set => m_Value = Mathf.Clamp(value, min, max); }
    }
}
