// Stand-in for the 640x360 game's two cursor writers the plug-in hooks by name: the debug overlay's Update and the
// PlayMaker GUI pass, which hide and lock the pointer every call (the GUI pass also leaves the GUI tint changed).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.UI.Widgets
{
    public class DebugInformation : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }
}

public class PlayMakerGUI : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnGUI()
    {
        GUI.color = new Color(1f, 1f, 1f, 0.5f);
        GUI.backgroundColor = Color.black;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
