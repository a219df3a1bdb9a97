/*
 * The seven UI tabs, listed in declaration order.
 */
namespace UngodlyGFX.UI
{
    internal enum Tab
    {
        Display,
        RenderScale,
        Interface,
        Quality,
        Colour,
        PostFx,
        Diagnostics
    }
}
