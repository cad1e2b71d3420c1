/*
 * Unit tests of CharElement: the text forms built from a code point, and how ManageChartag adds,
 * appends and removes comma-separated tags while raising change notifications.
 */
using System.Collections.Generic;
using CharMapMe.Common;
using Xunit;

namespace CharMapMe.Tests
{
    public class CharElementTests
    {
        [Fact]
        public void CodePoint_GivesCharHexCodeAndKeystroke()
        {
            // 0x41 is 65, so the keystroke is the decimal code padded to four digits; for 0x263A
            // the test expects no keystroke at all.
            var letter = new CharElement(0x41);
            var smiley = new CharElement(0x263A);

            Assert.Equal(("A", "0x0041", "0065"), (letter.Char, letter.HexCode, letter.Keystroke));
            Assert.Equal(("\u263A", "0x263A", string.Empty), (smiley.Char, smiley.HexCode, smiley.Keystroke));
        }

        [Fact]
        public void ManageChartag_AddsAppendsAndTogglesOff_CleaningTheCommas()
        {
            var element = new CharElement(0x41);
            var changed = new List<string>();
            // Records every changed property name so the first added tag can be checked for a
            // HasTags notification.
            element.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            element.ManageChartag("Letters");
            Assert.Equal("Letters", element.Tags);
            Assert.Contains("HasTags", changed);

            element.ManageChartag("Favorites");
            Assert.Equal("Letters,Favorites", element.Tags);

            element.ManageChartag("Letters");
            Assert.Equal("Favorites", element.Tags);

            // Setting Tags directly skips ManageChartag; removing the middle tag and then the last
            // one checks that no stray commas are left behind.
            element.Tags = "Vowels,Favorites,Letters";
            element.ManageChartag("Favorites");
            Assert.Equal("Vowels,Letters", element.Tags);
            element.ManageChartag("Letters");
            Assert.Equal("Vowels", element.Tags);

            element.ManageChartag("Vowels");
            Assert.False(element.HasTags);

            // a tag inside another tag is a tag of its own
            element.Tags = "Greek Letters";
            element.ManageChartag("Letters");
            Assert.Equal("Greek Letters,Letters", element.Tags);
            element.ManageChartag("Letters");
            Assert.Equal("Greek Letters", element.Tags);
        }
    }
}
