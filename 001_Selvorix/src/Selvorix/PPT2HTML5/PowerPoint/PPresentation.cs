/*
 * Holds one presentation being converted: its title, slide size, slides and animations, plus paths
 * to its working folders in the system temp directory. Every folder path is derived on demand from
 * TempFolder and the instance ID, which gives the layout root/ID/{final.pres, scripts, css,
 * data/{fonts, images, media}}. XmlSerializer writes only Title, Width and Height as attributes
 * and Slides as repeated slide elements under a pres root; everything else is marked XmlIgnore.
 * The constructor assigns a fresh ID and prepares the folders.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System;
using DocumentFormat.OpenXml.Presentation;
using System.Runtime.CompilerServices;
using Selvorix.PPT2HTML5.PowerPoint;
using FileSystem;

namespace Selvorix.PPT2HTML5.PowerPoint
{
    [XmlRoot("pres")]
    public class PPresentation
    {
        /// <summary>
        /// A new GUID string is set here in the constructor and names this job's folder. Because it
        /// is not serialized, an instance rebuilt by XmlSerializer, which calls the parameterless
        /// constructor, gets a new ID and new folders.
        /// </summary>
        [XmlIgnore]
        public string ID;

        private string title;
        private int width;
        private int height;
        private List<PAnimation> animations; //Список анимаций 
        private List<PSlide> slides; //Список слайдов 
        private Dictionary<string, string> usedFonts;

        [XmlIgnore]
        public string TempDataMediaFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(TempDataFolder, "media");
            }
        }
        /// <summary>
        /// Scripts and CSS sit beside data rather than inside it, and CreateFolders does not create
        /// them.
        /// </summary>
        [XmlIgnore]
        public string TempScriptsFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(TempPresFolder, "scripts");
            }
        }

        [XmlIgnore]
        public string TempCSSFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(TempPresFolder, "css");
            }
        }

        [XmlIgnore]
        public string TempDataFontsFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(TempDataFolder, "fonts");
            }
        }

        [XmlIgnore]
        public string TempDataImagesFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(TempDataFolder, "images");
            }
        }

        [XmlIgnore]
        public string TempDataFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(TempPresFolder, "data");
            }
        }

        [XmlIgnore]
        public string TempPresFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With a null ID, Path.Combine would throw here. Reassigning ID after construction
                // points every derived path at a folder that CreateFolders never made.
                return Path.Combine(TempFolder, ID);
            }
        }
        [XmlIgnore]
        public string TempPresFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(TempPresFolder, "final.pres");
            }
        }
        [XmlIgnore]
        public string TempFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This is the same root for every instance and for the tools that
                // ExternalConverter extracts, so it is shared across jobs.
                return Path.Combine(Path.GetTempPath(), "selvorix_presentations");
            }
        }


        [XmlAttribute("title")]
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return title;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                title = value;
            }
        }

        [XmlAttribute("slide_width")]
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return width;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                width = value;
            }
        }
        [XmlAttribute("slide_height")]
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return height;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                height = value;
            }
        }

        [XmlIgnore]
        public List<PAnimation> Animations //Список анимаций 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return animations;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                animations = value;
            }
        }

        /// <summary>
        /// Each PSlide becomes its own slide element directly under pres, with no wrapping list
        /// element.
        /// </summary>
        [XmlElement("slide")]
        public List<PSlide> Slides //Список слайдов 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return slides;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                slides = value;
            }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns a dictionary.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> UsedFonts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usedFonts;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                usedFonts = value;
            }
        }

        /// <summary>
        /// Constructing always touches the file system; creating one instance resets its own job
        /// folder under the shared root.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PPresentation()
        {
            this.ID = Guid.NewGuid().ToString();
            // The lists start empty, so an instance with no slides still serializes, with zero
            // slide elements.
            Animations = new List<PAnimation>();
            Slides = new List<PSlide>();
            // This runs after ID is set, because every folder path depends on ID.
            CreateFolders();
        }

        /// <summary>
        /// Builds the job folder and the data subfolders for fonts, images and media, in
        /// parent-to-child order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateFolders()
        {
            // Resets only this job's folder under the shared root, so other jobs' folders and
            // previously extracted tools stay; must run before the per-job folders are ensured.
            FileHelper.ResetDirectory(TempPresFolder);
            FileHelper.EnsureDirectory(TempPresFolder);
            FileHelper.EnsureDirectory(TempDataFolder);
            FileHelper.EnsureDirectory(TempDataFontsFolder);
            FileHelper.EnsureDirectory(TempDataImagesFolder);
            FileHelper.EnsureDirectory(TempDataMediaFolder);
        }

    }

}
