/*
 * Checks what the extraction step puts in text runs: formatting inherited from master styles, the
 * fallback font, bullets and their position, and hyperlink and slide-jump actions. Each Convert
 * call builds a new converter, opens the file and extracts it under the en-US culture. Runs are
 * found by their exact text, trailing spaces included, as in "Quarterly ". The show-jump theory
 * first edits a temporary copy of the deck.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using PowerPointExport;
using Selvorix.PPT2HTML5;
using Selvorix.PPT2HTML5.PowerPoint;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;

namespace Selvorix.Tests
{
    /// <summary>Text runs, bullets and link actions as the extraction step (run as ConvertToHTML5 runs it) puts them in the document.</summary>
    public class TextExtractionTests
    {
        private static readonly string Deck = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "deck.pptx");

        private static PPresentation Convert(string path)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            var converter = new PresentationConverter();
            converter.OpenPresentation(path);
            return new PresentationExtractor(converter).ConvertPresentation(Path.GetFullPath(path));
        }

        private static List<PText> Texts(PSlide slide)
        {
            // Flattens every run of every paragraph of every shape on the slide, in order.
            return slide.Shapes.SelectMany(shape => shape.Paragraphs).SelectMany(paragraph => paragraph.TextList).ToList();
        }

        private static PText Run(PSlide slide, string text)
        {
            // First throws when no run has exactly this text, so a missing run fails the test.
            return Texts(slide).First(item => item.Text == text);
        }

        [Fact]
        public void ConvertPresentation_ReadsRunsWithInheritedFormatAndBullets()
        {
            PPresentation presentation = Convert(Deck);
            PSlide first = presentation.Slides[0], second = presentation.Slides[1];

            // Run properties win; what a run leaves out comes from the master's title/body styles.
            PText title = Run(first, "Quarterly ");
            // The title run sets bold, 40 pt and its own colour.
            Assert.Equal(new object[] { true, 40f, "#1F4E79" }, new object[] { title.IsBold, title.TextSize, title.TextColor });
            PText body = Run(first, "Prepared ");
            Assert.Equal(new object[] { true, 24f, "#000000" }, new object[] { body.IsItalic, body.TextSize, body.TextColor });
            PText agenda = Run(second, "Agenda");
            // Agenda sets nothing itself, so its 44 pt size and black colour come from the master
            // title style.
            Assert.Equal(new object[] { false, 44f, "#000000" }, new object[] { agenda.IsBold, agenda.TextSize, agenda.TextColor });
            Assert.Equal(new object[] { 20f, "#333333" }, new object[] { Run(second, "Revenue ").TextSize, Run(second, "Revenue ").TextColor });

            // No typeface is installed or registered here, so every run is renamed to the default font.
            Assert.Equal(new[] { "Arial" }, presentation.Slides.SelectMany(Texts).Select(item => item.TextFont).Distinct());
            Assert.Equal(new[] { "Arial" }, presentation.UsedFonts.Keys);

            // Symbol bullet, then the list number; the bullet sits at the text's left edge (36 pt box + 27 pt marL).
            PParagraph[] list = second.Shapes.Single(shape => shape.Paragraphs.Count == 3).Paragraphs.ToArray();
            PText symbol = list[0].TextList.Single(item => item.BulletContent != null);
            // The bullet symbol is stored as an HTML entity, not as the character.
            Assert.Equal("&bull;", symbol.Text);
            Assert.Equal(63.0, symbol.BulletPosition, 3);
            // The second paragraph is numbered, and the third has no bullet at all.
            Assert.Equal("1", list[1].TextList.Single(item => item.BulletContent != null).Text);
            Assert.DoesNotContain(list[2].TextList, item => item.BulletContent != null);
            // The last text run of the paragraph keeps a trailing carriage return.
            Assert.Equal("12%\r", list[0].TextList.Last(item => item.BulletContent == null).Text);
        }

        [Fact]
        public void ConvertPresentation_ReadsExternalAndSlideLinks()
        {
            PSlide second = Convert(Deck).Slides[1];

            Assert.Equal(PActionType.None, Run(second, "flat").ActionType);
            PText external = Run(second, "See ");
            Assert.Equal(PActionType.Hyperlink, external.ActionType);
            Assert.Equal("https://example.org/report", external.TextLinkAddress);
            PText jump = Run(second, "Next ");
            Assert.Equal(PActionType.SlideNumber, jump.ActionType);
            // The slide jump becomes slide number 3 rather than an address.
            Assert.Equal(3, jump.LinkToSlideByIndex);
        }

        [Theory]
        [InlineData("nextslide", PActionType.NextSlide)]
        [InlineData("previousslide", PActionType.PreviousSlide)]
        [InlineData("firstslide", PActionType.FirstSlide)]
        [InlineData("lastslide", PActionType.LastSlide)]
        public void ConvertPresentation_MapsShowJumps(string jump, PActionType expected)
        {
            string copy = Path.Combine(Path.GetTempPath(), "selvorix-text-" + jump + ".pptx");
            File.Copy(Deck, copy, true);
            using (PresentationDocument document = PresentationDocument.Open(copy, true))
            {
                A.HyperlinkOnClick link = document.PresentationPart.SlideParts.SelectMany(part => part.Slide.Descendants<A.HyperlinkOnClick>())
                    .Single(item => item.Action == "ppaction://hlinksldjump");
                // Replaces the only slide-jump link with a show jump and clears its relationship
                // id, because a show jump names no target slide. Disposing the document at the end
                // of the using block saves the copy.
                link.Action = "ppaction://hlinkshowjump?jump=" + jump;
                link.Id = "";
            }

            PText text = Run(Convert(copy).Slides[1], "Next ");

            Assert.Equal(expected, text.ActionType);
            // Show jumps leave the slide index at 0.
            Assert.Equal(0, text.LinkToSlideByIndex);
            File.Delete(copy);
        }
    }
}
