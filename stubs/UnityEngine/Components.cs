// Stand-in for Unity's scene components the plug-in reads and writes: Camera, Light, Terrain/TerrainData, WindZone,
// Renderer/MeshRenderer, Canvas and CanvasGroup. Plain state; the static lists come from the live object registry.
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor, Depth, Nothing }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public bool useOcclusionCulling = true, allowHDR = true, allowMSAA = true;
        public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        static Camera[] Enabled => Object.Live.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main => Enabled.FirstOrDefault(c => c.tag == "MainCamera");
        public static int allCamerasCount => Enabled.Length;

        /// <summary>Fills the array with the enabled cameras (as many as fit) and returns how many it wrote.</summary>
        public static int GetAllCameras(Camera[] cameras)
        {
            var all = Enabled;
            int n = System.Math.Min(all.Length, cameras.Length);
            System.Array.Copy(all, cameras, n);
            return n;
        }
    }

    public enum LightType { Spot, Directional, Point, Area }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float intensity = 1f, shadowStrength = 1f;
    }

    public class TerrainData : Object
    {
        public Texture2D[] alphamapTextures = new Texture2D[0];
        public Texture holesTexture;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public bool drawInstanced;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        public float detailObjectDensity = 1f, detailObjectDistance = 80f, treeDistance = 5000f, treeBillboardDistance = 50f,
            treeCrossFadeLength = 5f, heightmapPixelError = 5f, basemapDistance = 1000f;
        public int treeMaximumFullLODCount = 50;

        /// <summary>Enabled terrains on active GameObjects.</summary>
        public static Terrain[] activeTerrains => Object.Live.OfType<Terrain>().Where(t => t.isActiveAndEnabled).ToArray();
    }

    public class WindZone : Component
    {
        public float windMain = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        /// <summary>Unity would give the renderer its own copy; here it is the shared material.</summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1f;
        /// <summary>True when no parent holds a Canvas.</summary>
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
