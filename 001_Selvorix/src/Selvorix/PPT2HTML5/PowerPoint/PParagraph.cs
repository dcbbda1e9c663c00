/*
 * Defines a paragraph that serializes to XML. Its text runs become repeated "text" elements and
 * its animation names become attributes, while the Animation object itself is left out of
 * serialization.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Selvorix.PPT2HTML5.PowerPoint
{
    public class PParagraph
    {
        [XmlElement("text")]
        public List<PText> TextList { get; set; }

        [XmlIgnore]
        public PAnimation Animation { get; set; }

        [XmlAttribute("anim")]
        public string Anim { get; set; }

        [XmlAttribute("anim_class")]
        public string AnimClass { get; set; }

        public PParagraph()
        {
            this.TextList = new List<PText>();
        }

    }
}
