namespace Selvorix.PPT2HTML5.PowerPoint
{
    #region Using Directives


    using DocumentFormat.OpenXml.Drawing;

    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Holds the slide background; only FilePath reaches the XML, as the img attribute.
    /// </summary>
    public class PBackground
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PBackground" /> class.
        /// </summary>
        public PBackground()
        {
            // CheckString is never serialized, so starting it empty lets callers test it without a
            // null check.
            CheckString = string.Empty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Only used to check if the background elements are set
        /// </summary>
        /// <value>The check string.</value>
        [XmlIgnore]
        public string CheckString { get; set; }

        /// <summary>
        ///     Gets or sets the image path.
        /// </summary>
        /// <value>The image path.</value>
        [XmlAttribute("img")]
        public string FilePath { get; set; }

        #endregion
    }
}
