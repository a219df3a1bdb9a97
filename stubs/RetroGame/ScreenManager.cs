// Stand-in for the 640x360 game's screen system: Core.Screen, the ScreenManager that makes the 640x360 render targets
// and fits the picture to the display, and the CameraManager that holds the display quads and the CRT effect.
using System.Runtime.CompilerServices;
using Gameplay.GameControllers.Camera;
using Plugins.UltimateCRT.Scripts;
using UnityEngine;

namespace Framework.Managers
{
    /// <summary>Which display axis limits the fit.</summary>
    public enum Dimensions { Width, Height }

    public enum ScalingMode { IntegerScale, AspectScale }

    public static class Core
    {
        public static ScreenManager Screen { get; internal set; }
    }

    /// <summary>
    /// GameCamera draws the world and UICamera the interface into 640x360 targets; the display quads show them and
    /// VirtualCamera draws the quads (640x360 world units) to the display.
    /// </summary>
    public class ScreenManager : MonoBehaviour
    {
        const int BaseWidth = 640, BaseHeight = 360;
        public Camera GameCamera, UICamera, VirtualCamera;
        RenderTexture gameRenderTexture, uiRenderTexture;
        int currentWidth, currentHeight;
        float fitScale = 1f;
        int realFitScale = 1;
        Dimensions fitDimension = Dimensions.Height;
        ScalingMode mode = ScalingMode.IntegerScale;

        void Awake() => Core.Screen = this;

        /// <summary>Makes both targets, puts them on the cameras and the quads, and fits. The cameras must be set first.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeManager()
        {
            gameRenderTexture = MakeTarget("Game Render Texture");
            uiRenderTexture = MakeTarget("UI Render Texture");
            GameCamera.targetTexture = gameRenderTexture;
            UICamera.targetTexture = uiRenderTexture;
            var cm = CameraManager.Instance;
            if (cm != null)
            {
                SetUpQuad(cm.gameQuadRenderer, gameRenderTexture);
                SetUpQuad(cm.uiQuadRenderer, uiRenderTexture);
            }
            FitScreenCamera();
        }

        /// <summary>Scales 640x360 into the display, by whole steps in IntegerScale mode, and sizes the cameras to match.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitScreenCamera()
        {
            currentWidth = Screen.width;
            currentHeight = Screen.height;
            float fitW = currentWidth / (float)BaseWidth, fitH = currentHeight / (float)BaseHeight;
            float fit = Mathf.Min(fitW, fitH);
            fitDimension = fitW < fitH ? Dimensions.Width : Dimensions.Height;
            realFitScale = Mathf.Max(1, Mathf.FloorToInt(fit));
            fitScale = mode == ScalingMode.IntegerScale ? realFitScale : fit;
            VirtualCamera.orthographicSize = UICamera.orthographicSize = currentHeight / fitScale * 0.5f;
        }

        void Update()
        {
            if (gameRenderTexture != null && (Screen.width != currentWidth || Screen.height != currentHeight)) FitScreenCamera();
        }

        static RenderTexture MakeTarget(string name)
        {
            var rt = new RenderTexture(BaseWidth, BaseHeight, 24, RenderTextureFormat.Default) { name = name, filterMode = FilterMode.Point, anisoLevel = 0, antiAliasing = 1 };
            rt.Create();
            return rt;
        }

        static void SetUpQuad(MeshRenderer quad, RenderTexture rt)
        {
            if (quad == null) return;
            quad.transform.localScale = new Vector3(BaseWidth, BaseHeight, 1f);
            if (quad.material != null) quad.material.SetTexture(Shader.PropertyToID("_MainTex"), rt);
        }
    }
}

namespace Gameplay.GameControllers.Camera
{
    public class CameraManager : MonoBehaviour
    {
        public static CameraManager Instance { get; private set; }
        public MeshRenderer gameQuadRenderer, uiQuadRenderer;
        public CRTEffect CrtEffect;

        void Awake() => Instance = this;
    }
}
