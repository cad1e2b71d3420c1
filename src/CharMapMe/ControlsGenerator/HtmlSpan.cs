/*
 * Produces an HTML span that shows one character as a hex character reference in a chosen font.
 * The five-argument overload drops the colours and reuses the three-argument one; the two-argument
 * one leaves out the size.
 */
using System;
using CharMapMe.Common;
using CharMapMe.PluginsInterfaces;

namespace CharMapMe.ControlsGenerator {
    [ControlGenerator("HTML", "Create Span")]
    public class HtmlSpan : IControlGenerator {
        public string Create(CharElement charElement, string fontFamily, string fontSize) {
            // 0x263A becomes &#x263a;, and a family with spaces, such as Segoe UI, is
            // single-quoted so CSS reads it as one name.
            string code = "&#x" + charElement.HexCode.Replace("0x", String.Empty).ToLower() + ";";
            if (fontFamily.Contains(" ")) {
                fontFamily = "'" + fontFamily + "'";
            }

            return string.Format("<span style=\"font-family: {0}; font-size: {1}pt\">{2}</span>", fontFamily, fontSize,
                code);
        }

        public string Create(CharElement charElement, string fontFamily, string fontSize, string background, string foreground) {
            return this.Create(charElement, fontFamily, fontSize);
        }

        public string Create(CharElement charElement, string fontFamily) {
            string code = "&#x" + charElement.HexCode.Replace("0x", String.Empty).ToLower() + ";";
            if (fontFamily.Contains(" ")) {
                fontFamily = "'" + fontFamily + "'";
            }

            return string.Format("<span style=\"font-family: {0};\">{1}</span>", fontFamily, code);
        }
    }
}
