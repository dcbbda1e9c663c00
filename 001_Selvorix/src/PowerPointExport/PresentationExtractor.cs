/*
 * Converts a PowerPoint file into a PPresentation model by driving PowerPoint through COM interop.
 * OpenPresentation checks the environment and opens the file. ConvertPresentation saves an Open
 * XML copy, unzips it, reopens the copy and walks the selected slides. ProcessSlide reads notes,
 * title, transition and animations, then ProcessShape records each shape's geometry, text runs,
 * media and PNG image before the shapes are deleted so ExportBackground renders only the
 * background. A blank scratch slide at the end is shared by the measuring and fallback export
 * helpers, and the slide and shape cursor fields must be set before ProcessShape runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace PowerPointExport
{
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.PowerPoint;
    using Selvorix.PPT2HTML5;
    using Selvorix.PPT2HTML5.PowerPoint;
    using Selvorix.PPT2HTML5.Helpers;
    using ColorUtilities;
    using FontRegistry;
    using MediaConversion;
    using Mapping;
    using PlaceholderMapping;
    using PptBulletText;
    using SlideMedia;
    using Utilities;

    /// <summary>
    /// Holds the COM application and presentation, the output model and a cursor (slide index,
    /// slide, shape index, shape) that the processing methods read instead of passing arguments.
    /// The cursor and counters are overwritten for each slide and shape, so the methods assume a
    /// single conversion in progress on an instance.
    /// </summary>
    class PresentationExtractor
    {
        /// <summary>
        /// Owner of Settings, License, Environment, the opened-result store and the progress events
        /// raised during conversion.
        /// </summary>
        private PresentationConverter converter;
        /// <summary>
        /// Created lazily by OpenInPowerPoint and released and set to null by ClosePowerPoint; null
        /// means no PowerPoint process is held.
        /// </summary>
        private Application application;
        /// <summary>
        /// The presentation currently open; OpenInPowerPoint only opens a file while this is null,
        /// so it must be closed before another file is opened.
        /// </summary>
        private Presentation sourcePresentation;

        /// <summary>
        /// One-based numbers of the slides to convert, always within 1 to the slide count minus
        /// one, which keeps the appended scratch slide out of the output.
        /// </summary>
        private List<Int32> selectedSlides;

        /// <summary>
        /// One-based index of the slide being processed; passed minus one as a zero-based index to
        /// SlideShapeReader and used in background and media file names.
        /// </summary>
        private Int32 slideIndex;
        private PSlide currentSlide;
        private Slide sourceSlide;
        /// <summary>
        /// One-based index into sourceSlide.Shapes for the shape being processed; the measuring
        /// helpers re-read the shape through this index, and animation assignment compares it with
        /// each entry's ZOrderPozition.
        /// </summary>
        private Int32 shapeIndex;
        private Shape sourceShape;
        private PShape currentShape;
        public PPresentation Presentation;

        /// <summary>
        /// Output buffers for the Measure helpers, passed by ref; width and height are reset to
        /// zero before a shadow measurement so a failed measurement leaves zero.
        /// </summary>
        private Single measuredWidth = 0;
        private Single measuredHeight = 0;
        private Single measuredLeft;
        private Single measuredTop;

        /// <summary>
        /// Number of the next imageN.png written to TempDataImagesFolder; starts at 1 for each
        /// conversion and is advanced after each shape image export, including inside ProcessAudio
        /// and ProcessVideo.
        /// </summary>
        private Int32 imageCounter;
        /// <summary>
        /// Running count of extracted text characters across the whole conversion, counted before
        /// HTML escaping.
        /// </summary>
        private Int32 textLength = 0;
        /// <summary>
        /// Reset only at the start of a conversion, raised when a shape yields text, media or an
        /// image and lowered when media processing fails; ProcessShape adds the shape to the slide
        /// only while it is above zero.
        /// </summary>
        private Int32 shapeCounter = 0;

        /// <summary>
        /// CSS class names used when no row in the matching effect table fits an animation; they
        /// stay null when the settings document lacks the FadeEffects attributes.
        /// </summary>
        private String defaultFadeIn;
        private String defaultFadeOut;
        private String defaultEmphasis;
        private String defaultPath;
        private String defaultSpecial;

        /// <summary>
        /// Lookup tables mapping PowerPoint effects to CSS, one per animation category; they start
        /// empty, so if LoadEffectSettings throws partway the later tables stay empty and their
        /// animations fall back to the default class.
        /// </summary>
        private List<PAnimation> fadeInEffects = new List<PAnimation>();
        private List<PAnimation> fadeOutEffects = new List<PAnimation>();
        private List<PAnimation> emphasisEffects = new List<PAnimation>();
        private List<PAnimation> pathEffects = new List<PAnimation>();
        private List<PAnimation> specialEffects = new List<PAnimation>();

        /// <summary>
        /// Builds an empty model and loads the effect tables; PowerPoint is not started until a
        /// presentation is opened.
        /// </summary>
        public PresentationExtractor(PresentationConverter converter)
        {
            Presentation = new PPresentation();

            this.converter = converter;

            LoadEffectSettings();
        }

        /// <summary>
        /// Runs the guards in order (license, environment, null path, file existence), opens the
        /// file and fills the result with author, title, slide size and count. Every failure, the
        /// guards included, is caught and turned into an error result whose message starts with
        /// "Unable to open presentation: ", so callers check IsErrorReturned rather than catching.
        /// On success the result is stored on the converter, where later export methods read the
        /// slide size back.
        /// </summary>
        public PresentationOpenedResult OpenPresentation(String path)
        {
            PresentationOpenedResult result = new PresentationOpenedResult();
            try
            {
                if (!converter.License.IsValid())
                    throw new Exception("Converter is already running.");

                if (!PresentationConverter.TestEnvironment().ReadyToConvertion)
                    throw new Exception("Components aren't approperly installed.");

                if (path == null)
                    throw new Exception("Path to presentation cannot be null");

                String fullPath = Path.GetFullPath(path);
                if (!File.Exists(fullPath))
                    throw new Exception(String.Format("File {0} not found.", fullPath));

                // Quits the whole PowerPoint instance when a presentation is already open, because
                // OpenInPowerPoint opens nothing while sourcePresentation is set.
                if (sourcePresentation != null)
                    ClosePowerPoint();

                OpenInPowerPoint(fullPath);

                result.Presentation.Author = GetDocumentProperty("Author");
                result.Presentation.Title = GetDocumentProperty("Title");
                // Page setup sizes are in points and the casts truncate them; for example a width
                // of 960.5 is stored as 960.
                result.Presentation.Width = (Int32)sourcePresentation.PageSetup.SlideWidth;
                result.Presentation.Height = (Int32)sourcePresentation.PageSetup.SlideHeight;
                result.Presentation.SlidesCount = sourcePresentation.Slides.Count;
                result.Presentation.Path = fullPath;

                // ExportThumbnails and ExportSlideImages read Width and Height back through
                // GetOpenedResult, so they need a successful open first.
                converter.SetOpenedResult(result);

                return result;
            }
            catch (Exception ex)
            {
                return result.SetError("Unable to open presentation: " + ex.Message);
            }
        }

        /// <summary>
        /// Reuses an existing Application and opens the file read-only, not as untitled and without
        /// a window; when a presentation is already open the path is ignored.
        /// </summary>
        private void OpenInPowerPoint(String path)
        {
            if (application == null)
            {
                application = new Application();
            }

            if (sourcePresentation == null)
                sourcePresentation = application.Presentations.Open(path, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
        }

        /// <summary>
        /// Closes and releases the presentation before quitting and releasing the application, then
        /// forces a collection and waits for finalizers so the runtime callable wrappers are freed.
        /// A second call does nothing because application is then null, and any COM error is
        /// swallowed.
        /// </summary>
        private void ClosePowerPoint()
        {
            try
            {
                if (application == null)
                    return;

                if (sourcePresentation != null)
                {
                    sourcePresentation.Close();
                    Marshal.ReleaseComObject(sourcePresentation);
                    sourcePresentation = null;
                }

                application.Quit();

                Marshal.ReleaseComObject(application);
                application = null;

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch { }
        }

        /// <summary>
        /// Reads the embedded Settings.xml resource as the default and replaces it with
        /// Settings\Settings.xml from the application base directory when that file exists and
        /// parses; a local file that fails to load leaves the embedded one in use. The five default
        /// class names come from attributes of the first FadeEffects element, and each table is
        /// built from the Effect elements under its own section element.
        /// </summary>
        private void LoadEffectSettings()
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Selvorix.PPT2HTML5.Settings.xml");
            String xml;
            using (StreamReader reader = new StreamReader(stream))
                xml = reader.ReadToEnd();
            XDocument document = XDocument.Parse(xml);
            String localPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Settings\Settings.xml");
            if (File.Exists(localPath))
                try { document = XDocument.Load(localPath); } catch { }
            try
            {
                XElement fadeEffects = document.Descendants("FadeEffects").FirstOrDefault();
                defaultFadeIn = fadeEffects.Attribute("FadeIn").Value;
                defaultFadeOut = fadeEffects.Attribute("FadeOut").Value;
                // The attribute is read under the name Empahsis, so a settings file must use that
                // exact spelling for the emphasis default to be found.
                defaultEmphasis = fadeEffects.Attribute("Empahsis").Value;
                defaultPath = fadeEffects.Attribute("Path").Value;
                defaultSpecial = fadeEffects.Attribute("Special").Value;

                // Name and Direction are parsed as enum names ignoring case, and an absent Amount,
                // Color or Direction attribute yields null; for example an Effect element with
                // only Name and Css gives a row whose Amount, Color and Direction are all null. An
                // unknown name throws and ends loading, leaving this and every later table as it
                // was.
                fadeInEffects = document.Descendants("FadeInEffects").FirstOrDefault().Descendants("Effect").Select(effect => new PAnimation
                {
                    EffectName = (PAnimationEffectName)Enum.Parse(typeof(PAnimationEffectName), effect.Attribute("Name").Value, true),
                    CssEffect = effect.Attribute("Css").Value,
                    EffectAmount = effect.Attribute("Amount") == null ? null : (Int32?)Int32.Parse(effect.Attribute("Amount").Value),
                    EffectColor = effect.Attribute("Color") == null ? null : effect.Attribute("Color").Value,
                    EffectDirection = effect.Attribute("Direction") == null ? null : (PAnimationEffectDirection?)Enum.Parse(typeof(PAnimationEffectDirection), effect.Attribute("Direction").Value, true)
                }).ToList();

                fadeOutEffects = document.Descendants("FadeOutEffects").FirstOrDefault().Descendants("Effect").Select(effect => new PAnimation
                {
                    EffectName = (PAnimationEffectName)Enum.Parse(typeof(PAnimationEffectName), effect.Attribute("Name").Value, true),
                    CssEffect = effect.Attribute("Css").Value,
                    EffectAmount = effect.Attribute("Amount") == null ? null : (Int32?)Int32.Parse(effect.Attribute("Amount").Value),
                    EffectColor = effect.Attribute("Color") == null ? null : effect.Attribute("Color").Value,
                    EffectDirection = effect.Attribute("Direction") == null ? null : (PAnimationEffectDirection?)Enum.Parse(typeof(PAnimationEffectDirection), effect.Attribute("Direction").Value, true)
                }).ToList();

                emphasisEffects = document.Descendants("EmphEffects").FirstOrDefault().Descendants("Effect").Select(effect => new PAnimation
                {
                    EffectName = (PAnimationEffectName)Enum.Parse(typeof(PAnimationEffectName), effect.Attribute("Name").Value, true),
                    CssEffect = effect.Attribute("Css").Value,
                    EffectAmount = effect.Attribute("Amount") == null ? null : (Int32?)Int32.Parse(effect.Attribute("Amount").Value),
                    EffectColor = effect.Attribute("Color") == null ? null : effect.Attribute("Color").Value,
                    EffectDirection = effect.Attribute("Direction") == null ? null : (PAnimationEffectDirection?)Enum.Parse(typeof(PAnimationEffectDirection), effect.Attribute("Direction").Value, true)
                }).ToList();

                pathEffects = document.Descendants("PathEffects").FirstOrDefault().Descendants("Effect").Select(effect => new PAnimation
                {
                    EffectName = (PAnimationEffectName)Enum.Parse(typeof(PAnimationEffectName), effect.Attribute("Name").Value, true),
                    CssEffect = effect.Attribute("Css").Value,
                    EffectAmount = effect.Attribute("Amount") == null ? null : (Int32?)Int32.Parse(effect.Attribute("Amount").Value),
                    EffectColor = effect.Attribute("Color") == null ? null : effect.Attribute("Color").Value,
                    EffectDirection = effect.Attribute("Direction") == null ? null : (PAnimationEffectDirection?)Enum.Parse(typeof(PAnimationEffectDirection), effect.Attribute("Direction").Value, true)
                }).ToList();

                specialEffects = document.Descendants("SpecialEffects").FirstOrDefault().Descendants("Effect").Select(effect => new PAnimation
                {
                    EffectName = (PAnimationEffectName)Enum.Parse(typeof(PAnimationEffectName), effect.Attribute("Name").Value, true),
                    CssEffect = effect.Attribute("Css").Value,
                    EffectAmount = effect.Attribute("Amount") == null ? null : (Int32?)Int32.Parse(effect.Attribute("Amount").Value),
                    EffectColor = effect.Attribute("Color") == null ? null : effect.Attribute("Color").Value,
                    EffectDirection = effect.Attribute("Direction") == null ? null : (PAnimationEffectDirection?)Enum.Parse(typeof(PAnimationEffectDirection), effect.Attribute("Direction").Value, true)
                }).ToList();
            }
            catch { }
        }

        /// <summary>
        /// BuiltInDocumentProperties is exposed as a late-bound COM object, so the Item indexer and
        /// the Value property are reached through InvokeMember. A property that exists but has no
        /// value gives an empty string; a lookup that throws propagates, which OpenPresentation
        /// turns into an error result.
        /// </summary>
        private String GetDocumentProperty(String name)
        {
            Object properties = sourcePresentation.BuiltInDocumentProperties;
            Type type = properties.GetType();

            Object property = type.InvokeMember("Item", BindingFlags.GetProperty, null, properties, new object[] { name });
            Object value = property.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, property, new object[] { });

            return value == null ? String.Empty : value.ToString();
        }

        /// <summary>
        /// Uses the size of the presentation opened by OpenPresentation, and ConvertPresentation
        /// calls it before appending the scratch slide, so only real slides get thumbnails. Files
        /// are named p_slide_thumbN with N counting from 1 and the lower-cased format name as both
        /// extension and filter; for example a 960 by 540 slide at scale 0.25 is exported at 240 by
        /// 135.
        /// </summary>
        private void ExportThumbnails()
        {
            Settings settings = converter.Settings;

            Int32 width = converter.GetOpenedResult().Presentation.Width;
            Int32 height = converter.GetOpenedResult().Presentation.Height;

            if (!settings.ExportThumbnails)
                return;

            Int32 number = 1;
            foreach (Slide slide in sourcePresentation.Slides)
                slide.Export(Path.Combine(Presentation.TempDataImagesFolder, ("p_slide_thumb" + number++ + "." + converter.Settings.ThumbnailsFormat.ToString().ToLower())), converter.Settings.ThumbnailsFormat.ToString().ToLower(), (Int32)(width * settings.ThumbnailsScale), (Int32)(height * settings.ThumbnailsScale));
        }

        /// <summary>
        /// Exports every slide of the open presentation as SlideImageN with N from 1, creating the
        /// target folder when needed, and returns the paths in slide order. Each scale must lie
        /// between 0.1 and 2 inclusive; for example a 720-point-wide slide at scaleX 0.5 is
        /// exported 360 pixels wide. Progress is raised after each file with the one-based slide
        /// number and the total.
        /// </summary>
        internal List<String> ExportSlideImages(String folder, Single scaleX = 1, Single scaleY = 1, ImageFormat format = ImageFormat.Png)
        {
            List<String> paths = new List<String>();

            try
            {
                if (scaleX < 0.1f || scaleY < 0.1f)
                    throw new Exception(Settings.ScaleRangeError);

                if (scaleX > 2 || scaleY > 2)
                    throw new Exception(Settings.ScaleRangeError);

                Int32 width = converter.GetOpenedResult().Presentation.Width;
                Int32 height = converter.GetOpenedResult().Presentation.Height;

                Int32 number = 1;
                foreach (Slide slide in sourcePresentation.Slides)
                {
                    String path = Path.Combine(folder, "SlideImage" + number++ + "." + format.ToString().ToLower());
                    String directory = Path.GetDirectoryName(path);
                    if (!Directory.Exists(directory))
                        Directory.CreateDirectory(directory);

                    slide.Export(path, format.ToString(), (Int32)(width * scaleX), (Int32)(height * scaleY));
                    paths.Add(path);
                    converter.RaiseThumbItemProcess(number - 1, sourcePresentation.Slides.Count, path);
                }

                return paths;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Walks every text run on every slide and maps each font name to a font file path in
        /// Presentation.UsedFonts. A font that is not installed, or whose file path cannot be
        /// found, is replaced by Arial in the presentation itself. This runs before SaveCopyAs, so
        /// the substituted fonts are carried into the temporary copy that the rest of the
        /// conversion reads; keys are font names, so repeated fonts collapse into one entry. Any
        /// exception ends the walk silently with the entries gathered so far.
        /// </summary>
        private void CollectUsedFonts()
        {
            try
            {
                Presentation.UsedFonts = new Dictionary<String, String>();

                foreach (Slide slide in sourcePresentation.Slides)
                {
                    foreach (Shape shape in slide.Shapes)
                    {
                        if (shape.HasTextFrame == MsoTriState.msoTrue)
                        {
                            if (shape.TextFrame.HasText == MsoTriState.msoTrue)
                            {
                                foreach (TextRange run in shape.TextFrame.TextRange.Runs())
                                {
                                    var defaultFontName = "Arial";

                                    if (!FontLookup.IsFontInstalled(run.Font.Name))
                                    {
                                        run.Font.Name = defaultFontName;
                                    }

                                    string fallback = FontLookup.GetFontFilePath(run.Font.Name);

                                    if (string.IsNullOrWhiteSpace(fallback))
                                    {
                                        fallback = FontLookup.GetFontFilePath(defaultFontName);
                                        run.Font.Name = defaultFontName;
                                    }

                                    Presentation.UsedFonts[run.Font.Name] = fallback;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Replaces the model, checks path lengths, opens the file, substitutes fonts, saves an
        /// Open XML copy and extracts it, then reopens the copy, adds a blank scratch slide and
        /// processes each selected slide before closing PowerPoint. Any failure closes PowerPoint
        /// and is rethrown with the message of the original exception.
        /// </summary>
        internal PPresentation ConvertPresentation(String path)
        {
            try
            {
                Presentation = new PPresentation();

                // Keeps within the 260-character Windows path limit for the source file.
                if (path.Length >= 260)
                    throw new Exception("Source directory name is too long.");

                // Reserves room for a backslash plus a braced GUID, 39 characters, under the
                // 248-character directory limit; for example a 209-character folder gives 248 and
                // is rejected while 208 is accepted.
                if (Presentation.TempDataImagesFolder.Length + @"\{00000000-0000-0000-0000-000000000000}".Length >= 248)
                    throw new Exception("Output directory name is too long.");

                PresentationOpenedResult opened = OpenPresentation(path);
                if (opened.IsErrorReturned)
                    throw new Exception(opened.ErrorMessage);
                CollectUsedFonts();

                // Counters and measurements are reset here because they are fields that would
                // otherwise carry over from an earlier conversion on the same instance.
                imageCounter = 1;
                textLength = 0;
                shapeCounter = 0;
                measuredWidth = 0;
                measuredHeight = 0;
                try
                {
                    // The copy is written as an Open XML package so it can be unzipped; the
                    // extracted folder is where embedded audio and video are later resolved, and
                    // the package path itself is handed to SlideShapeReader.
                    sourcePresentation.SaveCopyAs(Presentation.TempPresFilePath, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState.msoTrue);

                    using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(Presentation.TempPresFilePath))
                        zip.ExtractAll(Presentation.TempPresFolder);
                }
                catch (Exception ex)
                {
                    // On failure PowerPoint is closed and the half-extracted folder removed before
                    // reporting, since the copy cannot be processed.
                    ClosePowerPoint();

                    try
                    {
                        Directory.Delete(Presentation.TempPresFolder, true);
                    }
                    catch { }

                    throw new Exception("Unable to access source presentation. Conversion failed. (" + ex.Message);
                }
                // The original is closed and the copy reopened, so the shape deletions, text
                // removal and scratch-slide edits that follow act only on the copy, which is never
                // saved.
                ClosePowerPoint();

                OpenInPowerPoint(Presentation.TempPresFilePath);

                ExportThumbnails();

                Presentation.Width = (Int32)sourcePresentation.SlideMaster.Width;
                Presentation.Height = (Int32)sourcePresentation.SlideMaster.Height;

                // A blank slide appended as the last slide and emptied of any placeholders; the
                // measuring helpers and the fallback export paste into Slides[Slides.Count], which
                // must be this slide and must start empty because they address its shapes by
                // position.
                Slide scratchSlide = sourcePresentation.Slides.Add(sourcePresentation.Slides.Count + 1, PpSlideLayout.ppLayoutBlank);

                while (scratchSlide.Shapes.Count > 0)
                    scratchSlide.Shapes[1].Delete();

                // Defaults to every real slide. A Range setting must be non-empty and parse within
                // 1 to the real slide count, and any parse error becomes a generic format message;
                // for example a range like "2-3" on a five-slide deck selects slides 2 and 3.
                selectedSlides = Enumerable.Range(1, sourcePresentation.Slides.Count - 1).ToList();
                if (converter.Settings.OutputType == OutputType.Range)
                {
                    if (String.IsNullOrEmpty(converter.Settings.OutputRange))
                        throw new Exception("No output range specified.");

                    try { selectedSlides = RegexHelper.ParseRange(converter.Settings.OutputRange, 1, sourcePresentation.Slides.Count - 1); }
                    catch { throw new Exception("Invalid output range format"); }

                    if (selectedSlides.Count == 0)
                        throw new Exception("No slides selected.");
                }

                // Progress is raised for every real slide, selected or not, and the slide cursor
                // fields are set before ProcessSlide reads them.
                for (Int32 index = 1; index <= sourcePresentation.Slides.Count - 1; index++)
                {
                    converter.RaiseSlideProcess(index, sourcePresentation.Slides.Count - 1);
                    if (selectedSlides.Contains(index))
                    {
                        slideIndex = index;
                        currentSlide = new PSlide();
                        sourceSlide = sourcePresentation.Slides[index];

                        ProcessSlide();
                    }
                }

                // PowerPoint is closed before the temporary package is deleted, since the open
                // copy still holds the file; a failed delete is ignored.
                ClosePowerPoint();

                try
                {
                    File.Delete(Presentation.TempPresFilePath);
                }
                catch { }
            }
            catch (Exception ex)
            {
                ClosePowerPoint();
                throw new Exception(ex.Message);
            }
            return Presentation;
        }

        /// <summary>
        /// Keeps only characters whose code is at or above the space character, so carriage
        /// returns, line feeds, tabs and other control characters are dropped; for example
        /// "a\rb\nc" becomes "abc". A null argument throws.
        /// </summary>
        internal String StripControlCharacters(String text)
        {
            String result = "";

            for (Int32 i = 0; i < text.Length; i++)
                if (text[i].CompareTo(' ') >= 0)
                    result += text[i];

            return result;
        }

        /// <summary>
        /// The slide model is added to Presentation.Slides first; its Background is still null, so
        /// the reuse search in ExportBackground skips it. Shapes are then processed, all shapes are
        /// deleted and the background is exported last so the rendered image shows the background
        /// alone.
        /// </summary>
        private void ProcessSlide()
        {
            Presentation.Slides.Add(currentSlide);

            // Every placeholder with a text frame on the notes page contributes its text followed
            // by a newline, and StripControlCharacters then removes those newlines, so the pieces
            // end up joined with no separator.
            String notes = "";
            foreach (Shape shape in sourceSlide.NotesPage.Shapes)
                if (shape.Type == MsoShapeType.msoPlaceholder && shape.HasTextFrame == MsoTriState.msoTrue)
                    notes += shape.TextFrame.TextRange.Text + "\n";
            currentSlide.Notes = StripControlCharacters(notes);

            // When several title placeholders exist, the last one in shape order supplies the
            // title.
            String title = "";
            foreach (Shape shape in sourceSlide.Shapes)
                if (PlaceholderClassifier.Classify(shape) == PlaceholderType.Title && shape.HasTextFrame == MsoTriState.msoTrue)
                    title = shape.TextFrame.TextRange.Text;
            title = title.Replace("(C) Cópia", "");
            currentSlide.Title = title;

            // The PowerPoint entry effect value is cast directly to PSlideTransitionEffect, so the
            // two enums are expected to share numeric values.
            currentSlide.Transition.Effect = (PSlideTransitionEffect)sourceSlide.SlideShowTransition.EntryEffect;

            // Replaces Presentation.Animations with this slide's effects sorted by shape z-order;
            // ProcessShape consumes the list from the front. A read failure is swallowed and
            // leaves the list as it was.
            if (sourceSlide.TimeLine.MainSequence.Count > 0)
                try
                {
                    Presentation.Animations = ReadAnimations();
                }
                catch (Exception) { }

            // Shapes are visited by one-based index while their text may be deleted but the shapes
            // themselves stay, so indices remain stable during the loop.
            for (Int32 index = 1; index <= sourceSlide.Shapes.Count; index++)
            {
                shapeIndex = index;
                sourceShape = sourceSlide.Shapes[index];
                ProcessShape();
            }
            // Removing from index 1 until the collection is empty avoids skipping shapes as
            // indices shift after each deletion.
            while (sourceSlide.Shapes.Count > 0)
                sourceSlide.Shapes[1].Delete();

            ExportBackground();
        }

        /// <summary>
        /// Records one shape: rounded geometry, measured sizes for shadowed shapes, lines and
        /// arrows, extracted text runs, media files, an exported PNG and any animations that target
        /// it. Rotation is zeroed before export, so the image is unrotated and Angle carries the
        /// rotation; extracted text is deleted from the shape before export so the image holds only
        /// the shape body.
        /// </summary>
        private void ProcessShape()
        {
            converter.RaiseShapeProcess(shapeIndex, sourceSlide.Shapes.Count);

            currentShape = new PShape();

            try
            {
                // Position and size are in points, rounded to two decimals; for example a width of
                // 120.456 becomes 120.46.
                currentShape.ZIndex = sourceShape.ZOrderPosition.ToString();
                currentShape.Width = Math.Round(sourceShape.Width, 2);
                currentShape.Height = Math.Round(sourceShape.Height, 2);
                currentShape.LeftPos = Math.Round(sourceShape.Left, 2);
                currentShape.TopPos = Math.Round(sourceShape.Top, 2);
                currentShape.Angle = sourceShape.Rotation;
                currentShape.IELeft = 0.0;
                currentShape.IETop = 0.0;

                // Shadow measurement is skipped on PowerPoint 2003 and for OLE control, embedded
                // OLE and mixed-type shapes.
                if (converter.Environment.PowerPointVersion.Value != PowerPointVersion.PowerPoint_2003 && sourceShape.Type != MsoShapeType.msoOLEControlObject && sourceShape.Type != MsoShapeType.msoEmbeddedOLEObject && sourceShape.Type != MsoShapeType.msoShapeTypeMixed)
                {
                    // Any shadow that is not default-sized, is blurred or is offset triggers a
                    // measurement of the rendered picture, whose bounds include the shadow.
                    if (sourceShape.Shadow.Size != 100 || sourceShape.Shadow.Blur > 0 || sourceShape.Shadow.OffsetX != 0 || sourceShape.Shadow.OffsetY != 0)
                    {
                        // Rotation is cleared while measuring so the pasted picture's bounds are
                        // not enlarged by the rotation, and restored afterward.
                        if (currentShape.Angle > 0)
                            try { sourceSlide.Shapes[shapeIndex].Rotation = 0; } catch { }

                        measuredWidth = 0;
                        measuredHeight = 0;

                        MeasureShadowedShape(ref measuredHeight, ref measuredWidth);

                        if (measuredHeight > 0)
                            currentShape.Width = Math.Round(measuredWidth, 2);
                        if (measuredWidth > 0)
                            currentShape.Height = Math.Round(measuredHeight, 2);

                        if (currentShape.Angle > 0)
                            try { sourceSlide.Shapes[shapeIndex].Rotation = currentShape.Angle; } catch { }
                    }
                }

                if (sourceSlide.Shapes[shapeIndex].Type != MsoShapeType.msoOLEControlObject && sourceSlide.Shapes[shapeIndex].Type != MsoShapeType.msoEmbeddedOLEObject)
                {
                    // Arrows are recognised by the text Arrow in the auto-shape type name, for
                    // example msoShapeRightArrow; lines get a measured size and arrows a measured
                    // position and size.
                    if (sourceSlide.Shapes[shapeIndex].Rotation > 0 || sourceSlide.Shapes[shapeIndex].Type == MsoShapeType.msoLine || sourceSlide.Shapes[shapeIndex].AutoShapeType.ToString().IndexOf("Arrow") != -1)
                    {
                        if (sourceShape.Type == MsoShapeType.msoLine)
                        {
                            MeasureLine(ref measuredHeight, ref measuredWidth);
                            currentShape.Width = Math.Round(measuredWidth, 2);
                            currentShape.Height = Math.Round(measuredHeight, 2);
                        }
                        else if (sourceShape.AutoShapeType.ToString().IndexOf("Arrow") != -1)
                        {
                            MeasureArrow(ref measuredLeft, ref measuredTop, ref measuredHeight, ref measuredWidth);
                            currentShape.LeftPos = Math.Round(measuredLeft, 2);
                            currentShape.TopPos = Math.Round(measuredTop, 2);
                            currentShape.Height = Math.Round(measuredHeight, 2);
                            currentShape.Width = Math.Round(measuredWidth, 2);
                        }
                        else if (sourceShape.Rotation > 0)
                        {
                            MeasureRotated(ref measuredLeft, ref measuredTop);
                            currentShape.IELeft = Math.Round(measuredLeft, 2);
                            currentShape.IETop = Math.Round(measuredTop, 2);
                        }
                    }
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message); }

            // Clearing rotation on the real shape makes the later PNG export unrotated; shapes
            // that reject the change keep their rotation.
            try { sourceShape.Rotation = 0; } catch { }

            try
            {
                if (sourceShape.HasTextFrame == MsoTriState.msoTrue && sourceShape.TextFrame.HasText == MsoTriState.msoTrue)
                {
                    Boolean hasTextEffects = false;

                    MsoShapeType shapeType = sourceShape.Type;
                    MsoTriState fontShadow = MsoTriState.msoFalse;

                    try { fontShadow = sourceShape.TextFrame.TextRange.Font.Shadow; } catch { }

                    // WordArt shapes and text with a font shadow skip extraction, so their text
                    // stays in the shape and appears in the exported image.
                    if (shapeType != MsoShapeType.msoTextEffect && fontShadow == MsoTriState.msoFalse)
                    {
                        if (converter.Environment.PowerPointVersion.Value != PowerPointVersion.PowerPoint_2003)
                            hasTextEffects = HasTextEffects();

                        TextRange textRange = sourceShape.TextFrame.TextRange;
                        Boolean hasPrivateUse = BulletTextHelper.HasPrivateUseCharacter(textRange);

                        // Text with effects, or text that BulletTextHelper reports as containing a
                        // private-use character, is likewise left in the image rather than
                        // extracted.
                        if (!hasTextEffects && !hasPrivateUse)
                        {
                            shapeCounter++;

                            // Walks paragraph, line, word and run, so each PText covers one run
                            // piece within one word on one line and takes its bounding box from
                            // PowerPoint's own layout; one PParagraph is added per source
                            // paragraph, whose one-based position animations later use.
                            for (Int32 paragraphIndex = 1; paragraphIndex <= textRange.Paragraphs().Count; paragraphIndex++)
                            {
                                PParagraph paragraph = new PParagraph();

                                currentShape.Paragraphs.Add(paragraph);

                                TextRange paragraphRange = sourceShape.TextFrame.TextRange.Paragraphs(paragraphIndex);

                                for (Int32 lineIndex = 1; lineIndex <= paragraphRange.Lines().Count; lineIndex++)
                                {
                                    TextRange lineRange = paragraphRange.Lines(lineIndex);

                                    for (Int32 wordIndex = 1; wordIndex <= lineRange.Words().Count; wordIndex++)
                                    {
                                        TextRange wordRange = lineRange.Words(wordIndex);

                                        for (Int32 runIndex = 1; runIndex <= wordRange.Runs().Count; runIndex++)
                                        {
                                            try
                                            {
                                                TextRange run = wordRange.Runs(runIndex);

                                                PText text = new PText();

                                                text.TextWidth = Math.Round(run.BoundWidth, 2);
                                                text.TextHeight = Math.Round(run.BoundHeight, 2);
                                                text.TextLeft = Math.Round(run.BoundLeft, 2);
                                                text.TextTop = Math.Round(run.BoundTop, 2);

                                                PlaceholderType placeholderType = PlaceholderClassifier.Classify(sourceShape);

                                                // Letter spacing is read from the XML of the
                                                // temporary package using the zero-based slide
                                                // index, the shape Id, the zero-based run index
                                                // within the word, the indent level and the
                                                // placeholder type.
                                                text.LetterSpacing = SlideShapeReader.GetRunSpacing(slideIndex - 1, sourceShape.Id, runIndex - 1, run.IndentLevel, placeholderType, Presentation.TempPresFilePath);
                                                if (run.Font.Superscript == MsoTriState.msoTrue)
                                                {
                                                    text.TextWidth = text.TextWidth * run.Font.BaselineOffset;
                                                    text.TextHeight = text.TextHeight * run.Font.BaselineOffset;
                                                }
                                                else if (run.Font.Subscript == MsoTriState.msoTrue)
                                                    text.TextTop = text.TextTop + (text.TextHeight * -(run.Font.BaselineOffset - 0.2));

                                                // A font name that cannot be read falls back to
                                                // Arial.
                                                try { text.TextFont = run.Font.Name.ToString(); }
                                                catch { text.TextFont = "Arial"; }

                                                text.TextColor = ColorConverter.ToHexColor(run.Font.Color.RGB);
                                                text.TextSize = run.Font.Size;
                                                // Superscript offsets are positive and subscript
                                                // offsets negative, so both branches shrink the
                                                // size; for example size 20 with offset 0.3 gives
                                                // 14, and with offset -0.25 gives 15.
                                                if (run.Font.Superscript == MsoTriState.msoTrue)
                                                    text.TextSize = text.TextSize - (text.TextSize * run.Font.BaselineOffset);
                                                if (run.Font.Subscript == MsoTriState.msoTrue)
                                                    text.TextSize = text.TextSize + (text.TextSize * run.Font.BaselineOffset);
                                                text.IsBold = run.Font.Bold == MsoTriState.msoTrue;
                                                text.IsItalic = run.Font.Italic == MsoTriState.msoTrue;
                                                text.TextLinkAddress = "";

                                                // Maps the run's click action to PActionType; runs
                                                // with any other action keep the default ActionType
                                                // and an empty link address.
                                                PpActionType actionType = run.ActionSettings[PpMouseActivation.ppMouseClick].Action;
                                                if (actionType == PpActionType.ppActionFirstSlide)
                                                    text.ActionType = PActionType.FirstSlide;
                                                else if(actionType == PpActionType.ppActionLastSlide)
                                                    text.ActionType = PActionType.LastSlide;
                                                else if (actionType == PpActionType.ppActionNextSlide)
                                                    text.ActionType = PActionType.NextSlide;
                                                else if (actionType == PpActionType.ppActionPreviousSlide)
                                                    text.ActionType = PActionType.PreviousSlide;
                                                else if (actionType == PpActionType.ppActionHyperlink)
                                                {
                                                    Hyperlink hyperlink = run.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink;
                                                    text.TextLinkAddress = hyperlink.Address;
                                                    // A hyperlink with no address is treated as a link
                                                    // inside the presentation: the second
                                                    // comma-separated field of SubAddress is parsed as
                                                    // the slide index, so "257,4,Title" gives 4. A
                                                    // SubAddress that does not parse leaves ActionType
                                                    // unset.
                                                    if(!String.IsNullOrEmpty(text.TextLinkAddress))
                                                        text.ActionType = PActionType.Hyperlink;
                                                    else
                                                    {
                                                        try
                                                        {
                                                            text.LinkToSlideByIndex = Int32.Parse(hyperlink.SubAddress.Split(new char[] { ',' })[1]);
                                                            text.ActionType = PActionType.SlideNumber;
                                                        }
                                                        catch { }
                                                    }
                                                    
                                                }

                                                String runText = run.Text;

                                                textLength += runText.Length;

                                                // The ampersand is replaced first so the entities
                                                // added afterward are not escaped again; each slash
                                                // is followed by a zero-width space entity. For
                                                // example "a/b<c" becomes "a/&#8203;b&lt;c".
                                                text.Text = runText.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("/", "/&#8203;").Replace("'", "&#39;");

                                                paragraph.TextList.Add(text);

                                                // A bullet entry is built for every run of the first
                                                // word on the first line, placed 20 points left of
                                                // the run and styled like it; only the numbered and
                                                // unnumbered bullet types add it to the paragraph.
                                                if (lineIndex == 1 && wordIndex == 1)
                                                {
                                                    PText bullet = new PText();

                                                    bullet.TextHeight = Math.Round(run.BoundHeight, 2);
                                                    bullet.TextLeft = Math.Round(run.BoundLeft - 20, 2);
                                                    bullet.TextTop = Math.Round(run.BoundTop, 2);
                                                    bullet.TextWidth = Math.Round(run.BoundWidth, 2);

                                                    try { bullet.TextFont = run.Font.Name.ToString(); }
                                                    catch { bullet.TextFont = "Arial"; }

                                                    bullet.TextColor = ColorConverter.ToHexColor(run.Font.Color.RGB);
                                                    bullet.TextSize = run.Font.Size;
                                                    bullet.IsBold = run.Font.Bold == MsoTriState.msoTrue;
                                                    bullet.IsItalic = run.Font.Italic == MsoTriState.msoTrue;
                                                    bullet.IsUnderline = run.Font.Underline == MsoTriState.msoTrue;

                                                    PpBulletType bulletType = sourceShape.TextFrame.TextRange.Paragraphs(paragraphIndex).ParagraphFormat.Bullet.Type;

                                                    if (bulletType == PpBulletType.ppBulletUnnumbered || bulletType == PpBulletType.ppBulletNumbered)
                                                    {
                                                        if (lineIndex < 2)
                                                        {
                                                            // A run starting with a carriage return belongs to
                                                            // an empty paragraph, which gets no bullet text and
                                                            // a zero bullet position.
                                                            if (HasBulletText(runText))
                                                            {
                                                                // The bullet position is the line's left edge
                                                                // measured from the inside of the text frame's left
                                                                // margin.
                                                                bullet.BulletPosition = lineRange.BoundLeft - sourceShape.TextFrame.MarginLeft;

                                                                try
                                                                {
                                                                    BulletFormat bulletFormat = sourceShape.TextFrame.TextRange.Paragraphs(paragraphIndex).ParagraphFormat.Bullet;
                                                                    bullet.BulletContent = BulletTextHelper.GetBulletText(bulletFormat);

                                                                    bullet.Text = bullet.BulletContent;

                                                                    paragraph.TextList.Add(bullet);
                                                                }
                                                                catch (Exception)
                                                                { }
                                                            }
                                                            else
                                                                bullet.BulletPosition = 0;
                                                        }
                                                        else
                                                            bullet.BulletPosition = 0;
                                                    }
                                                    else
                                                        bullet.BulletPosition = 0;
                                                }
                                            }
                                            catch (Exception ex) { throw new Exception(ex.Message); }
                                        }
                                    }
                                }
                            }
                            // The extracted text is deleted so the PNG exported for this shape
                            // shows only its body; the HTML draws the text from the runs.
                            sourceShape.TextFrame.TextRange.Delete();
                        }
                    }
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message); }

            try
            {
                // Media shapes bump the counter before processing; ProcessAudio and ProcessVideo
                // take it back down when they fail.
                if (sourceShape.Type == MsoShapeType.msoMedia)
                {
                    shapeCounter++;

                    if (sourceShape.MediaType == PpMediaType.ppMediaTypeMovie)
                        ProcessVideo();
                    else if (sourceShape.MediaType == PpMediaType.ppMediaTypeSound)
                        ProcessAudio();
                }
                else if (converter.Environment.PowerPointVersion.Value != PowerPointVersion.PowerPoint_2003 && sourceShape.Type == MsoShapeType.msoSmartArt)
                {
                    // SmartArt, whether standalone or inside a placeholder, is exported through
                    // ExportSmartArt, which pastes it as a picture on the scratch slide first.
                    String smartArtPath = Presentation.TempDataImagesFolder + @"\image" + imageCounter + ".png";

                    ExportSmartArt(smartArtPath);
                    currentShape.ImagePath = String.Format("image{0}.png", imageCounter);

                    shapeCounter++;
                    imageCounter++;
                }
                else if (converter.Environment.PowerPointVersion.Value != PowerPointVersion.PowerPoint_2003 && sourceShape.Type == MsoShapeType.msoPlaceholder && sourceShape.PlaceholderFormat.ContainedType == MsoShapeType.msoSmartArt)
                {
                    String placeholderPath = Presentation.TempDataImagesFolder + @"\image" + imageCounter + ".png";

                    ExportSmartArt(placeholderPath);
                    currentShape.ImagePath = String.Format("image{0}.png", imageCounter);

                    shapeCounter++;
                    imageCounter++;
                }
                else
                {
                    String imagePath = Presentation.TempDataImagesFolder + @"\image" + imageCounter + ".png";

                    // When the shape cannot be exported, a 5 by 5 rectangle with no fill and no
                    // line is added to the scratch slide at the shape's position and exported in
                    // its place, then deleted, so an image file with this number still exists.
                    // Shapes[1] addresses that rectangle, which relies on the scratch slide being
                    // empty.
                    try { sourceShape.Export(imagePath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppRelativeToSlide); }
                    catch
                    {
                        sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, sourcePresentation.Slides[slideIndex].Shapes[shapeIndex].Left, sourcePresentation.Slides[slideIndex].Shapes[shapeIndex].Top, 5.0f, 5.0f);

                        sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Fill.Visible = MsoTriState.msoFalse;
                        sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Line.Visible = MsoTriState.msoFalse;

                        sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Export(imagePath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppRelativeToSlide);
                        sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
                    }

                    currentShape.ImagePath = String.Format("image{0}.png", imageCounter);

                    shapeCounter++;
                    imageCounter++;
                }
                if (shapeCounter > 0)
                    currentSlide.Shapes.Add(currentShape);

                try
                {
                    // ReadAnimations sorted the list by ZOrderPozition, so all entries for one
                    // shape sit together at the front while shapes are visited in order; entries
                    // are consumed while the first one's ZOrderPozition equals the current shape
                    // index.
                    if (Presentation.Animations.Count > 0)
                    {
                        while (shapeIndex == Presentation.Animations[0].ZOrderPozition)
                        {
                            PAnimation anim = Presentation.Animations[0];

                            currentShape.Animation = anim;
                            String cssEffect = String.Empty;

                            List<PAnimation> effects = new List<PAnimation>();
                            String defaultCss = String.Empty;
                            switch (anim.EffectType)
                            {
                                case PAnimationEffectType.Signin:
                                    effects = fadeInEffects;
                                    defaultCss = defaultFadeIn;
                                    break;
                                case PAnimationEffectType.Signout:
                                    effects = fadeOutEffects;
                                    defaultCss = defaultFadeOut;
                                    break;
                                case PAnimationEffectType.Empahsis:
                                    effects = emphasisEffects;
                                    defaultCss = defaultEmphasis;
                                    break;
                                case PAnimationEffectType.Path:
                                    effects = pathEffects;
                                    defaultCss = defaultPath;
                                    break;
                                case PAnimationEffectType.Special:
                                    effects = specialEffects;
                                    defaultCss = defaultSpecial;
                                    break;
                            }

                            // The CSS row is chosen in priority order: same name and amount, then
                            // same name and colour, then same name and direction, then same name
                            // alone, and otherwise the category default. Null equals null here, so
                            // an animation without an amount matches the first row of its name
                            // that also lacks one.
                            PAnimation match = effects.FirstOrDefault(effect => effect.EffectName == anim.EffectName && effect.EffectAmount == anim.EffectAmount);

                            if (match == null)
                                match = effects.FirstOrDefault(effect => effect.EffectName == anim.EffectName && effect.EffectColor == anim.EffectColor);

                            if (match == null)
                                match = effects.FirstOrDefault(effect => effect.EffectName == anim.EffectName && effect.EffectDirection == anim.EffectDirection);

                            if (match == null)
                                match = effects.FirstOrDefault(effect => effect.EffectName == anim.EffectName);

                            cssEffect = match != null ? match.CssEffect.ToString() : defaultCss;

                            // Paragraph 0 targets the whole shape; other values are one-based
                            // paragraph numbers and are applied only if that many paragraphs were
                            // extracted. Each entry is written as
                            // @order#durations#delays#action#css#type and further entries are
                            // appended after "##", for example "@2#0.5s#0s#0#fade#" followed by
                            // the numeric effect type, while the CSS classes accumulate
                            // space-separated.
                            if (anim.Paragraph == 0)
                            {
                                if (currentShape.Anim == null)
                                {
                                    currentShape.Anim = String.Format("@{0}#{1}s#{2}s#{3}#{4}#{5}", anim.Order, anim.Timming, anim.Delay, anim.Action, cssEffect, (Int32)anim.EffectType.Value);
                                    currentShape.AnimClass = cssEffect;
                                }
                                else
                                {
                                    currentShape.Anim += "##" + String.Format("@{0}#{1}s#{2}s#{3}#{4}#{5}", anim.Order, anim.Timming, anim.Delay, anim.Action, cssEffect, (Int32)anim.EffectType.Value);
                                    currentShape.AnimClass += " " + cssEffect;
                                }
                            }
                            else
                            {
                                if (currentShape.Paragraphs.Count >= anim.Paragraph)
                                {
                                    PParagraph targetParagraph = currentShape.Paragraphs[anim.Paragraph - 1];

                                    targetParagraph.Animation = anim;

                                    if (targetParagraph.Anim == null)
                                    {
                                        targetParagraph.Anim = String.Format("@{0}#{1}s#{2}s#{3}#{4}#{5}", anim.Order, anim.Timming, anim.Delay, anim.Action, cssEffect, (Int32)anim.EffectType.Value);
                                        targetParagraph.AnimClass = cssEffect;
                                    }
                                    else
                                    {
                                        targetParagraph.Anim += "##" + String.Format("@{0}#{1}s#{2}s#{3}#{4}#{5}", anim.Order, anim.Timming, anim.Delay, anim.Action, cssEffect, (Int32)anim.EffectType.Value);
                                        targetParagraph.AnimClass += " " + cssEffect;
                                    }
                                }
                            }

                            // Each entry is removed once applied, and the loop stops when the list
                            // is empty because the next check reads the first element.
                            Presentation.Animations.RemoveAt(0);
                            if (Presentation.Animations.Count == 0)
                                break;
                        }
                    }
                }
                catch (Exception ex) { throw new Exception(ex.Message); }
            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// Finds the sound file in order: the linked source path, a file of the same name beside
        /// the original presentation, then the embedded part located through SlideShapeReader
        /// inside the extracted package. It converts to MP3 and Ogg Vorbis as the settings ask,
        /// listing only outputs that exist afterward, and exports a poster image when the shape is
        /// visible. Output names follow p_sSLIDE_shSHAPE_media, for example p_s3_sh5_media.mp3 for
        /// slide 3, shape 5; any exception undoes the shape counter increment made by ProcessShape.
        /// </summary>
        private void ProcessAudio()
        {
            try
            {
                String baseName = String.Format("p_s{0}_sh{1}_media", slideIndex, shapeIndex);
                String mp3Path = Path.Combine(Presentation.TempDataMediaFolder, baseName + ".mp3");
                String oggPath = Path.Combine(Presentation.TempDataMediaFolder, baseName + ".ogg");
                String sourcePath = String.Empty;

                try { sourcePath = sourceShape.LinkFormat.SourceFullName; } catch { }
                if (!File.Exists(sourcePath))
                {
                    // With no linked path the file name is empty, so the combined path is the
                    // presentation folder itself, which fails the file check and falls through to
                    // the embedded lookup.
                    String folder = Path.GetDirectoryName(converter.GetOpenedResult().Presentation.Path);
                    String fileName = Path.GetFileName(sourcePath);
                    sourcePath = Path.Combine(folder, fileName);
                }
                if (!File.Exists(sourcePath))
                {
                    String embeddedPath = SlideShapeReader.GetAudioPath(slideIndex - 1, sourceShape.Id, Presentation.TempPresFilePath);
                    if (embeddedPath != null)
                    {
                        // Slashes at either end of the package-relative path are trimmed so
                        // Path.Combine treats it as relative to the extraction folder rather than
                        // as rooted.
                        sourcePath = Path.Combine(Presentation.TempPresFolder, embeddedPath.Trim(new Char[] { '/' }));
                        sourcePath = Path.GetFullPath(sourcePath);
                    }
                }
                if (File.Exists(sourcePath))
                {
                    if (converter.Settings.Media.ExportAudioToMP3)
                    {
                        converter.RaiseAudioConversionStart(AudioFormat.MP3);
                        MediaConverter.ConvertAudio(sourcePath, mp3Path, AudioFormat.MP3);
                        if (File.Exists(mp3Path))
                            currentShape.AudioList.Add(new PAudio(Path.GetFileName(mp3Path)));
                        converter.RaiseAudioConversionFinish(AudioFormat.MP3);
                    }
                    if (converter.Settings.Media.ExportAudioToOgg)
                    {
                        converter.RaiseAudioConversionStart(AudioFormat.OggVorbis);
                        MediaConverter.ConvertAudio(sourcePath, oggPath, AudioFormat.OggVorbis);
                        if (File.Exists(oggPath))
                            currentShape.AudioList.Add(new PAudio(Path.GetFileName(oggPath)));
                        converter.RaiseAudioConversionFinish(AudioFormat.OggVorbis);
                    }
                }

                if (sourceShape.Visible == MsoTriState.msoTrue)
                {
                    // The current counter value names the image and the counter is advanced
                    // afterward, so the next shape gets the following number.
                    String imageName = "image" + imageCounter++ + ".png";
                    String imagePath = Path.Combine(Presentation.TempDataImagesFolder, imageName);

                    sourceShape.Export(imagePath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppClipRelativeToSlide);

                    currentShape.ImagePath = imageName;
                }
            }
            catch
            {
                shapeCounter--;
            }
        }

        /// <summary>
        /// Resolves the movie source the same way ProcessAudio does and converts it to MP4, Ogg
        /// Theora and WebM as the settings ask, passing the shape's height and width to the
        /// converter. Only outputs that exist afterward are listed, a visible shape also gets a
        /// poster image, and any exception undoes the shape counter increment.
        /// </summary>
        private void ProcessVideo()
        {
            try
            {
                String baseName = String.Format("p_s{0}_sh{1}_media", slideIndex, shapeIndex);
                String mp4Path = Path.Combine(Presentation.TempDataMediaFolder, baseName + ".mp4");
                String ogvPath = Path.Combine(Presentation.TempDataMediaFolder, baseName + ".ogv");
                String webmPath = Path.Combine(Presentation.TempDataMediaFolder, baseName + ".webm");
                String sourcePath = String.Empty;

                try { sourcePath = sourceShape.LinkFormat.SourceFullName; } catch { }
                if (!File.Exists(sourcePath))
                {
                    String folder = Path.GetDirectoryName(converter.GetOpenedResult().Presentation.Path);
                    String fileName = Path.GetFileName(sourcePath);
                    sourcePath = Path.Combine(folder, fileName);
                }
                if (!File.Exists(sourcePath))
                {
                    String embeddedPath = SlideShapeReader.GetVideoPath(slideIndex - 1, sourceShape.Id, Presentation.TempPresFilePath);
                    if (embeddedPath != null)
                    {
                        sourcePath = Path.Combine(Presentation.TempPresFolder, embeddedPath.Trim(new Char[] { '/' }));
                        sourcePath = Path.GetFullPath(sourcePath);
                    }
                }
                if (File.Exists(sourcePath))
                {
                    if (converter.Settings.Media.ExportVideoToMP4)
                    {
                        converter.RaiseVideoConversionStart(VideoFormat.MP4);
                        MediaConverter.ConvertVideo(sourcePath, mp4Path, sourceShape.Height, sourceShape.Width, VideoFormat.MP4);
                        if (File.Exists(mp4Path))
                            currentShape.VideoPathList.Add(Path.GetFileName(mp4Path));
                        converter.RaiseVideoConversionFinish(VideoFormat.MP4);
                    }
                    if (converter.Settings.Media.ExportVideoToOgg)
                    {
                        converter.RaiseVideoConversionStart(VideoFormat.OggTheora);
                        MediaConverter.ConvertVideo(sourcePath, ogvPath, sourceShape.Height, sourceShape.Width, VideoFormat.OggTheora);
                        if (File.Exists(ogvPath))
                            currentShape.VideoPathList.Add(Path.GetFileName(ogvPath));
                        converter.RaiseVideoConversionFinish(VideoFormat.OggTheora);
                    }
                    if (converter.Settings.Media.ExportVideoToWebM)
                    {
                        converter.RaiseVideoConversionStart(VideoFormat.WebM);
                        MediaConverter.ConvertVideo(sourcePath, webmPath, sourceShape.Height, sourceShape.Width, VideoFormat.WebM);
                        if (File.Exists(webmPath))
                            currentShape.VideoPathList.Add(Path.GetFileName(webmPath));
                        converter.RaiseVideoConversionFinish(VideoFormat.WebM);
                    }
                }

                if (sourceShape.Visible == MsoTriState.msoTrue)
                {
                    String imageName = "image" + imageCounter++ + ".png";
                    String imagePath = Path.Combine(Presentation.TempDataImagesFolder, imageName);

                    sourceShape.Export(imagePath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppClipRelativeToSlide);

                    currentShape.ImagePath = imageName;
                }
            }
            catch (Exception)
            {
                shapeCounter--;
            }
        }

        /// <summary>
        /// Runs after all shapes are deleted, so exporting the slide renders its background only. A
        /// slide that follows the master builds a key from design index, master name and background
        /// colour, plus the custom layout index after PowerPoint 2007, and reuses the PBackground
        /// object of an earlier slide with the same key instead of exporting again. Other slides
        /// always export backgroundN.png, N being the slide index; any failure leaves Background
        /// null.
        /// </summary>
        private void ExportBackground()
        {
            try
            {
                String fileName = String.Format("background{0}.png", slideIndex);
                if (sourceSlide.FollowMasterBackground == MsoTriState.msoTrue)
                {
                    String checkStr = String.Format("{0}{1}{2}", sourceSlide.Design.Index, sourceSlide.Master.Name, sourceSlide.Background.Fill.BackColor.RGB);

                    try
                    {
                        if (converter.Environment.PowerPointVersion.Value > PowerPointVersion.PowerPoint_2007)
                            checkStr += sourceSlide.CustomLayout.Index;
                    }
                    catch { }

                    PSlide existingSlide = Presentation.Slides.FirstOrDefault(other => other.Background != null && other.Background.CheckString == checkStr);
                    if (existingSlide != null)
                        currentSlide.Background = existingSlide.Background;
                    else
                    {
                        sourceSlide.Export(Path.Combine(Presentation.TempDataImagesFolder, fileName), ImageFormat.Png.ToString(), 0, 0);
                        currentSlide.Background = new PBackground { CheckString = checkStr, FilePath = fileName };
                    }
                }
                else
                {
                    sourceSlide.Export(Path.Combine(Presentation.TempDataImagesFolder, fileName), ImageFormat.Png.ToString(), 0, 0);
                    currentSlide.Background = new PBackground() { FilePath = fileName };
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds one PAnimation per main-sequence effect with its paragraph, shape z-order,
        /// sequence position, trigger, delay and duration, classifies it and also adds it to the
        /// current slide's list. Order is the number of click triggers seen so far, so Click, With,
        /// Click gives orders 1, 1 and 2. The result is sorted by shape z-order for ProcessShape;
        /// List.Sort is not stable, so entries of one shape may not keep sequence order, which
        /// AnimationOrder still records.
        /// </summary>
        private List<PAnimation> ReadAnimations()
        {
            List<Int32> actions = new List<Int32>();
            Int32 clickCount = 0;

            List<PAnimation> animations = new List<PAnimation>();

            PAnimTriggerType triggerType = PAnimTriggerType.None;

            for (Int32 index = 1; index <= sourceSlide.TimeLine.MainSequence.Count; index++)
            {
                Effect sequence = sourceSlide.TimeLine.MainSequence[index];

                var animation = new PAnimation();

                try
                {
                    try { animation.Paragraph = sequence.Paragraph; }
                    catch { }

                    animation.ZOrderPozition = sourceSlide.TimeLine.MainSequence[index].Shape.ZOrderPosition;
                    animation.AnimationOrder = index;

                    triggerType = AnimTriggerMapper.ToAnimTriggerType(sourceSlide.TimeLine.MainSequence[index].Timing.TriggerType);
                    animation.Delay = sequence.Timing.TriggerDelayTime;
                    animation.Timming = sequence.Timing.Duration;

                    animation.EffectType = sequence.Exit == MsoTriState.msoTrue ? PAnimationEffectType.Signout : PAnimationEffectType.Signin;

                    // Action codes are 0 for on click, 1 for after previous and 2 for with
                    // previous; other trigger types leave Action at its default.
                    if (triggerType == PAnimTriggerType.OnClick)
                    {
                        actions.Add(0);

                        animation.Action = 0;
                        clickCount++;
                    }

                    if (triggerType == PAnimTriggerType.AfterPrevious)
                    {
                        actions.Add(1);

                        animation.Action = 1;
                    }

                    if (triggerType == PAnimTriggerType.WithPrevious)
                    {
                        actions.Add(2);

                        animation.Action = 2;
                    }

                    animation.EffectName = (PAnimationEffectName)sequence.EffectType;

                    animation.EffectDirection = SafeCall.TryInvokeResult<PAnimationEffectDirection?>(() => (PAnimationEffectDirection?)sequence.EffectParameters.Direction);
                    animation.EffectAmount = SafeCall.TryInvokeResult<Int32?>(() => (Int32?)sequence.EffectParameters.Amount);
                    animation.EffectColor = SafeCall.TryInvokeResult<String>(() => ColorConverter.ToHexColor(sequence.EffectParameters.Color2.RGB));

                    // Exit effects are Signout; media play, stop, pause and bookmark effects are
                    // Special; effects listed in the emphasis table are Empahsis; names containing
                    // moveto are Path; everything else is Signin.
                    if (sequence.Exit == MsoTriState.msoFalse)
                        if (animation.EffectName == PAnimationEffectName.MediaPlay || animation.EffectName == PAnimationEffectName.MediaStop || animation.EffectName == PAnimationEffectName.MediaPause || animation.EffectName == PAnimationEffectName.MediaPlayFromBookmark)
                            animation.EffectType = PAnimationEffectType.Special;
                        else
                        {
                            if (emphasisEffects.Any(effect => effect.EffectName == animation.EffectName))
                            {
                                animation.EffectType = PAnimationEffectType.Empahsis;
                                animation.ZOrder = "Empahsis";
                            }
                            else if (animation.EffectName.ToString().ToLower().Contains("moveto"))
                            {
                                animation.EffectType = PAnimationEffectType.Path;
                                animation.ZOrder = "Path";
                            }
                            else
                            {
                                animation.EffectType = PAnimationEffectType.Signin;
                                animation.ZOrder = "SignIn";
                            }
                        }
                    else
                        animation.EffectType = PAnimationEffectType.Signout;

                    animation.Order = clickCount;
                }
                catch { }

                animations.Add(animation);
                currentSlide.Animations.Add(animation);
            }

            animations.Sort((first, second) => first.ZOrderPozition.CompareTo(second.ZOrderPozition));

            return animations;
        }

        /// <summary>
        /// Returns false only when the text starts with a carriage return; an empty string makes
        /// the index throw, and that case returns true.
        /// </summary>
        private Boolean HasBulletText(String text)
        {
            try
            {
                if (text[0] == '\r')
                    return false;
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Reports true when the font fill is not solid, a reflection is set, the shadow type is
        /// not mixed, the WordArt format is not mixed, the text is rotated in 3D or a 3D preset is
        /// applied; when true, ProcessShape leaves the text in the image. Any exception reading
        /// these properties gives false.
        /// </summary>
        private Boolean HasTextEffects()
        {
            try
            {
                Boolean result = false;

                TextRange2 range = sourceShape.TextFrame2.TextRange;

                if (range.Font.Fill.Type != MsoFillType.msoFillSolid)
                    result = true;

                if (range.Font.Reflection.Type != MsoReflectionType.msoReflectionTypeNone)
                    result = true;

                if (range.Font.Shadow.Type != MsoShadowType.msoShadowMixed)
                    result = true;

                if (range.Font.WordArtformat != MsoPresetTextEffect.msoTextEffectMixed)
                    result = true;

                if (sourceShape.TextFrame2.ThreeD.RotationX > 0 || sourceShape.TextFrame2.ThreeD.RotationY > 0 || sourceShape.TextFrame2.ThreeD.RotationZ > 0)
                    result = true;

                if ((Int32)sourceShape.TextFrame2.ThreeD.PresetThreeDFormat > 0)
                    result = true;

                return result;
            }
            catch { }

            return false;
        }

        private String GetBulletMarkup(Int32 paragraphIndex)
        {
            try
            {
                BulletFormat bullet = sourceShape.TextFrame.TextRange.Paragraphs(paragraphIndex, 1).ParagraphFormat.Bullet;
                if (bullet.Type == PpBulletType.ppBulletNone)
                    return String.Empty;
                else if (bullet.Type == PpBulletType.ppBulletUnnumbered)
                {
                    String character = Char.ConvertFromUtf32(bullet.Character);

                    switch (bullet.Character)
                    {
                        case 8226: character = "•"; break;
                        case 111: character = "o"; break;
                        case 110: character = "n"; break;
                        case 113: character = "p"; break;
                        case 118: character = "v"; break;
                        case 167: character = "&#x00a7;"; break;
                        case 216: character = "&#x00d8;"; break;
                        case 252: character = "&#x00fc;"; break;
                        default: break;
                    }

                    return String.Format("{0}", character);
                }
                else if (bullet.Type == PpBulletType.ppBulletNumbered)
                {
                    String style = "";

                    switch (bullet.Style)
                    {
                        case PpNumberedBulletStyle.ppBulletStyleMixed:
                        case PpNumberedBulletStyle.ppBulletAlphaLCPeriod:
                        case PpNumberedBulletStyle.ppBulletAlphaUCPeriod:
                        case PpNumberedBulletStyle.ppBulletArabicParenRight:
                        case PpNumberedBulletStyle.ppBulletArabicPeriod:
                        case PpNumberedBulletStyle.ppBulletRomanLCParenBoth:
                        case PpNumberedBulletStyle.ppBulletRomanLCParenRight:
                        case PpNumberedBulletStyle.ppBulletRomanLCPeriod:
                        case PpNumberedBulletStyle.ppBulletRomanUCPeriod:
                        case PpNumberedBulletStyle.ppBulletAlphaLCParenBoth:
                        case PpNumberedBulletStyle.ppBulletAlphaLCParenRight:
                        case PpNumberedBulletStyle.ppBulletAlphaUCParenBoth:
                        case PpNumberedBulletStyle.ppBulletAlphaUCParenRight:
                        case PpNumberedBulletStyle.ppBulletArabicParenBoth:
                        case PpNumberedBulletStyle.ppBulletArabicPlain:
                        case PpNumberedBulletStyle.ppBulletRomanUCParenBoth:
                        case PpNumberedBulletStyle.ppBulletRomanUCParenRight:
                        case PpNumberedBulletStyle.ppBulletSimpChinPlain:
                        case PpNumberedBulletStyle.ppBulletSimpChinPeriod:
                        case PpNumberedBulletStyle.ppBulletCircleNumDBPlain:
                        case PpNumberedBulletStyle.ppBulletCircleNumWDWhitePlain:
                        case PpNumberedBulletStyle.ppBulletCircleNumWDBlackPlain:
                        case PpNumberedBulletStyle.ppBulletTradChinPlain:
                        case PpNumberedBulletStyle.ppBulletTradChinPeriod:
                        case PpNumberedBulletStyle.ppBulletArabicAlphaDash:
                        case PpNumberedBulletStyle.ppBulletArabicAbjadDash:
                        case PpNumberedBulletStyle.ppBulletHebrewAlphaDash:
                        case PpNumberedBulletStyle.ppBulletKanjiKoreanPlain:
                        case PpNumberedBulletStyle.ppBulletKanjiKoreanPeriod:
                        case PpNumberedBulletStyle.ppBulletArabicDBPlain:
                        case PpNumberedBulletStyle.ppBulletArabicDBPeriod:
                        case PpNumberedBulletStyle.ppBulletThaiAlphaPeriod:
                        case PpNumberedBulletStyle.ppBulletThaiAlphaParenRight:
                        case PpNumberedBulletStyle.ppBulletThaiAlphaParenBoth:
                        case PpNumberedBulletStyle.ppBulletThaiNumPeriod:
                        case PpNumberedBulletStyle.ppBulletThaiNumParenRight:
                        case PpNumberedBulletStyle.ppBulletThaiNumParenBoth:
                        case PpNumberedBulletStyle.ppBulletHindiAlphaPeriod:
                        case PpNumberedBulletStyle.ppBulletHindiNumPeriod:
                        case PpNumberedBulletStyle.ppBulletKanjiSimpChinDBPeriod:
                        case PpNumberedBulletStyle.ppBulletHindiNumParenRight:
                        case PpNumberedBulletStyle.ppBulletHindiAlpha1Period:
                            style = "other";
                            break;
                    }

                    return String.Format("<span class=\"list\">{0}.</span>", bullet.Number, style);
                }
            }
            catch
            {
                return "•";
            }

            return String.Empty;
        }

        /// <summary>
        /// Copies the arrow to the scratch slide, retrying the paste up to ten more times, and
        /// pastes it again as a picture to read its rendered size. A 50 by 50 rectangle is then
        /// placed past the picture's bottom right, grouped with the pasted arrow, and the group
        /// pasted as a picture; its right and bottom edges give the rendered left and top. For
        /// example left 100 and picture width 80 put the rectangle at 230 with right edge 280, and
        /// a 181-wide group picture yields left 280 - 181 + 1 = 100. If nothing was pasted, the
        /// shape's own geometry is used.
        /// </summary>
        private void MeasureArrow(ref Single left, ref Single top, ref Single height, ref Single width)
        {
            try
            {
                sourceShape.Copy();
                try
                {
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Paste();
                }
                catch
                {
                    for (Int32 attempt = 0; sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Count != 1 && attempt < 10; attempt++)
                    {
                        sourceShape.Copy();
                        try
                        {
                            sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Paste();
                        }
                        catch { }
                    }
                }
                if (sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Count > 0)
                {
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse);

                    height = sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Height;
                    width = sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Width;

                    Single offsetLeft = sourceShape.Left + sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Width + 50.0f;
                    Single offsetTop = sourceShape.Top + sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Height + 50.0f;

                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Delete();
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, offsetLeft, offsetTop, 50.0f, 50.0f);

                    Single bottom = 50.0f + offsetTop;
                    Single right = 50.0f + offsetLeft;

                    String[] names = new String[] { sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Name, sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Name };
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Range(names).Group();

                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Copy();
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse);

                    left = right - sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Width + 1.0f;
                    top = bottom - sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[2].Height + 1.0f;
                }
                else
                {
                    height = sourceShape.Height;
                    width = sourceShape.Width;
                    left = sourceShape.Left;
                    top = sourceShape.Top;
                }
                // Clears the scratch slide so later helpers find it empty; a delete on an already
                // empty slide throws and is ignored.
                try
                {
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
                }
                catch { }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Pastes the line onto the scratch slide as a picture and reads that picture's size, which
        /// includes line width and arrowheads, then deletes it. On failure the picture is removed
        /// if present and a 2 by 2 size is used.
        /// </summary>
        private void MeasureLine(ref Single height, ref Single width)
        {
            try
            {
                sourceSlide.Shapes[shapeIndex].Copy();
                sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse);

                height = sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Height;
                width = sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Width;

                sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
            }
            catch
            {
                if (sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Count > 0)
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();

                height = 2.0f;
                width = 2.0f;
            }
        }

        private void MeasureRotated(ref Single left, ref Single top)
        {
            return;
        }

        /// <summary>
        /// Pastes the shape onto the scratch slide as a picture so the size includes its shadow,
        /// then deletes the picture; on failure the ref values keep what the caller set.
        /// </summary>
        private void MeasureShadowedShape(ref Single height, ref Single width)
        {
            try
            {
                sourceSlide.Shapes[shapeIndex].Copy();
                sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse);

                height = sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Height;
                width = sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Width;

                sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
            }
            catch
            {
                if (sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Count > 0)
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
            }
        }

        /// <summary>
        /// Pastes the shape onto the scratch slide as a picture and exports that picture scaled to
        /// fit within 800 by 700 pixels, then deletes it; errors are swallowed and no file is
        /// written.
        /// </summary>
        private void ExportSmartArt(String path)
        {
            try
            {
                sourceSlide.Shapes[shapeIndex].Copy();
                sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.PasteSpecial(PpPasteDataType.ppPastePNG, MsoTriState.msoFalse);

                if (sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes.Count > 0)
                {
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Export(path, PpShapeFormat.ppShapeFormatPNG, 800, 700, PpExportMode.ppScaleToFit);
                    sourcePresentation.Slides[sourcePresentation.Slides.Count].Shapes[1].Delete();
                }
            }
            catch (Exception) { }
        }
    }
}
