/*
 * Wraps a Typeface, exposing its first face name (null when it has none) and passing glyph lookup
 * straight through without reporting whether it succeeded.
 */
using System.Linq;
using System.Windows.Media;

namespace CharMapMe
{
    class SelectableTypeface
    {
        Typeface typeface;
        public string Name
        {
            get
            {
                return typeface.FaceNames.FirstOrDefault().Value;
            }
        }

        public void TryGetGlyphTypeface(out GlyphTypeface glyph)
        {
            typeface.TryGetGlyphTypeface(out glyph);
        }

        public SelectableTypeface(Typeface tf) {
            typeface = tf;
        }

    }
}
