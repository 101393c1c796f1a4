using System;

namespace Chuletas.Web
{
    /// <summary>
    /// Represents an error occurred while uploading a document
    /// </summary>
    class UploadDocumentException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UploadDocumentException"/> class.
        /// </summary>
        public UploadDocumentException(ErrorType errorType, string metadata = null, string url = null)
        {
            // Metadata and url stay null when omitted. No message is passed to the base Exception,
            // so the details live in these properties.
            ErrorType = errorType;
            Metadata = metadata;
            Url = url;
        }

        /// <summary>
        /// Returns the error type.
        /// </summary>
        public ErrorType ErrorType { get; private set; }

        /// <summary>
        /// Returns an additional information about the error (i.e. custom messages).
        /// </summary>
        public string Metadata { get; private set; }

        /// <summary>
        /// Returns an URL showing what's the problem (if any).
        /// </summary>
        public string Url { get; private set; }
    }
}
