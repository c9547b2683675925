/*
 * Two named visual variants: a light glass and a dark glass.
 */
namespace Rennevio.Mobile.UI.Controls
{
    public enum GlassTheme
    {
        LightGlass,
        DarkGlass
    }
}
