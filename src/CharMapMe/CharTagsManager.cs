/*
 * Keeps one in-memory list of tag records, each holding a font family name, a character hex code
 * and a tag string, mirrored to GlobalChartags.tags in the working directory. The static
 * constructor fills the list from that file on first use. Load copies stored tags onto the
 * characters of one font, and Save merges their current tags back and rewrites the whole file.
 * GetDistinctGlobalChartags counts how often each tag is used, for the tag pickers.
 */
using CharMapMe.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace CharMapMe
{
    public static class CharTagsManager
    {
        private static string CurrentDirectory;
        private const string FavoritesLabel = "Favorites";
        public static List<ChartagSaveElement> GlobalCharTags { get; set; }
        static CharTagsManager()
        {
            // Captured once, so a later change of working directory does not move the file that is
            // read or written.
            CurrentDirectory = Environment.CurrentDirectory;
            GlobalCharTags = new List<ChartagSaveElement>();
            if (File.Exists(GetGlobalFilename()))
            {
                string[] data = File.ReadAllLines(GetGlobalFilename());
                foreach (var row in data)
                {
                    // Each line holds three backslash-separated fields, in the order
                    // GetFileContent writes them.
                    var splitted = row.Split('\\');
                    var chartag = new ChartagSaveElement(splitted[0], splitted[1], splitted[2]);
                    GlobalCharTags.Add(chartag);
                }
            }
        }

        public static void Save(FontFamily fontFamily, IEnumerable<CharElement> charElements)
        {
            string fontName = fontFamily.ToString();

            foreach (var ce in charElements)
            {
                var el = GlobalCharTags.FirstOrDefault(gct => gct.FontFamily == fontName && gct.HexCode == ce.HexCode);
                if (!ce.HasTags)
                {
                    // A character without tags drops its record. When no record exists, el is null
                    // and List.Remove simply returns false.
                    GlobalCharTags.Remove(el);
                }
                else if (el is null)
                {
                    var chartag = new ChartagSaveElement(fontName, ce.HexCode, ce.Tags);
                    GlobalCharTags.Add(chartag);
                }
                else
                {
                    el.Tags = ce.Tags;
                }
            }
            // The whole list, including records for other fonts, is written back every time.
            File.WriteAllText(GetGlobalFilename(), GetFileContent());
        }
        public static void Load(FontFamily fontFamily, IEnumerable<CharElement> charElements)
        {
            string fontName = fontFamily.ToString();
            var ctgList = GlobalCharTags.Where(gct => gct.FontFamily == fontName).ToList();

            foreach (var ce in charElements)
            {
                var el = ctgList.FirstOrDefault(gct => gct.HexCode == ce.HexCode);
                // Characters with no stored record keep whatever tags they already had.
                if (!(el is null))
                {
                    ce.Tags = el.Tags;
                }
            }
        }

        private static string GetFileContent()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in GlobalCharTags)
            {
                sb.AppendFormat("{0}\\{1}\\{2}\r\n", item.FontFamily, item.HexCode, item.Tags);
            }
            return sb.ToString();
        }
        private static string GetGlobalFilename()
        {
            return string.Format("{0}\\GlobalChartags.tags", CurrentDirectory);
        }
        public static List<ChartagGlobalInfo> GetDistinctGlobalChartags()
        {
            List<ChartagGlobalInfo> tagList = new List<ChartagGlobalInfo>();
            var chartagsEnumerable = GlobalCharTags.Select(gct => gct.Tags);
            foreach (var item in chartagsEnumerable)
            {
                // Tags are not trimmed, so "a, b" counts "a" and " b", and " b" is counted apart
                // from "b".
                var splitted = item.Split(',');
                for (int i = 0; i < splitted.Length; i++)
                {
                    var tag = splitted[i];
                    var el = tagList.FirstOrDefault(ctgi => ctgi.Tag == tag);
                    if (el is null)
                        tagList.Add(new ChartagGlobalInfo(1, tag));
                    else
                        el.Count++;
                }
            }
            // Most-used tags come first, with ties in alphabetical order: records "a,b" and "b"
            // give b (2) then a (1).
            tagList = tagList.OrderByDescending(ctgi => ctgi.Count).ThenBy(ctgi => ctgi.Tag).ToList();
            // Favorites is always offered. It is placed at the top with count 0 when no record
            // uses it yet.
            if (tagList.FirstOrDefault(gct => gct.Tag == FavoritesLabel) is null)
            {
                tagList.Insert(0, new ChartagGlobalInfo(0, FavoritesLabel));
            }

            return tagList;
        }
    }
}
