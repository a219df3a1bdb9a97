/*
 * Pushes config values into Unity's QualitySettings, Application and RenderSettings. Apply runs
 * the whole pass on each call, skipping a setting whose config value is below its sentinel and
 * clamping the others to legal ranges. TickAmbient rewrites the ambient light at most once per
 * configured interval, using the _nextAmbient timer that ResetAmbientTimer rearms.
 */
using UnityEngine;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// Applies the global Unity quality / vsync / frame-rate pass (on load
    /// and on hot-apply), and optionally re-asserts the ambient light.
    /// </summary>
    internal static class QualityController
    {
        internal static string LastStatus = "not applied yet";

        internal static void Apply()
        {
            var cfg = Plugin.Cfg;
            if (cfg == null || !cfg.MasterEnabled.Value) return;

            try
            {
                // Negative values leave a setting alone, and vsync is clamped to 0..4. For the
                // frame rate, -1 is passed through as Unity's platform default, while -2 and lower
                // are skipped.
                if (cfg.VSyncCount.Value >= 0)
                    QualitySettings.vSyncCount = Mathf.Clamp(cfg.VSyncCount.Value, 0, 4);
                if (cfg.TargetFrameRate.Value >= -1)
                    Application.targetFrameRate = cfg.TargetFrameRate.Value;
                if (cfg.MaxQueuedFrames.Value >= 0)
                    QualitySettings.maxQueuedFrames = Mathf.Clamp(cfg.MaxQueuedFrames.Value, 0, 8);

                // Any value other than Enable or ForceEnable sets Disable.
                switch (cfg.AnisotropicFiltering.Value)
                {
                    case AnisoMode.Enable:
                        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                        break;
                    case AnisoMode.ForceEnable:
                        QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                        break;
                    default:
                        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                        break;
                }

                // The texture limit has no skip sentinel: it is always written, clamped to 0..3,
                // so -1 becomes 0.
                QualitySettings.masterTextureLimit = Mathf.Clamp(cfg.TextureQuality.Value, 0, 3);

                if (cfg.QualityAntiAliasing.Value >= 0)
                    QualitySettings.antiAliasing = LegalAa(cfg.QualityAntiAliasing.Value);
                if (cfg.ParticleRaycastBudget.Value >= 0)
                    QualitySettings.particleRaycastBudget = Mathf.Max(0, cfg.ParticleRaycastBudget.Value);
                if (cfg.LodBias.Value >= 0f)
                    QualitySettings.lodBias = Mathf.Max(0.01f, cfg.LodBias.Value);
                QualitySettings.softParticles = cfg.SoftParticles.Value;
                QualitySettings.realtimeReflectionProbes = cfg.RealtimeReflectionProbes.Value;
                // The upload buffer size is held at 2 or more, and the time slice at 1..33.
                if (cfg.AsyncUploadBufferSize.Value >= 0)
                    QualitySettings.asyncUploadBufferSize = Mathf.Max(2, cfg.AsyncUploadBufferSize.Value);
                if (cfg.AsyncUploadTimeSlice.Value >= 0)
                    QualitySettings.asyncUploadTimeSlice = Mathf.Clamp(cfg.AsyncUploadTimeSlice.Value, 1, 33);

                Application.runInBackground = cfg.RunInBackground.Value;
                LastStatus = string.Format("vsync {0}, cap {1}, queued {2}, aniso {3}, texQ {4}",
                    QualitySettings.vSyncCount, Application.targetFrameRate,
                    QualitySettings.maxQueuedFrames, QualitySettings.anisotropicFiltering,
                    QualitySettings.masterTextureLimit);
                if (cfg.VerboseLogging.Value) Plugin.Log.LogInfo("[Quality] " + LastStatus);
            }
            catch (System.Exception ex)
            {
                Plugin.Log.LogError("Quality settings failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Rounds down to a supported sample count of 8, 4, 2 or 0. For example, 6 becomes 4, 3
        /// becomes 2, and 1 becomes 0.
        /// </summary>
        private static int LegalAa(int requested)
        {
            if (requested >= 8) return 8;
            if (requested >= 4) return 4;
            if (requested >= 2) return 2;
            return 0;
        }

        /// <summary>
        /// With a positive interval, this holds the next unscaled time for a reassert. The value -1
        /// marks the one-shot as done.
        /// </summary>
        private static float _nextAmbient;

        internal static void TickAmbient()
        {
            var cfg = Plugin.Cfg;
            if (cfg == null || !cfg.MasterEnabled.Value) return;
            if (!cfg.OverrideAmbient.Value) return;

            float interval = cfg.AmbientReapplySeconds.Value;
            if (interval > 0f)
            {
                if (Time.unscaledTime < _nextAmbient) return;
                // For example, with a 5-second interval, a tick at t=12 applies and schedules the
                // next one for 17.
                _nextAmbient = Time.unscaledTime + interval;
            }
            else
            {
                // 0 == assert once, until the timer is reset.
                if (_nextAmbient < 0f) return;
                // Any non-negative timer value lets the one-shot fire once; -1 then blocks it
                // until ResetAmbientTimer sets 0.
                _nextAmbient = -1f;
            }

            try
            {
                // Brightness, clamped to 0..2, scales each tint channel, and the product is
                // clamped to 0..1. For example, brightness 1.5 with tint 0.8 gives 1.2, clamped to
                // 1.0.
                float brightness = Mathf.Clamp(cfg.AmbientBrightness.Value, 0f, 2f);
                RenderSettings.ambientLight = new Color(
                    Mathf.Clamp01(brightness * cfg.AmbientTintR.Value),
                    Mathf.Clamp01(brightness * cfg.AmbientTintG.Value),
                    Mathf.Clamp01(brightness * cfg.AmbientTintB.Value), 1f);
            }
            catch { }
        }

        internal static void ResetAmbientTimer()
        {
            // Zero is never later than the current unscaled time and is not negative, so the next
            // tick reapplies on both the interval and the one-shot path.
            _nextAmbient = 0f;
        }
    }
}
