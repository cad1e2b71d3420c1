/*
 * Holds one saved tag record: a font family, a hex code such as "0x00E9", and comma-separated
 * tags, which ToString joins with semicolons.
 */
using System;
using System.Globalization;

namespace CharMapMe.Common
{
    public class ChartagSaveElement
    {
        public string FontFamily { get; set; }
        public string HexCode { get; set; }
        public string Tags { get; set; }

        public string Char
        {
            get
            {
                // Drops the first two characters before parsing, so HexCode must carry a
                // two-character prefix; "0x0041" yields "A".
                return Convert.ToChar(int.Parse(this.HexCode.Substring(2), NumberStyles.HexNumber)).ToString();
            }
        }

        public ChartagSaveElement(string fontFamily, string hexCode, string tags)
        {
            FontFamily = fontFamily;
            HexCode = hexCode;
            Tags = tags;
        }

        public string[] SplittedTags
        {
            get
            {
                // A null or empty Tags yields an empty array instead of one empty entry.
                if (!string.IsNullOrEmpty(Tags))
                    return Tags.Split(',');
                else
                    return new string[0];
            }
        }

        public override string ToString()
        {
            return string.Format("{0};{1};{2}", FontFamily, HexCode, Tags);
        }
    }
}
