using System;
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Logging;
using Il2CppInterop.Runtime.Injection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UngodlyGFX
{
    [BepInPlugin(Guid, Name, Ver)]
    [BepInProcess("DeadlyDozenReloaded.exe")]
    public class Plugin : BasePlugin
    {
        /// <summary>
        /// Keep this id unchanged, since the config file and plugin identity are tied to it.
        /// </summary>
        public const string Guid = "com.jalvarix.ungodlygfx";
        public const string Name = "Ungodly GFX";
        public const string Ver  = "1.1.0";

        internal static ManualLogSource L;
        internal static Plugin Instance;
        internal static GameObject Host;

        public override void Load()
        {
            Instance = this;
            L = Log;
            L.LogInfo("================================================================");
            L.LogInfo($" {Name} v{Ver} - by JalvaRix (MelvaTec)");
            L.LogInfo(" Ungodly madly vastly enhanced graphics for Deadly Dozen Reloaded");
            L.LogInfo("================================================================");

            try
            {
                // Config must bind first; every later step and the Runner read Cfg values.
                Cfg.Init(Config);
                L.LogInfo("Configuration bound.");
            }
            catch (Exception e)
            {
                L.LogError("Failed to bind configuration: " + e);
                // Stops loading here, so no runner exists and the mod stays inert.
                return;
            }

            try
            {
                // The injected MonoBehaviour type must be registered with IL2CPP before
                // AddComponent can create it.
                ClassInjector.RegisterTypeInIl2Cpp<Runner>();
            }
            catch (Exception e)
            {
                L.LogError("Failed to register runner type: " + e);
                return;
            }

            try
            {
                Host = new GameObject("UngodlyGFX_Host");
                // The host must survive scene loads, since the runner detects scene changes
                // itself.
                UnityEngine.Object.DontDestroyOnLoad(Host);
                // Hidden from the hierarchy and not saved, so scene code that searches objects
                // does not touch it.
                Host.hideFlags = HideFlags.HideAndDontSave;
                Host.AddComponent<Runner>();
                L.LogInfo($"Runner attached. Press {Cfg.MenuKey.Value} in game to open the settings window.");
            }
            catch (Exception e)
            {
                L.LogError("Failed to create runner host: " + e);
            }
        }

        public override bool Unload()
        {
            try { if (Host != null) UnityEngine.Object.Destroy(Host); } catch { }
            return base.Unload();
        }
    }

    // MonoBehaviour driving the mod.
    public class Runner : MonoBehaviour
    {
        private float _nextApply;
        private float _nextScan;
        private bool _firstFrameDone;

        private string _lastScene = "";

        // own FPS/frame-time accumulator, sampled every 0.5s
        private float _fpsAccum;
        private int _fpsFrames;
        private float _fpsNext;
        internal static float Fps;
        internal static float FrameMs;

        public Runner(IntPtr ptr) : base(ptr) { }

        private void Awake() { Plugin.L.LogInfo("Runner awake."); }

        private void Update()
        {
            try
            {
                // own fps counter - independent of the game's text widget hiding
                _fpsAccum += Time.unscaledDeltaTime;
                _fpsFrames++;
                if (Time.unscaledTime >= _fpsNext)
                {
                    // Guards against dividing by zero on the first sample or a zero-length window.
                    if (_fpsFrames > 0 && _fpsAccum > 0f)
                    {
                        Fps = _fpsFrames / _fpsAccum;
                        FrameMs = (_fpsAccum / _fpsFrames) * 1000f;
                    }
                    _fpsAccum = 0f; _fpsFrames = 0; _fpsNext = Time.unscaledTime + 0.5f;
                }
                // The hotkey is read before the Enabled check, so the settings window opens even
                // with the mod disabled.
                if (Input.GetKeyDown(Cfg.MenuKey.Value)) Gui.Toggle();

                if (!Cfg.Enabled.Value) return;

                string sceneName = SceneManager.GetActiveScene().name;
                // _lastScene starts empty, so the first frame always counts as a scene change.
                if (sceneName != _lastScene)
                {
                    _lastScene = sceneName;
                    if (Cfg.ReapplyOnSceneLoad.Value)
                    {
                        // Cached references are dropped before the rescan, and zeroing both timers
                        // forces a scan and apply this frame.
                        Scan.Invalidate();
                        Apply.ResetTrims();
                        _nextScan = 0f;
                        _nextApply = 0f;
                        if (Cfg.VerboseLog.Value)
                            Plugin.L.LogInfo($"Scene changed to '{sceneName}' - queued full rescan.");
                    }
                }

                float now = Time.unscaledTime;
                // Scanning runs before applying so Apply works on fresh references after a scene
                // change.
                if (now >= _nextScan)
                {
                    // The next deadline is set before the call, so a throwing scan still waits a
                    // full interval rather than retrying each frame.
                    _nextScan = now + Cfg.RescanInterval.Value;
                    Scan.Refresh();
                }

                if (now >= _nextApply)
                {
                    _nextApply = now + Cfg.ApplyInterval.Value;
                    Apply.All();
                    if (!_firstFrameDone)
                    {
                        _firstFrameDone = true;
                        // Logs the scan summary once, after the first apply.
                        Plugin.L.LogInfo(Scan.Summary());
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are swallowed unless verbose logging is on, so a failing frame does not
                // stop later frames.
                if (Cfg.VerboseLog.Value) Plugin.L.LogError("Update: " + e);
            }
        }

        // LateUpdate: after the game's own per-frame Update logic,
        // so camera/post-processing state is re-imposed after it.
        private void LateUpdate()
        {
            if (!Cfg.Enabled.Value) return;
            try
            {
                Apply.PerFrameCamera();
                Apply.PerFrameTrim();
                HudCtl.ApplyVisibility();
            }
            catch (Exception e)
            {
                if (Cfg.VerboseLog.Value) Plugin.L.LogError("LateUpdate: " + e);
            }
        }

        private void OnGUI()
        {
            try { Gui.Draw(); }
            catch (Exception e)
            {
                if (Cfg.VerboseLog.Value) Plugin.L.LogError("OnGUI: " + e);
            }
        }
    }
}
