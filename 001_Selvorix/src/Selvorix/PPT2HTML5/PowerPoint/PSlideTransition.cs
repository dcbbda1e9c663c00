/*
 * A slide transition whose effect and speed are written as the "effect" and "speed" XML
 * attributes.
 */
using System.Xml.Serialization;

namespace Selvorix.PPT2HTML5.PowerPoint
{
    public class PSlideTransition
    {
        [XmlAttribute("effect")]
        public PSlideTransitionEffect Effect { get; set; }

        [XmlAttribute("speed")]
        public PSlideTransitionSpeed Speed { get; set; }
  
    }
}
