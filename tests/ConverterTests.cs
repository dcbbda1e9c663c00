/*
 * Tests the public converter API up to the point where conversion starts: the environment probe,
 * version reporting, slide range parsing, the limits on the thumbnail scale and the early failures
 * of HTML5 conversion. Each test builds its own converter, and the conversion tests read sample
 * decks from the Data folder beside the test assembly.
 */
using System;
using System.IO;
using Selvorix.PPT2HTML5;
using Selvorix.PPT2HTML5.Helpers;
using Xunit;

namespace Selvorix.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void TestEnvironmentFindsPowerPointReadyToConvert()
        {
            EnvironmentInfo environment = PresentationConverter.TestEnvironment();

            // These checks pass only on a machine where the probe finds the expected PowerPoint
            // version and reports conversion as ready.
            Assert.True(environment.IsPowerPointInstalled);
            Assert.Equal(PowerPointVersion.PowerPoint_2016, environment.PowerPointVersion);
            Assert.True(environment.ReadyToConvertion);
        }

        [Fact]
        public void GetVersionIsTheAssemblyVersion()
        {
            var converter = new PresentationConverter();

            Assert.Equal(typeof(PresentationConverter).Assembly.GetName().Version.ToString(), converter.GetVersion());
            Assert.Equal(converter.GetVersion(), converter.Version);
        }

        [Theory]
        [InlineData("1,3-5,8-", new[] { 1, 3, 4, 5, 8, 9, 10 })]
        [InlineData("-2", new[] { 1, 2 })]
        [InlineData("12", new int[0])]
        [InlineData("5-3", new int[0])]
        public void ParseRangeReadsRangesAndOpenEndsAndDropsOutOfRange(string range, int[] expected)
        {
            // With limits of 1 to 10, an open end such as 8- runs to 10 and an open start such as
            // -2 begins at 1. A value outside the limits such as 12 yields nothing, and so does a
            // reversed pair such as 5-3.
            Assert.Equal(expected, RegexHelper.ParseRange(range, 1, 10));
        }

        [Fact]
        public void ThumbnailsScaleAcceptsItsBoundsAndKeepsTheOldValueOutside()
        {
            Settings settings = new PresentationConverter().Settings;

            settings.ThumbnailsScale = 0.1f;
            Assert.Equal(0.1f, settings.ThumbnailsScale);
            settings.ThumbnailsScale = 2.0f;

            // Assert.Throws needs the exact Exception type, so a derived exception would fail
            // here. The rejected values leave the last accepted value, 2.0, in place.
            Assert.Throws<Exception>(() => settings.ThumbnailsScale = 0.09f);
            Assert.Throws<Exception>(() => settings.ThumbnailsScale = 2.01f);
            Assert.Equal(2.0f, settings.ThumbnailsScale);
        }

        [Fact]
        public void ConvertToHtml5StopsAtTheHiddenMarkupStrings()
        {
            var converter = new PresentationConverter();
            // Opening must succeed first, so the error checked below comes from the conversion
            // step itself.
            Assert.False(converter.OpenPresentation(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "single.pptx")).IsErrorReturned);
            string output = Path.Combine(Path.GetTempPath(), "selvorix-convert-test", "index.html");

            ConversionFinishResult result = converter.ConvertToHTML5(output);

            Assert.True(result.IsErrorReturned);
            Assert.Contains("Hidden string", result.ErrorMessage);
            // A failed conversion reports an empty output path.
            Assert.Equal(string.Empty, result.HtmlPath);
        }

        [Fact]
        public void ConvertToHtml5RejectsEmptyAndTooLongPaths()
        {
            var converter = new PresentationConverter();

            // No presentation is opened here. A blank path and one of 270 characters are both
            // rejected with a message that names the htmlPath parameter.
            Assert.Contains("htmlPath", converter.ConvertToHTML5(" ").ErrorMessage);
            Assert.Contains("htmlPath", converter.ConvertToHTML5("/tmp/" + new string('a', 260) + ".html").ErrorMessage);
        }
    }
}
