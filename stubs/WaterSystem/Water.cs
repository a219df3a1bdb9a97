// Stand-in for the water system: the reflection settings of PWS_WaterSystem and the refraction render size of
// PW_Water_Control and PW_Camera_Refraction (whose enum values follow the plug-in's -1/-2/-3). Plain state.
using UnityEngine;

namespace ProcedualWorlds.WaterSystem
{
    public class PWS_WaterSystem : MonoBehaviour
    {
        public int m_renderTextureSize = 512;
        public float m_renderDistance = 500f, m_refreshRate;
        public bool m_HDR, m_MSAA, m_shadowRender, m_skyboxOnly, m_useRefreshTime;
    }
}

public class PW_Water_Control : MonoBehaviour
{
    public enum PW_RENDER_SIZE { Full = -1, Half = -2, Quarter = -3 }
    public PW_RENDER_SIZE renderSize = PW_RENDER_SIZE.Full;
}

public class PW_Camera_Refraction : MonoBehaviour
{
    public enum PW_RENDER_SIZE { Full = -1, Half = -2, Quarter = -3 }
    public PW_RENDER_SIZE renderSize = PW_RENDER_SIZE.Full;
}
