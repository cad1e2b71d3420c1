/*
 * Tests of chartag parsing and of the distinct global chartag list that CharTagsManager builds
 * from GlobalChartags.tags, with each tag's character count.
 */
using System;
using System.IO;
using System.Linq;
using CharMapMe.Common;
using Xunit;

namespace CharMapMe.Tests
{
    public class ChartagTests
    {
        [Fact]
        public void SplittedTags_SplitsOnCommas_AndIsEmptyWithoutTags()
        {
            Assert.Equal(new[] { "Smileys", "Favorites" }, new ChartagSaveElement("Arial", "0x263A", "Smileys,Favorites").SplittedTags);
            // An empty tag string gives no tags, not one empty tag.
            Assert.Empty(new ChartagSaveElement("Arial", "0x0041", string.Empty).SplittedTags);
        }

        [Fact]
        public void GetDistinctGlobalChartags_CountsTheFilesTags_AndPutsFavoritesFirstWhenMissing()
        {
            // where CharTagsManager reads GlobalChartags.tags when it is first used
            File.WriteAllText(string.Format("{0}\\GlobalChartags.tags", Environment.CurrentDirectory),
                "Segoe UI Symbol\\0x263A\\Smileys,Symbols\r\n" +
                "Segoe UI Symbol\\0x2665\\Symbols,Favorites\r\n" +
                "Wingdings\\0x004A\\Smileys,Symbols\r\n" +
                "Wingdings\\0x00E8\\Arrows\r\n");

            // The four lines give Symbols three characters, Smileys two, and Arrows and Favorites
            // one each; the result lists them by falling count.
            var chartags = CharTagsManager.GetDistinctGlobalChartags();

            Assert.Equal(new[] { "Symbols (3)", "Smileys (2)", "Arrows (1)", "Favorites (1)" }, chartags.Select(c => c.ToString()));

            // Entry 1 is the 0x2665 line, so Favorites loses its only character and comes back
            // first with a count of zero; this changes the shared static list.
            CharTagsManager.GlobalCharTags[1].Tags = "Symbols";
            chartags = CharTagsManager.GetDistinctGlobalChartags();

            Assert.Equal(new[] { "Favorites (0)", "Symbols (3)", "Smileys (2)", "Arrows (1)" }, chartags.Select(c => c.ToString()));
        }
    }
}
