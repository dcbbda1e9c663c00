/*
 * Runs the extraction step the way HTML5 conversion does: it opens the deck sample with a
 * converter, passes that converter to PresentationExtractor, and checks slide titles, notes,
 * transitions, shape geometry in points, animation strings and output ranges. The extractor reads
 * the converter's settings, so the range tests set them before calling Convert. The emphasis test
 * first edits a temporary copy of the deck with the Open XML SDK.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using PowerPointExport;
using Selvorix.PPT2HTML5;
using Selvorix.PPT2HTML5.PowerPoint;
using Xunit;
using P = DocumentFormat.OpenXml.Presentation;

namespace Selvorix.Tests
{
    /// <summary>Rules of the extraction step, run as ConvertToHTML5 runs it, on the deck sample.</summary>
    public class ExtractionTests
    {
        private static readonly string Deck = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "deck.pptx");
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so settings changed by one test
        /// never reach another.
        /// </summary>
        private readonly PresentationConverter converter = new PresentationConverter();

        private PPresentation Convert(string path = null)
        {
            // Fixes the culture so culture-dependent number formatting can't change expected
            // strings such as 0.5s.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            converter.OpenPresentation(path ?? Deck);
            return new PresentationExtractor(converter).ConvertPresentation(path ?? Deck);
        }

        [Fact]
        public void ConvertPresentation_ReadsTitlesNotesAndTransition()
        {
            PPresentation presentation = Convert();

            // The third slide has no title and yields an empty string, not null.
            Assert.Equal(new[] { "Quarterly Review", "Agenda", "" }, presentation.Slides.Select(slide => slide.Title));
            Assert.StartsWith("Welcome everyone", presentation.Slides[0].Notes);
            Assert.StartsWith("Keep it short", presentation.Slides[1].Notes);
            Assert.Equal(PSlideTransitionEffect.None, presentation.Slides[0].Transition.Effect);
            Assert.NotEqual(PSlideTransitionEffect.None, presentation.Slides[1].Transition.Effect);
        }

        [Fact]
        public void ConvertPresentation_MeasuresShapesInPoints()
        {
            PShape[] shapes = Convert().Slides[2].Shapes.ToArray();

            // Rotated rectangle keeps its box and angle.
            Assert.Equal(new[] { 72.0, 72.0, 216.0, 108.0 }, new[] { shapes[0].LeftPos, shapes[0].TopPos, shapes[0].Width, shapes[0].Height });
            Assert.Equal(15f, shapes[0].Angle);
            // The arrow is measured through pasted pictures; the line takes the outline's 2 pt width.
            Assert.Equal(new[] { 361.0, 73.0, 144.0, 72.0 }, new[] { shapes[1].LeftPos, shapes[1].TopPos, shapes[1].Width, shapes[1].Height });
            Assert.Equal(new[] { 290.0, 2.0 }, new[] { shapes[2].Width, shapes[2].Height });
        }

        [Fact]
        public void ConvertPresentation_MapsAnimationsToSettingsCss()
        {
            PShape[] shapes = Convert().Slides[2].Shapes.ToArray();

            // The effect appears as a CSS animation name among #-separated fields. The arrow has
            // no animation and gets null.
            Assert.Equal("@1#0.5s#0s#0#fadeIn#0", shapes[0].Anim);
            Assert.Equal("@1#0.75s#0.25s#1#flyInLeft#0", shapes[3].Anim);
            Assert.Null(shapes[1].Anim);
        }

        [Fact]
        public void ConvertPresentation_MapsEmphasisAnimationsToEmphasisCss()
        {
            string copy = Path.Combine(Path.GetTempPath(), "selvorix-emphasis.pptx");
            File.Copy(Deck, copy, true);
            using (PresentationDocument document = PresentationDocument.Open(copy, true))
            {
                // The fade entrance of slide 3's first shape becomes a spin emphasis.
                P.CommonTimeNode fade = document.PresentationPart.SlideParts.SelectMany(part => part.Slide.Descendants<P.CommonTimeNode>())
                    .Single(node => node.PresetClass != null && node.PresetId.Value == 10);
                fade.PresetClass = P.TimeNodePresetClassValues.Emphasis;
                fade.PresetId = 8;
            }

            // Besides the spin name, the last field becomes 2 for the emphasis class, where the
            // entrance gave 0.
            Assert.Equal("@1#0.5s#0s#0#spin#2", Convert(copy).Slides[2].Shapes[0].Anim);
            File.Delete(copy);
        }

        [Fact]
        public void ConvertPresentation_KeepsItsJobFolderWhenAnotherConverterStarts()
        {
            PPresentation presentation = Convert();

            // Only the construction matters here: after it, the first job's images folder must
            // still hold files.
            new PresentationConverter();

            Assert.NotEmpty(Directory.GetFiles(presentation.TempDataImagesFolder));
        }

        [Fact]
        public void ConvertPresentation_WithOutputRange_ConvertsOnlyThoseSlides()
        {
            converter.Settings.OutputType = OutputType.Range;
            converter.Settings.OutputRange = "2-3";

            // Range 2-3 keeps slides two and three, whose titles are Agenda and the empty one.
            Assert.Equal(new[] { "Agenda", "" }, Convert().Slides.Select(slide => slide.Title));
        }

        [Fact]
        public void ConvertPresentation_WithOutputRangeSelectingNone_Fails()
        {
            converter.Settings.OutputType = OutputType.Range;
            converter.Settings.OutputRange = "9";

            // The deck has three slides, so 9 selects none and extraction throws. ThrowsAny
            // accepts any exception type.
            Exception error = Assert.ThrowsAny<Exception>(() => Convert());
            Assert.Contains("No slides selected", error.Message);
        }
    }
}
