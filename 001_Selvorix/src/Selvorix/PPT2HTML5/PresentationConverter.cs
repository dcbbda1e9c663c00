/*
 * Converts a PowerPoint presentation into an HTML5 page, and can also render slide thumbnails,
 * through one converter object that callers first configure and license. Work goes through a
 * PresentationExtractor, which both opens the source file and, on conversion, builds the document
 * object that HtmlSlideExporter writes out and that can also be serialized to XML. The opened
 * presentation is kept as shared state: its path feeds conversion, and its width and height drive
 * thumbnail scaling. Each public operation has a blocking form that returns a result object and an
 * async form that runs it on a BackgroundWorker and reports through an event. Separate internal
 * Raise methods let the assembly report slide, shape, thumbnail and media progress to subscribers.
 */
namespace Selvorix.PPT2HTML5
{
#region Imports

    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using HtmlExport;
    using Microsoft.Office.Interop.PowerPoint;
    using PowerPointExport;

#endregion

    /// <summary>
    ///     Библиотека для конвертирования MS PowerPoint презентаций в интерактивные HTML5 документы.
    /// </summary>
    public sealed class PresentationConverter :
        MarshalByRefObject
    {
        /// <summary>
        /// Filled once by TestEnvironment in the constructor and not refreshed afterwards; the
        /// conversion and thumbnail paths call TestEnvironment again instead of reading this field.
        /// </summary>
        internal EnvironmentInfo               Environment;

        /// <summary>
        /// Backs SetLicenseKey, GetLicenseInfo and IsLicenseValid; conversion and thumbnail export
        /// both refuse to run unless it reports valid.
        /// </summary>
        internal LicenseManager                License;

        /// <summary>
        /// The long-lived extractor used for opening and for slide image export; conversion builds
        /// a separate one of its own.
        /// </summary>
        private PresentationExtractor          _presentationExtractor;

        /// <summary>
        /// One worker per async operation, so different operations can run side by side, but
        /// starting the same one again while it is busy throws InvalidOperationException.
        /// </summary>
        private BackgroundWorker               _openPresentationWorker;
        private BackgroundWorker               _convertToHtml5Worker;
        private BackgroundWorker               _generateThumbnailsWorker;

        /// <summary>
        /// Shared state: IsPresentationOpened tests it, ConvertToHTML5 takes the source path from
        /// it, and thumbnail fitting reads the slide width and height from it. Nothing in this
        /// class assigns it except SetOpenedResult.
        /// </summary>
        private PresentationOpenedResult       _openedResult;

        /// <summary>
        ///     Открытая презентация.
        /// </summary>
        internal PresentationOpenedResult GetOpenedResult()
        {
            return _openedResult;
        }

        internal void SetOpenedResult( PresentationOpenedResult value )
        {
            _openedResult = value;
        }

        /// <summary>
        ///     Настройки конвертирования.
        /// </summary>
        public Settings              Settings                             { get; private set; }

        /// <summary>
        ///     Открыта ли презентация.
        /// </summary>
        public bool IsPresentationOpened
        {
            // A stored result that carries an error counts as not opened, the same as no result at
            // all.
            get { return GetOpenedResult() != null && !GetOpenedResult().IsErrorReturned; }
        }

        /// <summary>
        ///     Версия HTML5Bridge.
        /// </summary>
        public string Version
        {
            // Read from the running assembly's metadata; GetVersion returns the same string.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        ///     Создает новый экземпляр объекта PresentationConverter.
        /// </summary>
        public PresentationConverter()
        {
            // Workers are created before any handlers are attached, and the handlers are wired
            // only at the end of the constructor.
            _openPresentationWorker   =
                new BackgroundWorker();
            _convertToHtml5Worker     =
                new BackgroundWorker();
            _generateThumbnailsWorker =
                new BackgroundWorker();

            License = new LicenseManager( "LICENSE_ID_PLACEHOLDER", "LICENSE_SECRET_PLACEHOLDER" );

            //получение информации о среде исполнения
            Environment = TestEnvironment();

            // Settings and the extractor both receive this instance, and are created after License
            // and Environment are assigned, so those are already set when they get it.
            Settings = new Settings( this );

            _presentationExtractor = new PresentationExtractor( this );

            // Each DoWork handler calls the matching blocking method with the parameters stored in
            // fields, and each RunWorkerCompleted handler raises the matching public event.
            _openPresentationWorker.RunWorkerCompleted += _openPresentationWorker_RunWorkerCompleted;
            _openPresentationWorker.DoWork             += _openPresentationWorker_DoWork;
            _convertToHtml5Worker.RunWorkerCompleted += _convertToHtml5Worker_RunWorkerCompleted;
            _convertToHtml5Worker.DoWork             += _convertToHtml5Worker_DoWork;
            _generateThumbnailsWorker.RunWorkerCompleted += _generateThumbnailsWorker_RunWorkerCompleted;
            _generateThumbnailsWorker.DoWork             += _generateThumbnailsWorker_DoWork;

            // fix for assembly binding problem

            AppDomain.CurrentDomain.AssemblyResolve += delegate( object sender, ResolveEventArgs args )
            {
                // Runs only when normal probing fails to find an assembly; the requested full name
                // is matched by substring, so any version or culture of these two libraries is
                // served from the embedded copy.
                if( args.Name.Contains( "DocumentFormat.OpenXml" ) )
                {
                    // The library is embedded as a manifest resource of this assembly and read
                    // fully into memory before loading.
                    Stream stream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream( "Selvorix.PPT2HTML5.DocumentFormat.OpenXml.dll" );
                    byte[] block =
                        new byte[stream.Length];
                    stream.Read( block, 0, block.Length );
                    // Loading from a byte array gives an assembly with no file location on disk.
                    return Assembly.Load( block );
                }
                if( args.Name.Contains( "Ionic.Zip" ) )
                {
                    Stream stream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream( "Selvorix.PPT2HTML5.Ionic.Zip.dll" );
                    byte[] block =
                        new byte[stream.Length];
                    stream.Read( block, 0, block.Length );
                    return Assembly.Load( block );
                }
                // Null tells the runtime this handler cannot supply the assembly, so resolution
                // continues or fails as usual.
                return null;
            };
        }

        #region Licensing

        /// <summary>
        /// Установка лицензионного ключа.
        /// </summary>
        public void SetLicenseKey(string licenseKey)
        {
            License.SetLicenseKey( licenseKey );
        }

        public string GetLicenseInfo()
        {
            // вывод состояния лицензии в удобном для пользователя виде
            switch( License.GetState() )
            {
                // Each known state becomes a Russian text that includes the remaining free trial
                // days.
                case LicenseStatus.NotActivated:
                    return String.Format( "неактивированная trial-версия (своб. дней: {0})", 
                        License.GetRemainingFreeDays() );
                case LicenseStatus.FreeTrial:
                    return String.Format( "бесплатная trial-версия (своб. дней: {0})", 
                        License.GetRemainingFreeDays() );
                case LicenseStatus.Invalid:
                    return String.Format( "ключ недействителен (своб. дней: {0})", 
                        License.GetRemainingFreeDays() );
                case LicenseStatus.Expired:
                    return String.Format( "Срок использования закончился (своб. дней: {0})",
                        License.GetRemainingFreeDays() );
                // Any other state, such as an activated key, is described by the license manager's
                // own ToString.
                default:
                    return License.ToString();
            }
        }

        public bool IsLicenseValid()
        {
            return License.IsValid();
        }

        /// <summary>
        /// Получение версии.
        /// </summary>
        public string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #endregion

        #region Static Methods

        /// <summary>
        ///     Проверка среды исполнения на возможность конвертирования.
        /// </summary>
        /// <returns> Информацию о среде.</returns>
        public static EnvironmentInfo TestEnvironment()
        {
            PowerPointVersion? ppVersion;
            // Creating the PowerPoint COM Application fails where PowerPoint is not installed;
            // that and any parse error fall to the empty catch and yield a default
            // EnvironmentInfo.
            try
            {
                // проверка версии установленной PowerPoint
                Application objPPT =
                    new Application();
                // Only the major part of the version string is used, e.g. "16.0" splits to "16",
                // parses to 16 and casts to the enum, which is then compared against
                // PowerPoint_2007.
                ppVersion =
                    (PowerPointVersion?)float.Parse( objPPT.Version.Split( '.' )[0] );

                // конвертировать можно, начиная с версии 12
                return new EnvironmentInfo( ppVersion >= PowerPointVersion.PowerPoint_2007 && ppVersion.HasValue, ppVersion, string.Empty );
            }
            catch
            {
            }
            // PowerPoint недоступен
            return new EnvironmentInfo();
        }

        #endregion // Статические методы

        private string _presentationPath;

        #region Открытие презентаций

        /// <summary>
        ///     Асинхронное открытие презентации.
        /// </summary>
        /// <param name="sourcePresentationPath">Путь к файлу презентации.</param>
        public void OpenPresentationAsync(string sourcePresentationPath)
        {
            // The path is stored in a field because DoWork takes no argument; it must be set
            // before RunWorkerAsync starts the worker.
            _presentationPath =
                sourcePresentationPath;
            _openPresentationWorker.RunWorkerAsync();
        }

        public PresentationOpenedResult OpenPresentation(string sourcePresentationPath)
        {
            _presentationPath =
                sourcePresentationPath;
            // The extractor's result is returned as is; this method does not store it through
            // SetOpenedResult itself.
            return _presentationExtractor.OpenPresentation( _presentationPath );
        }

        #endregion // Открытие презентаций

        #region Конвертирование

        private string          _htmlPath;

        /// <summary>
        ///     Асинхронное конвертирование в html.
        /// </summary>
        public void ConvertToHTML5Async(string htmlPath)
        {
            // Read by the worker's DoWork, which calls ConvertToHTML5 with it on a background
            // thread.
            _htmlPath = htmlPath;

            _convertToHtml5Worker.RunWorkerAsync();
        }

        public ConversionFinishResult ConvertToHTML5(string htmlPath)
        {
            ConversionFinishResult result = new ConversionFinishResult();
            try
            {
                // Failures at any step are thrown and turned into an error result by the catch
                // blocks, so callers get a result rather than an exception.
                if( string.IsNullOrWhiteSpace( htmlPath ) )
                {
                    throw new Exception( "Переменной \"htmlPath\" присвоено недопустимое значение: \"{0}\"" );
                }
                // The length is checked before expansion, so a short relative path can still
                // exceed the limit after GetFullPath and land in the PathTooLongException catch
                // with the same message.
                if( htmlPath.Length > 260 )
                {
                    throw new Exception( "Длина параметра htmlPath больше допустимой длины пути" );
                }
                // Relative paths are resolved against the process's current directory.
                htmlPath =
                    Path.GetFullPath( htmlPath );

                //проверка лицензионного ключа
                if( !License.IsValid() )
                {
                    throw new Exception( "Недействительный лицензионный ключ" );
                }

                //проверка окружения
                if( !TestEnvironment().ReadyToConvertion )
                {
                    throw new Exception(
                        "Ошибка чтения корневой ветви реестра\r\nExcel версий, установленный на компьютере, мог быть изменен" );
                }

                // If nothing was opened, GetOpenedResult is null here and the
                // NullReferenceException ends up in the general catch as an error result.
                _presentationPath =
                    Path.GetFullPath( GetOpenedResult().Presentation.Path );
                
                // Sets the culture of the calling thread for the rest of its life, so number and
                // date formatting after this call is en-US on that thread.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture= new CultureInfo("en-US");

                // A fresh extractor is built for conversion; the shared one from the constructor
                // is not used here.
                PresentationExtractor presentationExtractor = new PresentationExtractor(this);

                var document = presentationExtractor.ConvertPresentation(_presentationPath);

                string resultHtmlDirectory =
                    Path.GetDirectoryName( htmlPath );

                // Only the immediate parent directory of the target file is checked;
                // CreateDirectory also makes any missing parent folders.
                if( !Directory.Exists( resultHtmlDirectory ) )
                {
                    Directory.CreateDirectory( resultHtmlDirectory );
                }

                HtmlSlideExporter generator =
                    new HtmlSlideExporter( document, this );

                // Writes the HTML to the full target path computed above, using the document just
                // built and the converter's settings.
                generator.ExportSlides( htmlPath );

                // When enabled, the same document is also written as XML next to the HTML, e.g.
                // out/index.html gives out/index.xml.
                if( Settings.GenerateXml )
                {
                    using( XmlWriter writer =
                        XmlWriter.Create( Path.ChangeExtension( htmlPath, "xml" ) ) )
                    {
                        new XmlSerializer( document.GetType() ).Serialize(
                            writer, document );
                    }
                }
                result.HtmlPath = htmlPath;

                return result;
            }
            catch( PathTooLongException )
            {
                // Caught before the general handler because it is the more specific type; it gives
                // the same message as the explicit length check.
                result = result.WithError( "Длина параметра htmlPath больше допустимой длины пути" );
                return result;
            }
            catch( Exception e )
            {
                // The exception message is appended to a fixed prefix; the stack trace is not
                // kept.
                result = result.WithError( "Ошибка при конвертации:" + e.Message );
                return result;
            }
        }

        #endregion //Конвертирование

        #region Генерирование миниатюр

        private string      _thumbsFolder;
        private int         _scale;
        private ImageFormat _imageFormat;

        /// <summary>
        ///     Генерирование миниатюр слайдов в папку (асинхронная версия).
        /// </summary>
        /// <param name="thumbsFolder"> Папка для картинок. </param>
        /// <param name="scale">Мастштабный коэффициент.</param>
        /// <param name="imageFormat">Формат изображений.</param>
        public void GenerateThumbnailsAsync(
            string thumbsFolder, int scale = 1, ImageFormat imageFormat = ImageFormat.Png )
        {
            // Stored for the worker, which reads them when DoWork runs.
            _thumbsFolder = thumbsFolder;
            _scale        = scale;
            _imageFormat  = imageFormat;

            // The async path goes through the float overload, so only whole-number scale factors
            // are possible here.
            _generateThumbnailsWorker.RunWorkerAsync();
        }

        /// <summary>
        ///     Генерирование миниатюр слайдов в папку.
        /// </summary>
        /// <param name="thumbsFolder"> Папка для картинок. </param>
        /// <param name="scale">Мастштабный коэффициент.</param>
        /// <param name="imageFormat">Формат изображений.</param>
        public ThumbsGeneratedResult GenerateThumbnails(
            string thumbsFolder, float scale = 1.0f, ImageFormat imageFormat = ImageFormat.Png )
        {
            // A non-null scale selects the fixed-factor branch in GenerateThumbnailsCore, applied
            // equally to both axes; the width and height limits are ignored.
            return GenerateThumbnailsCore( thumbsFolder, scale, 0, 0, imageFormat );
        }

        public ThumbsGeneratedResult GenerateThumbnails(
            string thumbsFolder, int mxaWidth = 800, int maxHeight = 600, ImageFormat imageFormat = ImageFormat.Png )
        {
            // Passing a null scale selects the fit-into-box branch, which derives the factor from
            // the opened slide size.
            return GenerateThumbnailsCore( thumbsFolder, null, mxaWidth, maxHeight, imageFormat );
        }

        internal ThumbsGeneratedResult GenerateThumbnailsCore(
            string thumbsFolder, float? scale = 1.0f, int maxWidth = 0, int maxHeight = 0, ImageFormat imageFormat = ImageFormat.Png )
        {
            // Created before the try block so the catch can return it with the error message
            // attached.
            ThumbsGeneratedResult result =
                new ThumbsGeneratedResult();
            try
            {
                //проверка лицензионного ключа
                if( !License.IsValid() )
                {
                    throw new Exception( "Недействительный лицензионный ключ" );
                }

                //проверка окружения
                if( !TestEnvironment().ReadyToConvertion )
                {
                    throw new Exception(
                        "Ошибка чтения корневой ветви реестра\r\nОфис, установленный на компьютере, мог быть изменен" );
                }

                // Unlike conversion, thumbnail export checks for an opened presentation before
                // touching its size.
                if( !IsPresentationOpened )
                {
                    throw new Exception( "Не открытого документа. Сначала необходимо вызывать метод "+
                                         "OpenPresentation" );
                }

                //проверка путей
                if( string.IsNullOrWhiteSpace( thumbsFolder ) )
                {
                    throw new Exception(
                        "Переменной \"thumbsFolder\" присвоено недопустимое значение: \"{0}\"" );
                }
                if( thumbsFolder.Length > 248 ) //длина пути (256) минус длина имени файла (8)
                {
                    throw new Exception( "{0}\r\nДлина параметра thumbsFolder больше допустимой длины пути" );
                }

                // A given scale goes straight to the export for both axes, e.g. 0.5 halves width
                // and height.
                if( scale != null )
                {
                    result.Thumbs =
                        _presentationExtractor.ExportSlideImages(
                            thumbsFolder, scale.Value, scale.Value, imageFormat );
                }
                else
                {
                    // Start at zero; each branch below overwrites both.
                    float scaleX =
                        0;
                    float scaleY =
                        0;

                    // A box taller than the slide's shape fits by width and a wider one fits by
                    // height, and both axes then share the same factor. For example, 800x600 on a
                    // 960x540 slide uses 800 / 960 ≈ 0.83 for both axes.
                    if( maxHeight * GetOpenedResult().Presentation.Width > maxWidth * GetOpenedResult().Presentation.Height )
                    {
                        // maxWidth / (Width * 0.01) * 0.01 is simply maxWidth / Width; the scale
                        // factor follows from the width limit alone.
                        scaleX =
                            (float)( maxWidth / ( GetOpenedResult().Presentation.Width * 0.01 ) * 0.01 );
                        scaleY =
                            scaleX;
                    }
                    else if( maxHeight * GetOpenedResult().Presentation.Width < maxWidth * GetOpenedResult().Presentation.Height )
                    {
                        // Here the box is relatively wider than the slide, so height governs:
                        // 1000x300 on a 960x540 slide gives 300 * 960 = 288000 < 1000 * 540 =
                        // 540000, so both axes use 300 / 540 ≈ 0.56.
                        scaleY =
                            (float)( maxHeight / ( GetOpenedResult().Presentation.Height * 0.01 ) * 0.01 );
                        scaleX =
                            scaleY;
                    }
                    else
                    {
                        // When the box has the slide's proportions, width and height are scaled
                        // separately and come to the same factor.
                        scaleX =
                            (float)( maxWidth / ( GetOpenedResult().Presentation.Width * 0.01 ) * 0.01 );
                        // With both limits at zero the products on each side are equal, so this
                        // branch yields a factor of 0 for both axes.
                        scaleY =
                            (float)( maxHeight / ( GetOpenedResult().Presentation.Height * 0.01 ) * 0.01 );

                    }

                    // The shared extractor writes the images and returns what is stored as the
                    // result's thumbnail list.
                    result.Thumbs =
                        _presentationExtractor.ExportSlideImages(
                            thumbsFolder, scaleX, scaleY, imageFormat );
                }
                return result;
            }
            catch( Exception e )
            {
                // Any failure, including the checks above, comes back as an error inside the
                // result rather than as an exception.
                return result.SetError( e.Message );
            }
        }

        #endregion // Генерирование миниатюр

        #region Асинхронные методы

        /// <summary>
        ///     Асинхронно открывает презентацию.
        /// </summary>
        private void _openPresentationWorker_DoWork(
            object sender, DoWorkEventArgs e )
        {
            // Runs on a thread-pool thread; an exception thrown here is captured by the worker
            // instead of reaching the caller.
            e.Result = OpenPresentation( _presentationPath );
        }

        /// <summary>
        ///     Завершает открытие презентации.
        /// </summary>
        private void _openPresentationWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e )
        {
            // RunWorkerCompleted runs on the synchronization context captured when the worker
            // started, such as a UI thread.
            RaisePresentationOpened( e.Result as PresentationOpenedResult );
        }
        /// <summary>
        ///     Асинхронно конвертирует презентацию.
        /// </summary>
        private void _convertToHtml5Worker_DoWork(
            object sender, DoWorkEventArgs e )
        {
            // ConvertToHTML5 catches its own exceptions, so failures arrive inside the result
            // object instead of as a worker error.
            e.Result = ConvertToHTML5( _htmlPath );
        }

        /// <summary>
        ///     Завершает конвертирование презаентации.
        /// </summary>
        private void _convertToHtml5Worker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e )
        {
            // The as cast gives null if the worker produced no result of this type, and that null
            // is passed to the event handlers.
            RaiseConversionEnd( e.Result as ConversionFinishResult );
        }

        /// <summary>
        ///     Асинхронно генерируем рисунки.
        /// </summary>
        private void _generateThumbnailsWorker_DoWork(
            object sender, DoWorkEventArgs e )
        {
            // The stored int scale is cast to float, which selects the fixed-factor overload
            // rather than the box-fitting one.
            e.Result = GenerateThumbnails( _thumbsFolder, (float)_scale, _imageFormat );
        }

        /// <summary>
        ///     Завершает генерацию рисунков.
        /// </summary>
        private void _generateThumbnailsWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e )
        {
            // Raised whether the export succeeded or not; handlers tell the two apart from the
            // result.
            RaiseThumbsGenerated( e.Result as ThumbsGeneratedResult );
        }

        #endregion // Асинхронные методы

        #region Служебные методы

        /// <summary>
        ///     Событие момент начала обработки айтема изображения.
        /// </summary>
        /// <param name="slideNum">Номер фрейма.</param>
        /// <param name="framesCount">Всего фреймов.</param>
        /// <param name="thumb">Путь к полученого рисунку.</param>
        internal void RaiseThumbItemProcess( int slideNum, int framesCount, string thumb )
        {
            // Handlers run synchronously on whichever thread calls this method, not through the
            // worker's completion path.
            if( OnThumbItemProcess != null )
            {
                OnThumbItemProcess( slideNum, framesCount, thumb );
            }
        }

        /// <summary>
        /// Subscribers receive the slide number, the total and the path of the written image.
        /// </summary>
        public event OnThumbItemProcessDelegate OnThumbItemProcess;

        /// <summary>
        ///     Событие завершения генерации миниатюр.
        /// </summary>
        /// <param name="result">Результат</param>
        internal void RaiseThumbsGenerated(
            ThumbsGeneratedResult result )
        {
            // Called from the thumbnail worker's completion, so handlers run on the worker's
            // captured context.
            if( OnThumbsGenerated != null )
            {
                OnThumbsGenerated( result );
            }
        }

        public event OnThumbsGeneratedDelegate OnThumbsGenerated;

        /// <summary>
        ///     Событие завершения открытия презентации.
        /// </summary>
        /// <param name="result">Результат</param>
        internal void RaisePresentationOpened(
            PresentationOpenedResult result )
        {
            // Raised for async opens only; the blocking OpenPresentation returns its result
            // directly without raising this.
            if( OnPresentationOpened != null )
            {
                OnPresentationOpened( result );
            }
        }

        public event OnPresentationOpenedDelegate OnPresentationOpened;

        /// <summary>
        ///     Событие завершения конвертирования.
        /// </summary>
        /// <param name="result">Результат конвертирования.</param>
        internal void RaiseConversionEnd( ConversionFinishResult result )
        {
            // With no subscribers the conversion result is simply dropped.
            if( OnConversionEnd != null )
            {
                OnConversionEnd( result );
            }
        }

        public event OnConversionFinishDelegate OnConversionEnd;

        /// <summary>
        ///     Событие момента начала обработки слайда.
        /// </summary>
        /// <param name="slideNum">Номер слайда.</param>
        /// <param name="slidesCount">всего слайдов.</param>
        internal void RaiseSlideProcess( int slideNum, int slidesCount )
        {
            // Internal, so only code in this assembly can fire it; the public event is the
            // subscription point.
            if( OnSlideProcess != null )
            {
                OnSlideProcess( slideNum, slidesCount );
            }
        }

        public event OnSlideProcessDelegate OnSlideProcess;

        /// <summary>
        ///     Событие момента начала обработки элемента слайда.
        /// </summary>
        /// <param name="shapeNum">Номер элемента.</param>
        /// <param name="shapesCount">Всего элементов.</param>
        internal void RaiseShapeProcess( int shapeNum, int shapesCount )
        {
            // As with the other progress events, the null check means nothing happens when no
            // handler is attached.
            if( OnShapeProcess != null )
            {
                OnShapeProcess( shapeNum, shapesCount );
            }
        }

        public event OnShapeProcessDelegate OnShapeProcess;

        /// <summary>
        /// Событие момента начала конвертирования видео.
        /// </summary>
        /// <param name="format">Формат файла.</param>
        internal void RaiseVideoConversionStart( VideoFormat format )
        {
            // Start and finish are separate events, so subscribers can pair them by format.
            if( OnVideoConversionStart != null )
            {
                OnVideoConversionStart( format );
            }
        }

        public event OnVideoConversionStart OnVideoConversionStart;

        /// <summary>
        /// Событие момента окончания конвертирования видео.
        /// </summary>
        /// <param name="format">Формат файла.</param>
        internal void RaiseVideoConversionFinish( VideoFormat format )
        {
            if( OnVideoConversionFinish != null )
            {
                OnVideoConversionFinish( format );
            }
        }

        public event OnVideoConversionFinish OnVideoConversionFinish;

        /// <summary>
        /// Событие момента начала конвертирования аудио.
        /// </summary>
        /// <param name="format">Формат файла.</param>
        internal void RaiseAudioConversionStart( AudioFormat format )
        {
            // Audio events mirror the video ones and carry the target audio format.
            if( OnAudioConversionStart != null )
            {
                OnAudioConversionStart( format );
            }
        }

        public event OnAudioConversionStart OnAudioConversionStart;

        /// <summary>
        /// Событие момента окончания конвартирования аудио.
        /// </summary>
        /// <param name="format">Формат файла.</param>
        internal void RaiseAudioConversionFinish( AudioFormat format )
        {
            // Handlers see the same format value that was passed to the start event.
            if( OnAudioConversionFinish != null )
            {
                OnAudioConversionFinish( format );
            }
        }

        public event OnAudioConversionFinish OnAudioConversionFinish;

        #endregion // Служебные методы
    }
}
