/*
 * Contract for turning a character element into control source code, with an optional font size
 * and colors.
 */
using CharMapMe.Common;

namespace CharMapMe.PluginsInterfaces {
    public interface IControlGenerator {
        string Create(CharElement charElement, string fontFamily, string fontSize, string background, string foreground);

        string Create(CharElement charElement, string fontFamily, string fontSize);

        string Create(CharElement charElement, string fontFamily);
    }
}
