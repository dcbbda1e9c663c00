/*
 * Builds an HTML page from a parsed presentation. ExportSlides walks every slide and shape and
 * turns each one into nested XElement nodes for the background, pictures, videos, audio, text runs
 * and an optional logo. It then serializes that tree as an XML fragment and splices it into a
 * template, along with metadata from the converter settings and the font text from BuildFontFaces.
 * After the page is written, a zipped bundle from the assembly resources is extracted into the
 * presentation's temp folder, and three temp folders are copied beside the output file. Before its
 * shapes are emitted, each slide's Shapes list is sorted in place with CompareByAnimationOrder, so
 * the presentation's own lists come back reordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Linq;
using System.Drawing;
using System.Reflection;
using Ionic.Zip;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using Selvorix.PPT2HTML5.PowerPoint;

namespace HtmlExport {
    internal class HtmlSlideExporter {
        
        /// <summary>
        /// Source of Settings (template path, page metadata, custom logo and its URL) and of
        /// License status. The exporter only reads it.
        /// </summary>
        private Selvorix.PPT2HTML5.PresentationConverter converter;

        /// <summary>
        /// Supplies slides, page Width/Height, UsedFonts and the temp folders. ExportSlides
        /// reorders each slide's Shapes list in place, so this object is changed by an export.
        /// </summary>
        private Selvorix.PPT2HTML5.PowerPoint.PPresentation presentation;

        /// <summary>
        /// Only stores the two references, with no checks. A null argument surfaces later, at its
        /// first use inside ExportSlides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HtmlSlideExporter(Selvorix.PPT2HTML5.PowerPoint.PPresentation presentation, 
            Selvorix.PPT2HTML5.PresentationConverter converter) {
            this.converter = converter;
            this.presentation = presentation;
        }
        
        /// <summary>
        /// Builds the whole slide tree first and then writes the page and support files. Failures
        /// in serialization, template handling, font conversion, zip extraction or copying are
        /// rethrown as a plain Exception carrying a table prefix plus the original message only.
        /// Failures while building the tree happen before the try block and propagate unchanged. It
        /// returns 1 whenever it finishes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ExportSlides(string outputPath) {
            
            // One-based slide counter, used only in each slide element's id attribute.
            int slideNumber = 1;
            // Shared id counter for shapes and paragraphs across all slides; it is never reset.
            // Example: the first shape gets 1001, its two paragraphs get 1002 and 1003, and the
            // next shape gets 1004.
            int elementNumber = 1001;
            // Counter for picture elements across the whole presentation; it only advances when a
            // picture is emitted.
            int imageNumber = 101;
            
            // The empty string content gives the element an empty text node. XElement then writes
            // open and close tags instead of a self-closing tag, and the other "" items below do
            // the same.
            XElement slideList = new XElement(Strings.StringTable.Get(14938), new Object[] {
                        "",
                        new XAttribute(Strings.StringTable.Get(14948), Strings.StringTable.Get(14962))});
            
            // Uses an index loop rather than foreach because slideIndex feeds the media ids and
            // the first-slide checks below.
            for (int slideIndex = 0; slideIndex < presentation.Slides.Count; slideIndex++) {
                
                Selvorix.PPT2HTML5.PowerPoint.PSlide slide = presentation.Slides[slideIndex];

                // The background spans the full presentation size from 0,0. Only the file name of
                // Background.FilePath is kept, with its directory dropped, so the page refers to
                // the image by name under a fixed table prefix.
                XElement background = new XElement(Strings.StringTable.Get(14998), new Object[] {
                            "",
                            new XAttribute(Strings.StringTable.Get(15008), Strings.StringTable.Get(15022) + 0 + Strings.StringTable.Get(15036) + 0 + Strings.StringTable.Get(15054) 
                                            + presentation.Height + Strings.StringTable.Get(15078) 
                                            + presentation.Width + Strings.StringTable.Get(15100)),
                            new XElement(Strings.StringTable.Get(15110), new Object[] {
                                        new XAttribute(Strings.StringTable.Get(15120), Strings.StringTable.Get(15130) 
                                                        + Path.GetFileName(slide.Background.FilePath)),
                                        new XAttribute(Strings.StringTable.Get(15158), Strings.StringTable.Get(15172) + 0 + Strings.StringTable.Get(15214) 
                                                        + 0 + Strings.StringTable.Get(15232) 
                                                        + presentation.Height + Strings.StringTable.Get(15256) 
                                                        + presentation.Width + Strings.StringTable.Get(15278)),
                                        new XAttribute(Strings.StringTable.Get(15288), ""), 
                                        new XAttribute(Strings.StringTable.Get(15298), slideIndex == 0 ? "" : string.Empty)})});

                // slideNumber is post-incremented, so the first slide's id ends in 1, the second
                // in 2, and so on. The transition attribute gets a fixed table value only when the
                // slide has no transition effect; otherwise it is empty.
                XElement slideElement = new XElement(Strings.StringTable.Get(15314), new Object[] {
                            "", 
                            new XAttribute(Strings.StringTable.Get(15324), 
                                Strings.StringTable.Get(15332) + (slideNumber++).ToString()), 
                            new XAttribute(Strings.StringTable.Get(15340), Strings.StringTable.Get(15354) + 0 + Strings.StringTable.Get(15394) 
                                        + 0 + Strings.StringTable.Get(15412) 
                                        + presentation.Height + Strings.StringTable.Get(15436) 
                                        + presentation.Width + Strings.StringTable.Get(15458)), 
                            new XAttribute(Strings.StringTable.Get(15500), presentation.Slides[slideIndex].Transition.Effect == PSlideTransitionEffect.None ? Strings.StringTable.Get(15512) : ""), 
                            background});

                // Sorting must happen before the shape loop, because shapeIndex, and so every
                // media id, refers to the sorted order. List.Sort is not stable, so shapes with
                // equal order may swap.
                slide.Shapes.Sort(CompareByAnimationOrder);
                
                for (int shapeIndex = 0; shapeIndex < slide.Shapes.Count; shapeIndex++) {
                    
                    Selvorix.PPT2HTML5.PowerPoint.PShape shape = slide.Shapes[shapeIndex];

                    // ZIndex is compared with a table string. On a match a fixed style fragment is
                    // used; otherwise ZIndex is wrapped between two table strings. This fragment
                    // starts the style, and position text is appended to it later.
                    string style = (shape.ZIndex == Strings.StringTable.Get(15518)) ? 
                                Strings.StringTable.Get(15552) : (Strings.StringTable.Get(15526) + shape.ZIndex.ToString() 
                                    + Strings.StringTable.Get(15546));
                    // The shape id is taken from the shared counter before any paragraph ids. It
                    // is reused below in the sound attribute, so the two stay linked.
                    string shapeId = (elementNumber++).ToString();
                    // Every animation attribute falls back to an empty string when the shape has
                    // no Animation or the nullable part has no value. This means all attributes
                    // are always present.
                    XElement shapeElement = new XElement(Strings.StringTable.Get(15578), new Object[] {
                                "", 
                                new XAttribute(Strings.StringTable.Get(15588), shapeId), 
                                new XAttribute(Strings.StringTable.Get(15596), shape.Anim ?? string.Empty), 
                                new XAttribute(Strings.StringTable.Get(15608), shape.Animation != null ? shape.Animation.EffectName.ToString() : string.Empty), 
                                new XAttribute(Strings.StringTable.Get(15622), shape.Animation != null && shape.Animation.EffectType.HasValue ? shape.Animation.EffectType.ToString() : string.Empty), 
                                new XAttribute(Strings.StringTable.Get(15654), shape.Animation != null && shape.Animation.EffectName.HasValue ? shape.Animation.EffectName.ToString() : string.Empty), 
                                new XAttribute(Strings.StringTable.Get(15690), shape.Animation != null && shape.Animation.EffectColor != null ? shape.Animation.EffectColor.ToString() : string.Empty), 
                                new XAttribute(Strings.StringTable.Get(15724), shape.Animation != null && shape.Animation.EffectAmount.HasValue ? shape.Animation.EffectAmount.ToString() : string.Empty), 
                                new XAttribute(Strings.StringTable.Get(15760), shape.Animation != null && shape.Animation.EffectDirection.HasValue ? shape.Animation.EffectDirection.ToString() : string.Empty), 
                                new XAttribute(Strings.StringTable.Get(15802), shape.AnimClass ?? string.Empty)});
                    // Handle pictures
                    
                    if ((shape.ImagePath != null) && (shape.VideoPathList.Count == 0)) {
                        
                        // A picture is emitted only for shapes with an image and no videos. For
                        // video shapes, ImagePath goes on the video element instead. The picture
                        // is sized to the shape, placed at 0,0 inside it, and takes the next
                        // imageNumber.
                        XElement imageElement = new XElement(Strings.StringTable.Get(15816), new Object[] {
                                    new XAttribute(Strings.StringTable.Get(15826), (imageNumber++).ToString()), 
                                    new XAttribute(Strings.StringTable.Get(15834), Strings.StringTable.Get(15844) 
                                            + shape.ImagePath), 
                                    new XAttribute(Strings.StringTable.Get(15872), Strings.StringTable.Get(15886) + 0 + Strings.StringTable.Get(15928) 
                                                    + 0 + Strings.StringTable.Get(15946) 
                                                    + shape.Height + Strings.StringTable.Get(15970) 
                                                    + shape.Width + Strings.StringTable.Get(15992)), 
                                    new XAttribute(Strings.StringTable.Get(16002), slideIndex == 0 ? "" : string.Empty), 
                                    new XAttribute(Strings.StringTable.Get(16018), string.Empty)});
                        shapeElement.Add(imageElement);
                    }
                    // Load videos
                    if (shape.VideoPathList.Count > 0) {
                        
                        // The id is formatted from the zero-based slideIndex and the post-sort
                        // shapeIndex; for example, the first sorted shape of the third slide gives
                        // 2 and 0. Casting Width and Height to Int32 drops any fraction.
                        XElement videoElement = new XElement(Strings.StringTable.Get(16028), new Object[] {
                                    new XAttribute(Strings.StringTable.Get(16042), String.Format(Strings.StringTable.Get(16050), slideIndex, shapeIndex)), 
                                    new XAttribute(Strings.StringTable.Get(16070), Strings.StringTable.Get(16090)), 
                                    new XAttribute(Strings.StringTable.Get(16110), Strings.StringTable.Get(16126) 
                                                    + shape.ImagePath), 
                                    new XAttribute(Strings.StringTable.Get(16154), (Int32)shape.Width), 
                                    new XAttribute(Strings.StringTable.Get(16168), (Int32)shape.Height), 
                                    new XAttribute(Strings.StringTable.Get(16184), Strings.StringTable.Get(16198) + 0 + Strings.StringTable.Get(16278) 
                                                    + 0 + Strings.StringTable.Get(16296) 
                                                    + shape.Height + Strings.StringTable.Get(16320) 
                                                    + shape.Width + Strings.StringTable.Get(16342))});
                        // Check file type

                        string firstVideoPath = shape.VideoPathList.FirstOrDefault(path => (path.ToLower().Contains(Strings.StringTable.Get(21780))));
                        
                        // Each of the three lookups takes the first path whose lower-cased text
                        // contains its table substring, and a lookup with no match adds nothing.
                        // Source order therefore follows these lookups, not the order of
                        // VideoPathList.
                        if (firstVideoPath != null) {
                            
                            XElement firstVideoSource = new XElement(Strings.StringTable.Get(16352), new Object[] {
                                        new XAttribute(Strings.StringTable.Get(16368), Strings.StringTable.Get(16378) 
                                                        + firstVideoPath), 
                                        new XAttribute(Strings.StringTable.Get(16404), Strings.StringTable.Get(16416))});
                            videoElement.Add(firstVideoSource);
                        }

                        string secondVideoPath = shape.VideoPathList.FirstOrDefault(path => (path.ToLower().Contains(Strings.StringTable.Get(21792))));
                        
                        if (secondVideoPath != null) {
                            
                            XElement secondVideoSource = new XElement(Strings.StringTable.Get(16438), new Object[] {
                                        new XAttribute(Strings.StringTable.Get(16454), Strings.StringTable.Get(16464) 
                                                        + secondVideoPath), 
                                        new XAttribute(Strings.StringTable.Get(16490), Strings.StringTable.Get(16502))});
                            videoElement.Add(secondVideoSource);
                        }

                        string thirdVideoPath = shape.VideoPathList.FirstOrDefault(path => (path.ToLower().Contains(Strings.StringTable.Get(21804))));
                        
                        if (thirdVideoPath != null) {
                            
                            XElement thirdVideoSource = new XElement(Strings.StringTable.Get(16524), new Object[] {
                                        new XAttribute(Strings.StringTable.Get(16540), Strings.StringTable.Get(16550) 
                                                        + thirdVideoPath), 
                                        new XAttribute(Strings.StringTable.Get(16576), Strings.StringTable.Get(16588))});
                            videoElement.Add(thirdVideoSource);
                        }
                        shapeElement.Add(videoElement);
                    }
                    // Load audio
                    if (shape.AudioList.Count > 0) {
                        
                        // The audio id uses the same slideIndex and shapeIndex pair as the video
                        // id, but a different format string.
                        XElement soundElement = new XElement(Strings.StringTable.Get(16612), new XAttribute(Strings.StringTable.Get(16626), 
                                        String.Format(Strings.StringTable.Get(16634), slideIndex, shapeIndex)));

                        // Same rule as for videos: for each of two table substrings, the first
                        // audio whose lower-cased Name contains it becomes a source.
                        Selvorix.PPT2HTML5.PowerPoint.PAudio firstAudio = shape.AudioList.FirstOrDefault(audio => (audio.Name.ToLower().Contains(Strings.StringTable.Get(21818))));
                        
                        if (firstAudio != null) {
                            
                            XElement firstAudioSource = new XElement(Strings.StringTable.Get(16654), new Object[] {
                                        new XAttribute(Strings.StringTable.Get(16670), Strings.StringTable.Get(16680) 
                                                        + firstAudio.Name), 
                                        new XAttribute(Strings.StringTable.Get(16706), Strings.StringTable.Get(16718))});
                            soundElement.Add(firstAudioSource);
                        }

                        Selvorix.PPT2HTML5.PowerPoint.PAudio secondAudio = shape.AudioList.FirstOrDefault(audio => (audio.Name.ToLower().Contains(Strings.StringTable.Get(21830))));
                        
                        if (secondAudio != null) {
                            
                            XElement secondAudioSource = new XElement(Strings.StringTable.Get(16740), new Object[] {
                                        new XAttribute(Strings.StringTable.Get(16756), Strings.StringTable.Get(16766) 
                                                        + secondAudio.Name), 
                                        new XAttribute(Strings.StringTable.Get(16792), Strings.StringTable.Get(16804))});
                            soundElement.Add(secondAudioSource);
                        }
                        // Write SOUND and sound list to shape list

                        XAttribute soundAttribute = new XAttribute(Strings.StringTable.Get(16828), Strings.StringTable.Get(16846) 
                                        + shapeId + Strings.StringTable.Get(16874));
                        // The attribute embeds shapeId between two table strings, so it points at
                        // this shape's own id.
                        shapeElement.Add(soundAttribute);
                        // The sound element is attached even if neither lookup found a source,
                        // leaving it without children.
                        shapeElement.Add(soundElement);
                    }
                    // Handle paragraphs
                    if (shape.Paragraphs.Count > 0) {
                        
                        // Every paragraph becomes a child of the shape. Its text runs are emitted
                        // in list order.
                        foreach (Selvorix.PPT2HTML5.PowerPoint.PParagraph paragraph in shape.Paragraphs) {
                            
                            // Each paragraph takes the next id from the shared counter, right
                            // after its shape. Only Anim and AnimClass come from the paragraph;
                            // every other animation attribute repeats the shape's Animation.
                            XElement paragraphElement = new XElement(Strings.StringTable.Get(16890), new Object[] {
                                        "", 
                                        new XAttribute(Strings.StringTable.Get(16900), (elementNumber++).ToString()), 
                                        new XAttribute(Strings.StringTable.Get(16908), paragraph.Anim ?? string.Empty), 
                                        new XAttribute(Strings.StringTable.Get(16920), shape.Animation != null && shape.Animation.EffectName.HasValue ? shape.Animation.EffectName.ToString() : string.Empty), 
                                        new XAttribute(Strings.StringTable.Get(16934), shape.Animation != null && shape.Animation.EffectType.HasValue ? shape.Animation.EffectType.ToString() : string.Empty), 
                                        new XAttribute(Strings.StringTable.Get(16966), shape.Animation != null && shape.Animation.EffectName.HasValue ? shape.Animation.EffectName.ToString() : string.Empty), 
                                        new XAttribute(Strings.StringTable.Get(17002), shape.Animation != null && shape.Animation.EffectColor != null ? shape.Animation.EffectColor.ToString() : string.Empty), 
                                        new XAttribute(Strings.StringTable.Get(17036), shape.Animation != null && shape.Animation.EffectAmount.HasValue ? shape.Animation.EffectAmount.ToString() : string.Empty), 
                                        new XAttribute(Strings.StringTable.Get(17072), shape.Animation != null && shape.Animation.EffectDirection.HasValue ? shape.Animation.EffectDirection.ToString() : string.Empty), 
                                        new XAttribute(Strings.StringTable.Get(17114), paragraph.AnimClass ?? string.Empty)});
                            // The paragraph is attached before its runs are added, so it appears
                            // even when it has no runs or every run is skipped.
                            shapeElement.Add(paragraphElement);
                            if (paragraph.TextList.Count > 0) {
                                
                                for (int textIndex = 0; textIndex < paragraph.TextList.Count; textIndex++) {
                                    
                                    Selvorix.PPT2HTML5.PowerPoint.PText text = paragraph.TextList[textIndex];

                                    // An exception inside a run drops that run and the loop moves
                                    // on to the next one. For links, nothing is attached unless
                                    // the line that adds the link runs.
                                    try {
                                        
                                        // The letter spacing value is formatted into a table
                                        // string. Runs without a value contribute nothing.
                                        string letterSpacing = text.LetterSpacing
                                                .HasValue ? (String.Format(Strings.StringTable.Get(17128), text.LetterSpacing)) : "";
                                        string italic = text.IsItalic ? Strings.StringTable.Get(17174) : "";
                                        string bold = text.IsBold ? Strings.StringTable.Get(17214) : "";
                                        // Unlike italic and bold, underline always contributes one
                                        // of two table strings, so textStyle always carries an
                                        // underline choice.
                                        string underline = text.IsUnderline ? Strings.StringTable.Get(17298) : Strings.StringTable.Get(17252);
                                        string textStyle = Strings.StringTable.Get(17354) + italic + bold + underline + letterSpacing;
                                        if (text.ActionType != PActionType.None) {
                                            
                                            // This default address is kept for every action except
                                            // Hyperlink, which replaces it with TextLinkAddress.
                                            string linkAddress = Strings.StringTable.Get(17360);
                                            XElement link = new XElement(Strings.StringTable.Get(17400));
                                            // Every linked run gets this extra style text on top
                                            // of the run's normal style.
                                            textStyle = textStyle + Strings.StringTable.Get(17406);
                                            if (text.ActionType == PActionType.Hyperlink) {
                                                
                                                linkAddress = text.TextLinkAddress;
                                                link.Add(new XAttribute(Strings.StringTable.Get(17464), Strings.StringTable.Get(17480)));
                                            }
                                            else if (text.ActionType == PActionType.NextSlide) {
                                                
                                                link.Add(new XAttribute(Strings.StringTable.Get(17496), Strings.StringTable.Get(17514)));
                                            }
                                            else if (text.ActionType == PActionType.PreviousSlide) {
                                                
                                                link.Add(new XAttribute(Strings.StringTable.Get(17814), Strings.StringTable.Get(17832)));
                                            }
                                            else if (text.ActionType == PActionType.FirstSlide) {
                                                
                                                link.Add(new XAttribute(Strings.StringTable.Get(18132), Strings.StringTable.Get(18150)));
                                            }
                                            else if (text.ActionType == PActionType.LastSlide) {
                                                
                                                link.Add(new XAttribute(Strings.StringTable.Get(18440), Strings.StringTable.Get(18458)));
                                            }
                                            else if (text.ActionType == PActionType.SlideNumber) {
                                                
                                                // LinkToSlideByIndex is treated as one-based and
                                                // shifted down by one. For example, 3 becomes 2
                                                // inside the generated value.
                                                link.Add(new XAttribute(Strings.StringTable.Get(18746), (Strings.StringTable.Get(18764) 
                                                                    + (text.LinkToSlideByIndex - 1).ToString()) + Strings.StringTable.Get(19052)));
                                            }
                                            link.Add(new XAttribute(Strings.StringTable.Get(19060), linkAddress));
                                            // Run positions are written relative to the shape, not
                                            // the slide. Example: a run at left 150 in a shape at
                                            // left 100 gets 50.
                                            link.Add(new XAttribute(Strings.StringTable.Get(19072), Strings.StringTable.Get(19086) 
                                                                + (text.TextLeft - shape.LeftPos) + Strings.StringTable.Get(19160) 
                                                                + (text.TextTop - shape.TopPos) + Strings.StringTable.Get(19178) 
                                                                + text.TextSize + Strings.StringTable.Get(19208) 
                                                                + text.TextColor + Strings.StringTable.Get(19230) 
                                                                + text.TextFont + textStyle));
                                            link.Add(text.Text);
                                            paragraphElement.Add(link);
                                        }
                                        else {
                                            
                                            // A run with a positive BulletPosition shows
                                            // BulletContent instead of its text, unless its text
                                            // equals the table string checked here.
                                            XElement span = new XElement(Strings.StringTable.Get(19260), new Object[] {
                                                        text.BulletPosition > 0 && text.Text != Strings.StringTable.Get(19270) 
                                                        ? text.BulletContent : text.Text, 
                                                        new XAttribute(Strings.StringTable.Get(19276), Strings.StringTable.Get(19290) 
                                                                    + (text.TextLeft - shape.LeftPos) + Strings.StringTable.Get(19304) 
                                                                    + (text.TextTop - shape.TopPos) + Strings.StringTable.Get(19322) 
                                                                    + text.TextSize + Strings.StringTable.Get(19352) 
                                                                    + text.TextColor + Strings.StringTable.Get(19374) 
                                                                    + text.TextFont + textStyle)});
                                            paragraphElement.Add(span);
                                        }
                                    }
                                    catch (Exception) {
                                    }
                                }
                            }
                        }
                    }
                    // Handle rotation
                    if (shape.Angle != 0f) {
                        
                        // A non-zero Angle appends position, size and the angle three times, each
                        // with its own table wrapper. An Angle of exactly 0 takes the shorter
                        // branch, which has no angle.
                        style = style + Strings.StringTable.Get(19404) + shape.LeftPos + Strings.StringTable.Get(19418) 
                                        + shape.TopPos + Strings.StringTable.Get(19436) 
                                        + shape.Height + Strings.StringTable.Get(19460) 
                                        + shape.Width + Strings.StringTable.Get(19482) 
                                        + shape.Angle + Strings.StringTable.Get(19536) 
                                        + shape.Angle + Strings.StringTable.Get(19602) 
                                        + shape.Angle + Strings.StringTable.Get(19656);
                    }
                    else {
                        
                        style = style + Strings.StringTable.Get(19820) + shape.LeftPos 
                                        + Strings.StringTable.Get(19834) 
                                        + shape.TopPos + Strings.StringTable.Get(19854) 
                                        + shape.Height + Strings.StringTable.Get(19878) 
                                        + shape.Width + Strings.StringTable.Get(19900);
                    }
                    // Handle audios/videos
                    if (presentation.Slides[slideIndex].Shapes[shapeIndex].AudioList.Count > 0 
                                || presentation.Slides[slideIndex].Shapes[shapeIndex].VideoPathList.Count > 0) {
                        
                        // Because the sort happened in place, this indexed lookup reads the same
                        // shape as `shape`. Audio or video shapes get a second position and size
                        // fragment appended after the one above.
                        style = style + Strings.StringTable.Get(19910) 
                                + shape.LeftPos + Strings.StringTable.Get(19924) 
                                + shape.TopPos + Strings.StringTable.Get(19942) 
                                + shape.Height + Strings.StringTable.Get(19966) 
                                + shape.Width + Strings.StringTable.Get(19988);
                    }
                    // The style attribute is added last, after all child elements, because it
                    // depends on the rotation and media checks above.
                    shapeElement.Add(new XAttribute(Strings.StringTable.Get(20028), style));
                    slideElement.Add(shapeElement);
                }
                // === Logo (if any) ===
                XElement logo = CreateLogoElement();
        
                // CreateLogoElement returns null when the license calls for no logo, and then the
                // slide gets nothing. When a logo is needed, a new element is built for every
                // slide.
                if (logo != null) {
                    slideElement.Add(logo);
                }
                
                // The slide is appended only after all its shapes and the logo are in place, so
                // slide order matches presentation order.
                slideList.Add(slideElement);
            }

            // Everything from here on is wrapped, so any failure becomes a single Exception with
            // the table prefix.
            try {
                // === Serialize the slide list ===
                            
                XmlWriterSettings writerSettings = new System.Xml.XmlWriterSettings();
                
                // The declaration is left out because the XML is spliced into the middle of the
                // template, not saved as a document of its own.
                writerSettings.OmitXmlDeclaration = true;
                
                writerSettings.Indent = true;
                
                XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
                // its default namespace declarations to the root.
                namespaces.Add(string.Empty, string.Empty);
                
                StringBuilder builder = new StringBuilder();
                
                using (XmlWriter writer = XmlWriter.Create(builder, writerSettings)) {
                    // XElement implements IXmlSerializable, so the serializer writes the element
                    // tree itself. The writer must be disposed before the builder is read, so that
                    // buffered output is flushed.
                    new XmlSerializer(slideList.GetType()).Serialize(writer, slideList, namespaces);
                }
                
                // This indented fragment is what replaces the slides placeholder below.
                string slidesXml = builder.ToString();
                // === Load template and apply string replacements ===
                            
                Stream templateStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Strings.StringTable.Get(20042));
                
                string template;
                
                // The embedded template is always read, even when a template file from the
                // settings replaces it next.
                using (StreamReader reader = new System.IO.StreamReader(templateStream)) {
                    template = reader.ReadToEnd();
                }
                // load template file (if any)
                if (!string.IsNullOrWhiteSpace(converter.Settings.HtmlTemplateFilePath) && File.Exists(converter.Settings.HtmlTemplateFilePath)) {
                    // A configured template path is used only when it is non-blank and the file
                    // exists; otherwise the embedded template is kept silently.
                    template = File.ReadAllText(converter.Settings.HtmlTemplateFilePath);
                }
                // String.Replace changes every occurrence of each placeholder, so a template may
                // repeat one.
                template = template.Replace(Strings.StringTable.Get(20116), converter.Settings.HtmlDescription);
                template = template.Replace(Strings.StringTable.Get(20146), converter.Settings.HtmlKeywords);
                template = template.Replace(Strings.StringTable.Get(20170), converter.Settings.GetHtmlAuthor());
                template = template.Replace(Strings.StringTable.Get(20190), converter.Settings.GetHtmlTitle());
                // Two different placeholders both receive the title.
                template = template.Replace(Strings.StringTable.Get(20208), converter.Settings.GetHtmlTitle());
                // BuildFontFaces runs here, inside the try. Its font conversion and copying happen
                // during template filling, and its errors are wrapped like the others.
                template = template.Replace(Strings.StringTable.Get(20228), BuildFontFaces());
                template = template.Replace(Strings.StringTable.Get(20246), slidesXml);
                // These eight placeholders are removed by replacing them with empty text.
                template = template.Replace(Strings.StringTable.Get(20282), "");
                template = template.Replace(Strings.StringTable.Get(20302), "");
                template = template.Replace(Strings.StringTable.Get(20324), "");
                template = template.Replace(Strings.StringTable.Get(20364), "");
                template = template.Replace(Strings.StringTable.Get(20408), "");
                template = template.Replace(Strings.StringTable.Get(20450), "");
                template = template.Replace(Strings.StringTable.Get(20494), "");
                template = template.Replace(Strings.StringTable.Get(20544), "");
                // Write output file
                File.WriteAllText(outputPath, template);

                // Extract library & scripts
                            
                using (Stream libraryStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Strings.StringTable.Get(20566)))
                using (ZipFile library = ZipFile.Read(libraryStream)) {
                    
                    // The bundle is unpacked into TempPresFolder, not into the output folder; only
                    // the three folders below are copied out.
                    library.ExtractAll(presentation.TempPresFolder);
                }
                
                // The output folder is the directory of outputPath, so support files end up next
                // to the written page.
                string outputFolder = System.IO.Path.GetDirectoryName(outputPath);
                
                FileSystem.FileHelper.CopyRecursive(presentation.TempDataFolder, outputFolder);
                
                FileSystem.FileHelper.CopyRecursive(presentation.TempCSSFolder, outputFolder);
                
                FileSystem.FileHelper.CopyRecursive(presentation.TempScriptsFolder, outputFolder);
            }
            catch (Exception ex) {
                // Only ex.Message is kept, so the original exception type and stack trace are not
                // carried along.
                throw new Exception(Strings.StringTable.Get(20648) + ex.Message);
            }
            // Done! ==========

            return 1;
        }
        
        /// <summary>
        /// For each entry of UsedFonts, Key is the family name written into the text and Value is
        /// the source font path. It produces two converted copies plus a plain copy of the font in
        /// TempDataFontsFolder, then builds one text block per font from table strings, the name
        /// and the file names. An empty map returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildFontFaces() {
            
            string fontFaces = string.Empty;
            
            if (presentation.UsedFonts.Count > 0) {
                
                foreach (KeyValuePair<string, string> font in presentation.UsedFonts) {
                    
                    // The target keeps the source's base name with a new extension from the table.
                    // For example, a Value ending in Arial plus some extension becomes Arial with
                    // the new extension, placed in the fonts folder.
                    string firstConvertedPath = Path.Combine(presentation.TempDataFontsFolder, Path.GetFileName(Path.ChangeExtension(font.Value, Strings.StringTable.Get(20666))));

                    string secondConvertedPath = Path.Combine(presentation.TempDataFontsFolder, Path.GetFileName(Path.ChangeExtension(font.Value, Strings.StringTable.Get(20680))));

                    // A new converter is created for each font, and both conversions use its
                    // primary tool with the same source file.
                    ExternalTools.ExternalConverter fontConverter = new ExternalTools.ExternalConverter(presentation);

                    fontConverter.ConvertWithPrimaryTool(font.Value, firstConvertedPath);

                    fontConverter.ConvertWithPrimaryTool(font.Value, secondConvertedPath);

                    string copiedPath = Path.Combine(presentation.TempDataFontsFolder, Path.GetFileName(font.Value));

                    // Overwriting is allowed, so repeated exports, or fonts whose file names
                    // collide, replace the earlier copy.
                    File.Copy(font.Value, copiedPath, true);

                    // The text uses only file names, not full paths, so it relies on the files
                    // sitting together in the fonts folder. The second converted file name appears
                    // twice and the first once, with the family name at the start and end.
                    string fontFace = Strings.StringTable.Get(20692) + Environment.NewLine + Strings.StringTable.Get(20720) 
                                    + font.Key + Strings.StringTable.Get(20752) + Environment.NewLine + Strings.StringTable.Get(20760) + Path.GetFileName(copiedPath) 
                                    + Strings.StringTable.Get(20806) + Environment.NewLine + Strings.StringTable.Get(20850) + Path.GetFileName(secondConvertedPath) + Strings.StringTable.Get(20896) 
                                    + Environment.NewLine + Strings.StringTable.Get(20906) + Path.GetFileName(secondConvertedPath) + Strings.StringTable.Get(20952) + Environment.NewLine 
                                    + Strings.StringTable.Get(21032) + font.Key + Strings.StringTable.Get(21060) + Path.GetFileName(firstConvertedPath) + Strings.StringTable.Get(21104);

                    // Each block is followed by a newline, so entries stay apart in the template.
                    fontFaces = fontFaces + fontFace + Environment.NewLine;
                }
            }
            
            return fontFaces;
        }
        
        /// <summary>
        /// Returns a logo element only for a Trial license, which uses an embedded image, or for a
        /// Professional license with a CustomLogo set. Every other case returns null. The image is
        /// embedded as base64 text, so no logo file is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XElement CreateLogoElement() {
            
            // GetStatus is called again at each check below, so all the decisions assume the
            // status does not change during the call.
            if (converter.License.GetStatus() == LicenseStatus.Trial 
                    || ((converter.License.GetStatus() == LicenseStatus.Professional) 
                    && (converter.Settings.CustomLogo != null))) {
                
                System.Drawing.Image logoImage = null;

                Stream logoStream;

                if (converter.License.GetStatus() == LicenseStatus.Trial) {
                    
                    logoStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Strings.StringTable.Get(21148));

                    logoImage = System.Drawing.Image.FromStream(logoStream);
                }
                else {
                    logoImage = converter.Settings.CustomLogo;
                }
                
                // The logo sits in the bottom-right corner. Example: a 960x540 presentation with a
                // 120x40 logo gives left 840 and top 500. A logo larger than the page gives
                // negative values.
                int left = presentation.Width - logoImage.Width;

                int top = presentation.Height - logoImage.Height;

                string logoUrl = "";
                
                // Trial uses a fixed table URL. Professional uses CustomLogoURL, or empty text
                // when that setting is blank.
                if (converter.License.GetStatus() == LicenseStatus.Trial) {
                    logoUrl = Strings.StringTable.Get(21232);
                }
                else {
                    logoUrl = string.IsNullOrWhiteSpace(converter.Settings.CustomLogoURL) ? "" : converter.Settings.CustomLogoURL;
                }

                // The outer element is positioned with left, top and the logo's own size. It wraps
                // an element carrying the URL and size, which in turn holds the image as table
                // prefix plus base64 data from ImageCodec.
                XElement logoElement = new XElement(Strings.StringTable.Get(21272), new Object[] {
                            "", new XAttribute(Strings.StringTable.Get(21282), String.Format(Strings.StringTable.Get(21296), left, top, logoImage.Width, logoImage.Height)), 
                            new XElement(Strings.StringTable.Get(21390), new Object[] {
                                        "", 
                                        new XAttribute(Strings.StringTable.Get(21396), logoUrl), 
                                        new XAttribute(Strings.StringTable.Get(21408), Strings.StringTable.Get(21424)), 
                                        new XAttribute(Strings.StringTable.Get(21440), String.Format(Strings.StringTable.Get(21454), logoImage.Width, logoImage.Height)), 
                                        new XElement(Strings.StringTable.Get(21628), new Object[] {
                                                        new XAttribute(Strings.StringTable.Get(21638), Strings.StringTable.Get(21652)), 
                                                        new XAttribute(Strings.StringTable.Get(21722), Strings.StringTable.Get(21732) 
                                                                        + Imaging.ImageCodec.ToBase64String(logoImage))})})});

                return logoElement;
            }
            return null;
        }

        /// <summary>
        /// Orders by ascending AnimationOrder and puts shapes without Animation after all animated
        /// ones. Two shapes without Animation compare equal. Example: orders 3, 1 and a shape with
        /// none sort to 1, 3, none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int CompareByAnimationOrder(Selvorix.PPT2HTML5.PowerPoint.PShape first, Selvorix.PPT2HTML5.PowerPoint.PShape second) {
            if (first.Animation != null && second.Animation != null) {
                if (first.Animation.AnimationOrder > second.Animation.AnimationOrder) {
                    return 1;
                }
                else if (first.Animation.AnimationOrder < second.Animation.AnimationOrder) {
                    return -1;
                }
                else
                    return 0;
            }
            else if (first.Animation == null && second.Animation != null) {
                return 1;
            }
            else if (first.Animation != null && second.Animation == null) {
                return -1;
            }
            return 0;
        }
    }
}
