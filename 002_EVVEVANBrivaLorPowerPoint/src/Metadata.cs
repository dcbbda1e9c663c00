/*
 * Describes an item as an XML-serializable record made of a Guid, an integer width and height, and
 * two file names. Each property only wraps its private field. XmlSerializer writes the Guid in its
 * standard hyphenated text form, and the root element takes the class name Metadata.
 */
using System;
using System.Xml.Serialization;

namespace EVVEVAN.BrivaLor.PowerPoint
{
    /// <summary>
    /// Elements missing from the XML leave their fields at the defaults: 0 for Width and Height,
    /// and null for HtmlFileName and PptxFileName. Nothing checks that the sizes are positive.
    /// </summary>
    [XmlRoot]
    public class Metadata
    {
        private Guid _guid;
        private int _width;
        private int _height;
        private string _htmlFileName;
        private string _pptxFileName;

        [XmlElement("Guid")]
        public Guid Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        [XmlElement("Width")]
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        [XmlElement("Height")]
        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        [XmlElement("HtmlFileName")]
        public string HtmlFileName
        {
            get
            {
                return _htmlFileName;
            }
            set
            {
                _htmlFileName = value;
            }
        }

        [XmlElement("PptxFileName")]
        public string PptxFileName
        {
            get
            {
                return _pptxFileName;
            }
            set
            {
                _pptxFileName = value;
            }
        }
    }
}
