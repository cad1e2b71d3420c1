/*
 * Produces Ammy markup for a TextBlock showing one character as a hex character reference, in
 * full, size-only and font-only overloads.
 */
using System;
using CharMapMe.Common;
using CharMapMe.PluginsInterfaces;

namespace CharMapMe.ControlsGenerator {
    [ControlGenerator("Ammy", "Create TextBlock")]
    public class ammyTextBlock : IControlGenerator {
        public string Create(CharElement charElement, string fontFamily, string fontSize, string background, string foreground) {
            string code = "&#x" + charElement.HexCode.Replace("0x", String.Empty).ToLower() + ";";

            // With 0x263A, Arial, 16, White and Black this gives TextBlock { Text: "&#x263a;",
            // FontSize: 16, Background: "White", Foreground: "Black", FontFamily: "Arial" }; {{
            // and }} print single braces.
            return string.Format("TextBlock {{ Text: \"{0}\", FontSize: {2}, Background: \"{3}\", Foreground: \"{4}\", FontFamily: \"{1}\" }}",
                code, fontFamily, fontSize, background, foreground);
        }

        public string Create(CharElement charElement, string fontFamily, string fontSize) {
            string code = "&#x" + charElement.HexCode.Replace("0x", String.Empty).ToLower() + ";";

            // Index {2} comes before {1}, so FontSize appears before FontFamily.
            return string.Format("TextBlock {{ Text: \"{0}\", FontSize: {2}, FontFamily: \"{1}\" }}", code, fontFamily,
                fontSize);
        }

        public string Create(CharElement charElement, string fontFamily) {
            string code = "&#x" + charElement.HexCode.Replace("0x", String.Empty).ToLower() + ";";

            return string.Format("TextBlock {{ Text: \"{0}\", FontFamily: \"{1}\" }}", code, fontFamily);
        }
    }
}
