using Android.Text.Style;
using ObriVex.Core;

namespace QuasaDex.Resources.Droid
{
    /// <summary>
    /// Gives the span for a component of a formatted string (its Format).
    /// </summary>
    public interface INMAttributedStringConfigurationService
    {
        CharacterStyle GetFormattedStringForComponent(NMFormattedStringComponent component);
    }
}
