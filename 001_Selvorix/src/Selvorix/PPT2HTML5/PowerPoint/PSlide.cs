namespace Selvorix.PPT2HTML5.PowerPoint
{
    #region Using Directives

    using System.Collections.Generic;

    using DocumentFormat.OpenXml.Drawing;

    using System.Xml.Serialization;

    #endregion

    /// <summary>
    ///     Represents a slide within a Powerpoint presentation.
    /// </summary>
    [XmlRoot("slide")]
    public class PSlide
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PSlide" /> class.
        /// </summary>
        public PSlide()
        {
            // The list properties start empty rather than null, so code that adds shapes or
            // animations needs no null check and an untouched slide serializes with no shape or
            // anim elements.
            Animations = new List<PAnimation>();
            Shapes = new List<PShape>();
            // Transition also starts filled, while Background is left null, so a slide without a
            // background writes no bgr element at all.
            Transition = new PSlideTransition();
            // Title and Notes start empty because XmlSerializer leaves out an attribute whose
            // value is null.
            Title = string.Empty;
            Notes = string.Empty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the notes.
        /// </summary>
        /// <value>The notes.</value>
        [XmlAttribute("notes")]
        public string Notes { get; set; }

        /// <summary>
        ///     Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [XmlAttribute("title")]
        public string Title { get; set; }

        /// <summary>
        ///     Gets or sets the shapes.
        /// </summary>
        /// <value>The shapes.</value>
        [XmlElement("shape")]
        public List<PShape> Shapes { get; set; }

        /// <summary>
        ///     Gets or sets the transition.
        /// </summary>
        /// <value>The transition.</value>
        [XmlElement("tr")]
        public PSlideTransition Transition { get; set; }

        /// <summary>
        ///     Gets or sets the background.
        /// </summary>
        /// <value>The background.</value>
        [XmlElement("bgr")]
        public PBackground Background { get; set; }

        /// <summary>
        ///     Gets or sets the animations.
        /// </summary>
        /// <value>The animations.</value>
        [XmlElement("anim")]
        public List<PAnimation> Animations { get; set; }

        #endregion
    }
}
