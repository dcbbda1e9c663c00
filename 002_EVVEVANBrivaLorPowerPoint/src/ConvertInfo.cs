/*
 * Defines a status enum and a progress record that XmlSerializer can write to and read from XML.
 * ConvertInfo holds counters, the current file name, a slide position within that file, a status
 * byte and two flags. Each property only stores and returns its backing field, with no checks
 * between values, such as Current against Total.
 */
using System.Xml.Serialization;


namespace EVVEVAN.BrivaLor.PowerPoint
{
    /// <summary>
    /// Numbering starts at 1, so the members are STARTED=1, FAILED=2, ABORTED_BY_USER=3,
    /// PARTIALLY_COMPLETED=4 and COMPLETED=5, and no member has the value 0.
    /// </summary>
    public enum ConversionStatus : byte
    {
        STARTED = 1,
        FAILED,
        ABORTED_BY_USER,
        PARTIALLY_COMPLETED,
        COMPLETED
    }



    /// <summary>
    /// With no name given, XmlRoot uses the class name, so the root element is ConvertInfo.
    /// XmlSerializer relies on the implicit public parameterless constructor.
    /// </summary>
    [XmlRoot]
    public class ConvertInfo
    {
        private int _current;
        private int _total;
        private string _currentFile;
        private int _currentFileSlideIndex;
        private int _currentFileTotalSlide;
        /// <summary>
        /// This is a plain byte rather than ConversionStatus, so a new instance starts at 0, which
        /// matches no enum member until a status is assigned.
        /// </summary>
        private byte _status;
        private int _totalFailed;
        private int _totalConverted;
        private bool _isVideoConverting;
        private bool _isAudioConverting;

        [XmlElement("Current")]
        public int Current
        {
            get
            {
                return this._current;
            }
            set
            {
                this._current = value;
            }
        }

        [XmlElement("Total")]
        public int Total
        {
            get
            {
                return this._total;
            }
            set
            {
                this._total = value;
            }
        }

        /// <summary>
        /// XmlSerializer leaves a null value out of the XML, and a missing element leaves the
        /// property null after reading.
        /// </summary>
        [XmlElement("CurrentFile")]
        public string CurrentFile
        {
            get
            {
                return this._currentFile;
            }
            set
            {
                this._currentFile = value;
            }
        }

        [XmlElement("CurrentFileSlideIndex")]
        public int CurrentFileSlideIndex
        {
            get
            {
                return this._currentFileSlideIndex;
            }
            set
            {
                this._currentFileSlideIndex = value;
            }
        }

        [XmlElement("CurrentFileTotalSlide")]
        public int CurrentFileTotalSlide
        {
            get
            {
                return this._currentFileTotalSlide;
            }
            set
            {
                this._currentFileTotalSlide = value;
            }
        }

        /// <summary>
        /// Written as a number. Cast to and from ConversionStatus, which has a byte underlying
        /// type, so nothing is lost; for example, (byte)ConversionStatus.COMPLETED is 5.
        /// </summary>
        [XmlElement("Status")]
        public byte Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        [XmlElement("TotalFailed")]
        public int TotalFailed
        {
            get
            {
                return this._totalFailed;
            }
            set
            {
                this._totalFailed = value;
            }
        }

        [XmlElement("TotalConverted")]
        public int TotalConverted
        {
            get
            {
                return this._totalConverted;
            }
            set
            {
                this._totalConverted = value;
            }
        }

        [XmlElement("IsVideoConverting")]
        public bool IsVideoConverting
        {
            get
            {
                return this._isVideoConverting;
            }
            set
            {
                this._isVideoConverting = value;
            }
        }

        [XmlElement("IsAudioConverting")]
        public bool IsAudioConverting
        {
            get
            {
                return this._isAudioConverting;
            }
            set
            {
                this._isAudioConverting = value;
            }
        }
    }
}
