/*
 * Result of thumbnail generation: a list of thumbnail strings plus the error fields inherited from
 * OperationResult.
 */
using System;
using System.Collections.Generic;


namespace Selvorix.PPT2HTML5
{
    [Serializable]
    public class ThumbsGeneratedResult : OperationResult
    {
        public List<string> Thumbs { get; internal set; }

        internal ThumbsGeneratedResult()
        {
            Thumbs = new List<string>();
        }

        /// <summary>
        /// Returns the same instance, so a result can be built and returned in one expression;
        /// Thumbs is kept as it is.
        /// </summary>
        internal ThumbsGeneratedResult SetError(string errorMessage)
        {
            this.IsErrorReturned = true;
            this.ErrorMessage = errorMessage;
            return this;
        }
    }
}
