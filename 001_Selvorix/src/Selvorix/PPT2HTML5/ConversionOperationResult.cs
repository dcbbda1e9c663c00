using System;

namespace Selvorix.PPT2HTML5
{
	/// <summary>
	/// Represent operation result with some useful information.
	/// </summary>
	[Serializable()]
	public abstract class OperationResult
	{
		/// <summary>
		/// Gets a value indicating whether this instance is error returned.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is error returned; otherwise, <c>false</c>.
		/// </value>
		public bool IsErrorReturned { get; internal set; }

		/// <summary>
		/// Gets the error message which can be available if IsErrorReturned is true.
		/// </summary>
		/// <value>The error message.</value>
		public string ErrorMessage { get; internal set; }

        /// <summary>
        /// Results start as success; an error is marked only through WithError.
        /// </summary>
        protected OperationResult()
        {
            this.IsErrorReturned = false;
        }

	}

	/// <summary>
	/// Represents the converter's operation result.
	/// </summary>
	[Serializable()]
	public class ConversionFinishResult : OperationResult
	{
		/// <summary>
		/// Gets the file path of HTML output.
		/// </summary>
		/// <value>The file path of HTML output.</value>
		public string HtmlPath { get; internal set; }

		internal ConversionFinishResult()
		{
			// Starts empty rather than null, so callers can use the path without a null check.
			this.HtmlPath = string.Empty;
		}

		/// <summary>
		/// Changes this instance and returns it, so a failing path can end with a single return
		/// statement.
		/// </summary>
		internal ConversionFinishResult WithError(string errorMessage)
		{
			this.IsErrorReturned = true;
			this.ErrorMessage = errorMessage;
			return this;
		}
	}
}
