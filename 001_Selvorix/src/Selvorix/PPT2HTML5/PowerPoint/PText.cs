namespace Selvorix.PPT2HTML5.PowerPoint
{
    #region Using Directives


    using DocumentFormat.OpenXml.Drawing;

    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Holds one run of text with its layout box, font, bullet and link action, written as
    /// attributes of a single XML element.
    /// </summary>
    public class PText
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the left position of the text bullets.
        /// </summary>
        /// <value>The text left bullet position.</value>
        [XmlAttribute("bullet_pos")]
        public double BulletPosition { get; set; }

        /// <summary>
        ///     Gets or sets the height of the text element.
        /// </summary>
        /// <value>The height of the text.</value>
        [XmlAttribute("height")]
        public double TextHeight { get; set; }

        /// <summary>
        ///     Gets or sets the left position of the text element.
        /// </summary>
        /// <value>The left of the text.</value>
        [XmlAttribute("left")]
        public double TextLeft { get; set; }

        /// <summary>
        ///     Gets or sets the top position of the text element.
        /// </summary>
        /// <value>The top of the text.</value>
        [XmlAttribute("top")]
        public double TextTop { get; set; }

        /// <summary>
        ///     Gets or sets the width of the text element.
        /// </summary>
        /// <value>The width of the text.</value>
        [XmlAttribute("width")]
        public double TextWidth { get; set; }

        /// <summary>
        ///     Gets or sets the size of the text.
        /// </summary>
        /// <value>The size of the text.</value>
        [XmlAttribute("size")]
        public float TextSize { get; set; }

        /// <summary>
        ///     Gets or sets the text bullet content.
        /// </summary>
        /// <value>The text bullet.</value>
        [XmlAttribute("bullet")]
        public string BulletContent { get; set; }

        /// <summary>
        ///     Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [XmlAttribute("value")]
        public string Text { get; set; }

        /// <summary>
        ///     Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        [XmlAttribute("color")]
        public string TextColor { get; set; }

        /// <summary>
        ///     Gets or sets the text font.
        /// </summary>
        /// <value>The text font.</value>
        [XmlAttribute("font")]
        public string TextFont { get; set; }

        /// <summary>
        ///     Gets or sets the text link.
        /// </summary>
        /// <value>The text link.</value>
        [XmlAttribute("action_address")]
        public string TextLinkAddress { get; set; }

        /// <summary>
        ///     Gets or sets LinkToSlideByIndex
        /// </summary>
        /// <value>The index of the linked slide.</value>
        [XmlAttribute("action_slide_index")]
        public int LinkToSlideByIndex { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [is bold].
        /// </summary>
        /// <value><c>true</c> if [is bold]; otherwise, <c>false</c>.</value>
        [XmlAttribute("bold")]
        public bool IsBold { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [is italic].
        /// </summary>
        /// <value><c>true</c> if [is italic]; otherwise, <c>false</c>.</value>
        [XmlAttribute("italic")]
        public bool IsItalic { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [is underline].
        /// </summary>
        /// <value><c>true</c> if [is underline]; otherwise, <c>false</c>.</value>
        [XmlAttribute("underline")]
        public bool IsUnderline { get; set; }

        /// <summary>
        ///     Gets or sets the float type of the letter spacing.
        /// </summary>
        /// <value>The float type of the letter spacing.</value>
        [XmlIgnore]
        public float? LetterSpacing { get; set; }

        /// <summary>
        ///     Gets or sets the type of the link.
        /// </summary>
        /// <value>The type of the link.</value>
        [XmlAttribute("action")]
        public PActionType ActionType { get; set; }

        /// <summary>
        ///     Gets or sets the letter spacing.
        /// </summary>
        /// <value>The letter spacing.</value>
        [XmlAttribute("ltr_spc")]
        public float LetterSpacingValue
        {
            // LetterSpacing is float? and XmlSerializer cannot write a nullable value as an
            // attribute, so this float mirror carries it as ltr_spc.
            get
            {
                // An unset spacing is written as 0, so after reading the XML back LetterSpacing is
                // 0 and no longer null.
                if (LetterSpacing == null)
                    return 0;

                return LetterSpacing.Value;
            }
            // Every value set here, 0 included, makes LetterSpacing non-null.
            set
            {
                LetterSpacing = value;
            }
        }

        #endregion
    }
}
