/*
 * Drives the main window view model through folder conversions and link parsing. Each test gets a
 * new temporary tree that holds copies of both sample decks. Run executes the convert command,
 * waits until the status leaves STARTED and reads the ConvertInfo.xml summary from the destination
 * folder. The folder test first converts each deck directly through the library, then works out
 * the status, counts and zip files the view model must report for the same files.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using EVVEVAN.BrivaLor.PowerPoint;
using EVVEVAN.BrivaLor.Pptx2Html5.ViewModel;
using Selvorix.PPT2HTML5;
using Xunit;

namespace Selvorix.Tests
{
    public class ViewModelTests : IDisposable
    {
        /// <summary>
        /// A GUID per test instance keeps the trees apart. Dispose deletes the whole tree,
        /// including the direct-conversion output under html.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "vm_" + Guid.NewGuid().ToString("N"));
        private readonly string source;
        private readonly string dest;

        public ViewModelTests()
        {
            source = Path.Combine(root, "source");
            dest = Path.Combine(root, "dest");
            // Only the source folder is created here.
            Directory.CreateDirectory(source);
            foreach (var name in new[] { "deck.pptx", "single.pptx" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name), Path.Combine(source, name));
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private MainWindowViewModel FolderViewModel()
        {
            return new MainWindowViewModel
            {
                ConversionType = ConversionTypeEnum.Folder,
                SourceDirectory = source,
                DestinationDirectory = dest
            };
        }

        // Runs the command and waits for the final status; returns the written ConvertInfo.xml.
        private ConvertInfo Run(MainWindowViewModel viewModel)
        {
            var done = new ManualResetEventSlim();
            // The handler is attached before Execute so a final status raised quickly is not
            // missed. Any status other than STARTED ends the wait.
            viewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "ConversionStatus" && viewModel.ConversionStatus != ConversionStatus.STARTED)
                    done.Set();
            };
            viewModel.ConvertPptx2Html5Command.Execute(null);
            // The timeout makes a hung conversion fail the test instead of blocking it.
            Assert.True(done.Wait(TimeSpan.FromMinutes(5)));
            Assert.True(viewModel.CanBack);
            using (var stream = File.OpenRead(Path.Combine(dest, Consts.XML_FILE_NAME)))
                return (ConvertInfo)new XmlSerializer(typeof(ConvertInfo)).Deserialize(stream);
        }

        [Fact]
        public void FolderRunCountsWhatTheLibraryReturnsForEachFile()
        {
            // Files are taken in sorted order, deck.pptx then single.pptx. Each yields its error
            // message, or null if it converted.
            var errors = Directory.GetFiles(source).OrderBy(f => f).Select(file =>
            {
                var converter = new PresentationConverter();
                OperationResult result = converter.OpenPresentation(file);
                if (!result.IsErrorReturned)
                    result = converter.ConvertToHTML5(Path.Combine(root, "html", Path.GetFileNameWithoutExtension(file) + ".html"));
                return result.IsErrorReturned ? result.ErrorMessage : null;
            }).ToList();
            var failed = errors.Count(e => e != null);
            var converted = errors.Count - failed;

            var viewModel = FolderViewModel();
            var info = Run(viewModel);

            // For example, if one of the two decks fails, failed and converted are both 1 and the
            // status is PARTIALLY_COMPLETED. The summary stores the status as a byte.
            var expected = failed == 0 ? ConversionStatus.COMPLETED
                : converted == 0 ? ConversionStatus.FAILED : ConversionStatus.PARTIALLY_COMPLETED;
            Assert.Equal((byte)expected, info.Status);
            Assert.Equal(2, info.Total);
            Assert.Equal(2, info.Current);
            Assert.Equal(failed, info.TotalFailed);
            Assert.Equal(converted, info.TotalConverted);
            Assert.All(errors.Where(e => e != null), e => Assert.Contains(e, viewModel.StatusText));
            // Only decks that converted leave a zip in the destination.
            Assert.Equal(converted, Directory.GetFiles(dest, "*" + Consts.ZIP_EXTENSION).Length);
        }

        [Fact]
        public void StopOnFirstFileProgressAbortsBeforeSecondFile()
        {
            var viewModel = FolderViewModel();
            viewModel.PropertyChanged += (s, e) =>
            {
                // Stops the run as soon as the first deck reports a slide index above zero.
                if (e.PropertyName == "SlideIndex" && viewModel.SlideIndex > 0)
                    viewModel.StopConversionCommand.Execute(null);
            };

            var info = Run(viewModel);

            Assert.Equal((byte)ConversionStatus.ABORTED_BY_USER, info.Status);
            // Only the first deck was reached, and it is counted once, as either converted or
            // failed.
            Assert.Equal(1, info.Current);
            Assert.Equal(Path.Combine(source, "deck.pptx"), info.CurrentFile);
            Assert.Equal(1, info.TotalConverted + info.TotalFailed);
        }

        [Fact]
        public void LinkSetsSourceDestinationAndIncludeFlag()
        {
            var viewModel = new MainWindowViewModel();
            // Values are escaped so spaces and backslashes survive the query string.
            viewModel.ReadLink(Consts.PROTOCOL_PPTX_CONVERT + "?"
                + Consts.SOURCE_PARAMETER_NAME + "=" + Uri.EscapeDataString(@"C:\my decks\a.pptx") + "&"
                + Consts.DEST_PARAMETER_NAME + "=" + Uri.EscapeDataString(@"C:\out") + "&"
                + Consts.INCLUDE_ORIGINAL_PPTX_PARAMETER_NAME + "=true");

            Assert.Equal(@"C:\my decks\a.pptx", viewModel.SourceFile);
            Assert.Equal(@"C:\out", viewModel.DestinationDirectory);
            Assert.True(viewModel.IncludeOriginalPptx);
            // After reading the link, the view model is not in stand-alone mode.
            Assert.False(viewModel.IsStandAlone);
        }
    }
}
