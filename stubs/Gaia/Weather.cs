// Stand-in for Gaia's global weather controller: its sun light, its m_modify* switches and its automatic depth of field.
// Plain state; the switches start on, as a running weather system has them.
using UnityEngine;

namespace Gaia
{
    public class ProceduralWorldsGlobalWeather : MonoBehaviour
    {
        public Light m_sunLight;
        public bool m_modifyFog = true, m_modifySun = true, m_modifyAmbient = true, m_modifySkybox = true, m_modifyPostProcessing = true,
            m_modifyWind = true, m_enableAutoDOF = true;
    }
}
