/*
 * Fixed dimensions of the game's 640x360 world buffer, shared by the display and scaling code.
 */
namespace UngodlyGFX.Systems
{
    /// <summary>The game's native render buffer dimensions.</summary>
    internal static class VirtualScreen
    {
        public const int BaseWidth = 640;
        public const int BaseHeight = 360;
        public const float PixelsPerUnit = 32f;
        public const float BaseAspect = 16f / 9f;
    }
}
