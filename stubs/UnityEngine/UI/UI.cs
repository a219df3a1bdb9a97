// Stand-in for UnityEngine.UI: Graphic/MaskableGraphic/Image and CanvasScaler. Plain state; the scaler's serialized
// m_ fields are real fields and its properties read and write them.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        /// <summary>A UI element lives on a RectTransform; a plain Transform is swapped for one on first use.</summary>
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic { }

    public class CanvasScaler : MonoBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public ScaleMode m_UiScaleMode;
        public Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        public float m_ScaleFactor = 1f;

        public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
        public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
        public float scaleFactor { get => m_ScaleFactor; set => m_ScaleFactor = value; }
    }
}
