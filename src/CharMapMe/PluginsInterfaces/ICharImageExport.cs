/*
 * Contract for exporting one character element's image in a named font.
 */
using CharMapMe.Common;

namespace CharMapMe.PluginsInterfaces {
    public interface ICharImageExport {
        CharElement CharElement { get; set; }

        string FontName { get; set; }

        void Export(object sender);
    }
}
