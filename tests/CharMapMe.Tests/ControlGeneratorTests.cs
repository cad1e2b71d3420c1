/*
 * Checks each control generator's output for the 0x263A character in Segoe UI Symbol at size 50,
 * with and without colors. Each generator is found by name through reflection. Its output is
 * compared verbatim with the expected string, so any change to spacing, attribute order or quoting
 * fails the test.
 */
using System;
using CharMapMe.Common;
using CharMapMe.PluginsInterfaces;
using Xunit;

namespace CharMapMe.Tests
{
    public class ControlGeneratorTests
    {
        /// <summary>
        /// Shared inputs; the size is passed as text, and the colors are eight-digit hex strings
        /// copied into the output unchanged.
        /// </summary>
        private const string Font = "Segoe UI Symbol";
        private const string Size = "50";
        private const string Background = "#FF000000";
        private const string Foreground = "#FFFFFFFF";

        // As MainWindow.CreateControl_Click does with the Tag that Discovery puts on the menu item.
        private static IControlGenerator GetGenerator(string name)
        {
            // The full type name is case-sensitive, so the lowercase ammy names must match the
            // class names exactly; an unknown name gives a null type and CreateInstance throws.
            Type type = typeof(IControlGenerator).Assembly.GetType("CharMapMe.ControlsGenerator." + name);
            // A type that does not implement IControlGenerator yields null here and fails at the
            // Create call.
            return Activator.CreateInstance(type) as IControlGenerator;
        }

        [Theory]
        [InlineData("HtmlSpan", @"<span style=""font-family: 'Segoe UI Symbol'; font-size: 50pt"">&#x263a;</span>")]
        [InlineData("UwpTextBlock", @"<TextBlock Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" Foreground=""#FFFFFFFF"" />")]
        [InlineData("UwpTextBox", @"<TextBox Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" Background=""#FF000000"" Foreground=""#FFFFFFFF"" />")]
        [InlineData("WpfLabel", @"<Label Content=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" Background=""#FF000000"" Foreground=""#FFFFFFFF"" />")]
        [InlineData("WpfTextBlock", @"<TextBlock Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" Background=""#FF000000"" Foreground=""#FFFFFFFF"" />")]
        [InlineData("WpfTextBox", @"<TextBox Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" Background=""#FF000000"" Foreground=""#FFFFFFFF"" />")]
        [InlineData("ammyLabel", @"Label { Content: ""&#x263a;"", FontSize: 50, Background: ""#FF000000"", Foreground: ""#FFFFFFFF"", FontFamily: ""Segoe UI Symbol"" }")]
        [InlineData("ammyTextBlock", @"TextBlock { Text: ""&#x263a;"", FontSize: 50, Background: ""#FF000000"", Foreground: ""#FFFFFFFF"", FontFamily: ""Segoe UI Symbol"" }")]
        [InlineData("ammyTextBox", @"TextBox { Text: ""&#x263a;"", FontSize: 50, Background: ""#FF000000"", Foreground: ""#FFFFFFFF"", FontFamily: ""Segoe UI Symbol"" }")]
        public void Create_WithColors_GivesTheControlsCode(string generator, string expected)
        {
            // The code point appears as a lowercase hex entity, not in the element's uppercase 0x
            // form; HtmlSpan leaves both colors out, UwpTextBlock keeps only the foreground, and
            // the ammy forms put FontFamily last with FontSize unquoted.
            string code = GetGenerator(generator).Create(new CharElement(0x263A), Font, Size, Background, Foreground);

            Assert.Equal(expected, code);
        }

        [Theory]
        [InlineData("HtmlSpan", @"<span style=""font-family: 'Segoe UI Symbol'; font-size: 50pt"">&#x263a;</span>")]
        [InlineData("UwpTextBlock", @"<TextBlock Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" />")]
        [InlineData("UwpTextBox", @"<TextBox Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" />")]
        [InlineData("WpfLabel", @"<Label Content=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" />")]
        [InlineData("WpfTextBlock", @"<TextBlock Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" />")]
        [InlineData("WpfTextBox", @"<TextBox Text=""&#x263a;"" FontFamily=""Segoe UI Symbol"" FontSize=""50"" />")]
        [InlineData("ammyLabel", @"Label { Content: ""&#x263a;"", FontSize: 50, FontFamily: ""Segoe UI Symbol"" }")]
        [InlineData("ammyTextBlock", @"TextBlock { Text: ""&#x263a;"", FontSize: 50, FontFamily: ""Segoe UI Symbol"" }")]
        [InlineData("ammyTextBox", @"TextBox { Text: ""&#x263a;"", FontSize: 50, FontFamily: ""Segoe UI Symbol"" }")]
        public void Create_WithoutColors_GivesTheControlsCode(string generator, string expected)
        {
            // The three-argument overload omits every color attribute, so HtmlSpan's output is the
            // same as in the colored case.
            string code = GetGenerator(generator).Create(new CharElement(0x263A), Font, Size);

            Assert.Equal(expected, code);
        }
    }
}
