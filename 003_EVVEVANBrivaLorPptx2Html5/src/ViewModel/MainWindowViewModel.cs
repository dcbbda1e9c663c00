/*
 * View model for the converter screens. Its commands start a run on a background task, ask a run
 * to stop, and clear a finished run. A run converts one file, or each pptx in a folder sorted by
 * name. Each file is packed into a zip in the destination that holds its HTML folder, metadata,
 * first thumbnail and, optionally, the original pptx. Report serialises the shared ConvertInfo to
 * the destination before raising change notifications, so the run can also be followed through
 * that file. CanBack guards both StartConversion and Clear, so neither acts while a run is in
 * progress.
 */
namespace EVVEVAN.BrivaLor.Pptx2Html5.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using System.Xml.Serialization;

    using EVVEVAN.BrivaLor.PowerPoint;

    using Ionic.Zip;

    using Selvorix.PPT2HTML5;

    /// <summary>
    /// Holds no WPF type, so it also loads under Mono. The progress of a run lives in a
    /// ConvertInfo, which is written as Consts.XML_FILE_NAME in the destination after each step.
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Built once and reused by every Report call.
        /// </summary>
        private static readonly XmlSerializer InfoSerializer = new XmlSerializer(typeof(ConvertInfo));

        /// <summary>
        /// ConversionStatus and the progress properties read straight from this object, so the XML
        /// file and the view show the same values; Clear replaces it.
        /// </summary>
        private ConvertInfo info = new ConvertInfo();
        private bool canBack = true;
        /// <summary>
        /// Shape progress is kept outside ConvertInfo, so it never reaches the XML file.
        /// </summary>
        private int shapeIndex;
        private int shapesCount;
        private string statusText;
        /// <summary>
        /// The stop command sets this while the background run reads it, hence volatile.
        /// </summary>
        private volatile bool stopRequested;

        public MainWindowViewModel()
        {
            // Stays true unless ReadLink is called.
            this.IsStandAlone = true;
            this.ConvertPptx2Html5Command = new RelayCommand(this.StartConversion);
            // Stopping only sets the flag; ConvertFiles checks it between files.
            this.StopConversionCommand = new RelayCommand(() => this.stopRequested = true);
            this.BackCommand = new RelayCommand(this.Clear);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ConversionTypeEnum[] ConversionTypes
        {
            get { return (ConversionTypeEnum[])Enum.GetValues(typeof(ConversionTypeEnum)); }
        }

        public ConversionTypeEnum ConversionType { get; set; }

        public string SourceFile { get; set; }

        public string SourceDirectory { get; set; }

        public string DestinationDirectory { get; set; }

        public bool IncludeOriginalPptx { get; set; }

        /// <summary>
        /// False when another program started this one with a pptxconvert:// link.
        /// </summary>
        public bool IsStandAlone { get; private set; }

        /// <summary>
        /// False while a conversion runs.
        /// </summary>
        public bool CanBack
        {
            get { return this.canBack; }
            private set
            {
                this.canBack = value;
                this.OnPropertyChanged("CanBack");
            }
        }

        public ConversionStatus ConversionStatus
        {
            // ConvertInfo stores the status as a byte; it is cast to and from ConversionStatus
            // here.
            get { return (ConversionStatus)this.info.Status; }
            set
            {
                this.info.Status = (byte)value;
                this.OnPropertyChanged("ConversionStatus");
            }
        }

        public int FilesCount
        {
            get { return this.info.Total; }
        }

        public int CurrentFileIndex
        {
            get { return this.info.Current; }
        }

        public string CurrentFile
        {
            get { return this.info.CurrentFile; }
        }

        public int SlideIndex
        {
            get { return this.info.CurrentFileSlideIndex; }
        }

        public int SlidesCount
        {
            get { return this.info.CurrentFileTotalSlide; }
        }

        public int ShapeIndex
        {
            get { return this.shapeIndex; }
        }

        public int ShapesCount
        {
            get { return this.shapesCount; }
        }

        public bool IsVideoConverting
        {
            get { return this.info.IsVideoConverting; }
        }

        public bool IsAudioConverting
        {
            get { return this.info.IsAudioConverting; }
        }

        /// <summary>
        /// The outcome of the finished run, followed by the error of each failed file.
        /// </summary>
        public string StatusText
        {
            get { return this.statusText; }
        }

        public ICommand ConvertPptx2Html5Command { get; private set; }

        public ICommand StopConversionCommand { get; private set; }

        public ICommand BackCommand { get; private set; }

        /// <summary>
        /// Takes the source file, the destination and the include flag from a link such as
        /// pptxconvert://?Source=C%3A%5Ca.pptx&amp;Dest=C%3A%5Cout&amp;IncludeOriginalPptx=true.
        /// </summary>
        public void ReadLink(string link)
        {
            this.IsStandAlone = false;
            this.ConversionType = ConversionTypeEnum.SingleFile;

            // Everything after the first '?' is split on '&'. For ?Source=C%3A%5Ca.pptx&Dest=x
            // this gives Source = C:\a.pptx and Dest = x. With no '?', IndexOf returns -1, so the
            // whole link is parsed.
            foreach (var parameter in link.Substring(link.IndexOf('?') + 1).Split('&'))
            {
                // Splitting into at most two parts keeps any further '=' inside the value; a
                // parameter with no '=' gets an empty value.
                var pair = parameter.Split(new[] { '=' }, 2);
                var value = pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : string.Empty;

                // Names are compared case-sensitively and unknown names are ignored.
                // IncludeOriginalPptx is true only for a value that parses as a true boolean.
                if (pair[0] == Consts.SOURCE_PARAMETER_NAME)
                    this.SourceFile = value;
                else if (pair[0] == Consts.DEST_PARAMETER_NAME)
                    this.DestinationDirectory = value;
                else if (pair[0] == Consts.INCLUDE_ORIGINAL_PPTX_PARAMETER_NAME)
                    this.IncludeOriginalPptx = bool.TryParse(value, out var include) && include;
            }
        }

        private void StartConversion()
        {
            // A stand-alone user can go back to the settings page while a run goes on; that run
            // is not started twice.
            if (!this.CanBack)
                return;

            // The flag is cleared first, so a stop from an earlier run does not end this one.
            this.stopRequested = false;
            // CanBack turns false before the task starts, so a second call returns at once.
            this.CanBack = false;
            this.ConversionStatus = ConversionStatus.STARTED;
            // The run happens on a pool thread, so PropertyChanged is raised from that thread.
            Task.Run(() => this.Run());
        }

        private void Run()
        {
            // Gets one line for each failed file, or for an exception that ended the run.
            var errors = new StringBuilder();
            try
            {
                this.ConvertFiles(errors);
            }
            catch (Exception e)
            {
                // A missing source or an unwritable destination ends the run here.
                this.info.Status = (byte)ConversionStatus.FAILED;
                errors.AppendLine().Append(e.Message);
            }

            // For example "PARTIALLY_COMPLETED: 2 converted, 1 failed", followed on new lines by
            // entries such as "b.pptx: message".
            this.statusText = string.Format(
                "{0}: {1} converted, {2} failed",
                this.ConversionStatus,
                this.info.TotalConverted,
                this.info.TotalFailed) + errors;
            this.OnPropertyChanged("StatusText");
            // CanBack is restored before the final status is announced.
            this.CanBack = true;

            // Told last, so whoever waits for the final status finds the run wholly finished.
            this.OnPropertyChanged("ConversionStatus");
        }

        private void ConvertFiles(StringBuilder errors)
        {
            // A folder run takes only its top-level pptx files, sorted ordinally and without
            // regard to case, so the order is stable.
            var files = this.ConversionType == ConversionTypeEnum.SingleFile
                            ? new[] { this.SourceFile }
                            : Directory.GetFiles(this.SourceDirectory, "*.pptx")
                                  .OrderBy(file => file, StringComparer.OrdinalIgnoreCase)
                                  .ToArray();

            // The destination must exist before Report first writes the progress file into it.
            Directory.CreateDirectory(this.DestinationDirectory);
            // The total is known before the first file starts, so the view can show, for example,
            // 0 of 5.
            this.info.Total = files.Length;
            this.Report("FilesCount");

            // A stop takes effect before the next file; the current one is finished.
            for (var i = 0; i < files.Length && !this.stopRequested; i++)
            {
                // The index is one-based, so the first file gives 1.
                this.info.Current = i + 1;
                this.info.CurrentFile = files[i];
                // The slide counters are reset, so the previous file's values do not linger.
                this.info.CurrentFileSlideIndex = 0;
                this.info.CurrentFileTotalSlide = 0;
                this.Report("CurrentFileIndex", "CurrentFile", "SlideIndex", "SlidesCount");

                // ConvertFile catches its own exceptions, so one bad file does not stop the rest.
                var error = this.ConvertFile(files[i]);
                if (error == null)
                {
                    this.info.TotalConverted++;
                }
                else
                {
                    this.info.TotalFailed++;
                    errors.AppendLine().Append(Path.GetFileName(files[i])).Append(": ").Append(error);
                }
                // With no names, Report only rewrites the file; the converted and failed counts
                // have no property of their own.
                this.Report();
            }

            // A stop wins even if the last file had already finished. Otherwise, for example, 2
            // converted and 1 failed gives PARTIALLY_COMPLETED, and a folder with no pptx gives
            // COMPLETED.
            if (this.stopRequested)
                this.info.Status = (byte)ConversionStatus.ABORTED_BY_USER;
            else if (this.info.TotalFailed == 0)
                this.info.Status = (byte)ConversionStatus.COMPLETED;
            else if (this.info.TotalConverted == 0)
                this.info.Status = (byte)ConversionStatus.FAILED;
            else
                this.info.Status = (byte)ConversionStatus.PARTIALLY_COMPLETED;
            // Writes the final status to the file; Run raises the ConversionStatus notification
            // later.
            this.Report();
        }

        /// <summary>
        /// Returns the error message, or null when the package was written.
        /// </summary>
        private string ConvertFile(string file)
        {
            // A unique temporary folder for each file, removed in finally.
            var workFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                // One converter per file: an open presentation cannot be released on Mono.
                var converter = new PresentationConverter();
                // Each slide rewrites the progress file through Report.
                converter.OnSlideProcess += (slideNum, slidesCount) =>
                    {
                        this.info.CurrentFileSlideIndex = slideNum;
                        this.info.CurrentFileTotalSlide = slidesCount;
                        this.Report("SlideIndex", "SlidesCount");
                    };
                // Shape progress is raised directly, so the file is not rewritten for every shape.
                converter.OnShapeProcess += (shapeNum, shapesCount) =>
                    {
                        this.shapeIndex = shapeNum;
                        this.shapesCount = shapesCount;
                        this.OnPropertyChanged("ShapeIndex");
                        this.OnPropertyChanged("ShapesCount");
                    };
                // The flags are set around each media conversion; the format is not used.
                converter.OnVideoConversionStart += format => this.SetVideoConverting(true);
                converter.OnVideoConversionFinish += format => this.SetVideoConverting(false);
                converter.OnAudioConversionStart += format => this.SetAudioConverting(true);
                converter.OnAudioConversionFinish += format => this.SetAudioConverting(false);

                var opened = converter.OpenPresentation(file);
                if (opened.IsErrorReturned)
                    return opened.ErrorMessage;

                // The HTML is written under workFolder/FOLDER_NAME, and that folder is added to
                // the zip under the same name.
                var htmlFolder = Path.Combine(workFolder, Consts.FOLDER_NAME);
                var name = Path.GetFileNameWithoutExtension(file);
                // The HTML file takes the source name without its extension: a.pptx becomes
                // a.html.
                var converted = converter.ConvertToHTML5(Path.Combine(htmlFolder, name + ".html"));
                if (converted.IsErrorReturned)
                    return converted.ErrorMessage;

                // Thumbnails are made after the conversion, at the scale held in the converter's
                // settings.
                var thumbs = converter.GenerateThumbnails(
                    Path.Combine(workFolder, "thumbs"), converter.Settings.ThumbnailsScale);
                if (thumbs.IsErrorReturned)
                    return thumbs.ErrorMessage;

                // Each package gets a fresh Guid. PptxFileName stays null when the original is not
                // included.
                var metadata = new Metadata
                                   {
                                       Guid = Guid.NewGuid(),
                                       Width = opened.Presentation.Width,
                                       Height = opened.Presentation.Height,
                                       HtmlFileName = Path.GetFileName(converted.HtmlPath),
                                       PptxFileName = this.IncludeOriginalPptx ? Path.GetFileName(file) : null
                                   };
                // The metadata is serialised to memory so it can be added as a zip entry without a
                // temporary file.
                var metadataXml = new MemoryStream();
                new XmlSerializer(typeof(Metadata)).Serialize(metadataXml, metadata);

                using (var zip = new ZipFile())
                {
                    zip.AddDirectory(htmlFolder, Consts.FOLDER_NAME);
                    zip.AddEntry(Consts.METADATA_FILE_NAME, metadataXml.ToArray());
                    // Only the first thumbnail goes into the package.
                    zip.AddEntry(Consts.THUMBNAIL_FILE_NAME, File.ReadAllBytes(thumbs.Thumbs[0]));
                    // An empty path puts the original pptx at the root of the zip.
                    if (this.IncludeOriginalPptx)
                        zip.AddFile(file, string.Empty);
                    zip.Save(Path.Combine(this.DestinationDirectory, name + Consts.ZIP_EXTENSION));
                }
                return null;
            }
            catch (Exception e)
            {
                // Any exception becomes this file's error message.
                return e.Message;
            }
            finally
            {
                // The temporary folder is removed after success and after failure alike.
                if (Directory.Exists(workFolder))
                    Directory.Delete(workFolder, true);
            }
        }

        private void SetVideoConverting(bool value)
        {
            this.info.IsVideoConverting = value;
            this.Report("IsVideoConverting");
        }

        private void SetAudioConverting(bool value)
        {
            this.info.IsAudioConverting = value;
            this.Report("IsAudioConverting");
        }

        /// <summary>
        /// Writes the progress file, then tells the view which values changed.
        /// </summary>
        private void Report(params string[] propertyNames)
        {
            // File.Create replaces the previous content, so the file always holds the latest
            // state.
            using (var stream = File.Create(Path.Combine(this.DestinationDirectory, Consts.XML_FILE_NAME)))
            {
                InfoSerializer.Serialize(stream, this.info);
            }

            foreach (var propertyName in propertyNames)
                this.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Clears the finished run, so that a new one can start.
        /// </summary>
        private void Clear()
        {
            // Ignored while a run is in progress.
            if (!this.CanBack)
                return;

            this.info = new ConvertInfo();
            this.shapeIndex = 0;
            this.shapesCount = 0;
            this.statusText = null;

            // An empty name tells the view that every value changed.
            this.OnPropertyChanged(string.Empty);
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local, so the null check and the call use the same
            // delegate.
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
