using System;
using System.IO;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Drawing;

namespace Selvorix.PPT2HTML5
{
    /// <summary>
    /// Serializable, so the whole object graph can be copied across app domains or persisted.
    /// </summary>
    [Serializable]
    public sealed class PresentationInfo
    {

        /// <summary>
        /// Get presentation creater.
        /// </summary>
        public string Author
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get presentation's title.
        /// </summary>
        public string Title
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get presentation width.
        /// </summary>
        public int Width
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get presentation height.
        /// </summary>
        public int Height
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get total number of slides in this presentation.
        /// </summary>
        public int SlidesCount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get presentation storage path.
        /// </summary>
        public string Path
        {
            get;
            internal set;
        }

        /// <summary>
        /// Only code in this assembly can create one, so every public property stays read-only to
        /// callers.
        /// </summary>
        internal PresentationInfo()
        {
        }

    }

    [Serializable]
    public class PresentationOpenedResult : OperationResult
    {
        /// <summary>
        /// Get presentation information.
        /// </summary>
        public PresentationInfo Presentation
        {
            get;
            internal set;
        }
        /// <summary>
        /// Starts with an empty PresentationInfo, so Presentation is never null on a new result,
        /// even when opening fails.
        /// </summary>
        internal PresentationOpenedResult()
            : base()
        {
            Presentation = new PresentationInfo();
        }

        /// <summary>
        /// Returns this same instance so a caller can write "return result.SetError(msg);" in one
        /// statement.
        /// </summary>
        internal PresentationOpenedResult SetError(string message)
        {
            // Set the flag before the message; callers should test IsErrorReturned, not the
            // message text.
            IsErrorReturned = true;
            ErrorMessage = message;
            return this;
        }

    }
}
