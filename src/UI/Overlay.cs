using UnityEngine;
using UngodlyGFX.Systems;

namespace UngodlyGFX.UI
{
    /// <summary>The diagnostics readout: framerate, output size, internal buffers and upscale factor.</summary>
    internal static class Overlay
    {
        internal static void Draw()
        {
            var cfg = Plugin.Cfg;
            if (!cfg.HudEnabled.Value) return;
            Theme.Build(cfg.GuiOpacity.Value);
            if (!Theme.Ready) return;

            string text = Runner.Fps.ToString("0.0") + " fps";
            if (cfg.HudShowFrameTime.Value) text += "  " + Runner.FrameMs.ToString("0.00") + " ms";
            text += "\noutput " + Screen.width + "x" + Screen.height;
            // The buffer sizes are known once RenderScaler has set its targets.
            if (cfg.HudShowRenderTargets.Value && RenderScaler.CurrentGameHeight > 0)
                text += "\nworld " + RenderScaler.CurrentGameWidth + "x" + RenderScaler.CurrentGameHeight +
                    "  interface " + RenderScaler.CurrentUiWidth + "x" + RenderScaler.CurrentUiHeight +
                    "\nupscale x" + (Screen.height / (float)RenderScaler.CurrentGameHeight).ToString("0.##");

            float scale = Mathf.Clamp(cfg.HudScale.Value, 0.5f, 4f);
            var content = new GUIContent(text);
            Vector2 size = Theme.Hud.CalcSize(content);
            HudCorner corner = cfg.HudPosition.Value;
            float x = corner == HudCorner.TopRight || corner == HudCorner.BottomRight ? Screen.width / scale - size.x - 8f : 8f;
            float y = corner == HudCorner.BottomLeft || corner == HudCorner.BottomRight ? Screen.height / scale - size.y - 8f : 8f;

            var previous = GUI.matrix;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale, scale, 1f));
            try
            {
                var rect = new Rect(x, y, size.x, size.y);
                GUI.DrawTexture(rect, Theme.InkTexture, ScaleMode.StretchToFill, false);
                GUI.Label(rect, content, Theme.Hud);
            }
            finally
            {
                GUI.matrix = previous;
            }
        }
    }
}
