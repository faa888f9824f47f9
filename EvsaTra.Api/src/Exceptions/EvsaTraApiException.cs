using System;
using System.Net;

namespace EvsaTra.Api.Exceptions
{
    /// <summary>
    /// Exception class for errors that occur when communicating with EvsaTra platform.
    /// </summary>
    public class EvsaTraApiException : Exception
    {
        /// <summary>
        /// Create new Exception without Http status code.
        /// </summary>
        public EvsaTraApiException(string message, Exception innerException = null) : base(message, innerException)
        {
        }



        /// <summary>
        /// Create new exception.
        /// </summary>
        public EvsaTraApiException(string message, int statusCode, Exception innerException = null) : this(message, innerException)
        {
            // Constructors without a status code leave StatusCode at 0. HttpStatusCode overloads
            // reach here as an int, so NotFound is stored as 404.
            StatusCode = statusCode;
        }



        /// <summary>
        /// Create new exception.
        /// </summary>
        public EvsaTraApiException(string message, HttpStatusCode statusCode, Exception innerException = null) : this(message, (int)statusCode, innerException)
        {
        }



        /// <summary>
        /// Create new exception.
        /// </summary>
        public EvsaTraApiException(string message, HttpStatusCode statusCode, string content, Exception innerException = null) : this(message, (int)statusCode, content, innerException)
        {
        }



        /// <summary>
        /// Create new exception.
        /// </summary>
        public EvsaTraApiException(string message, int statusCode, string content, Exception innerException = null) : this(message, statusCode, innerException)
        {
            // A null body throws ArgumentNullException instead of creating this exception. Callers
            // with no body must use an overload without content, which leaves Content null.
            Content = content ?? throw new ArgumentNullException(nameof(content));
        }



        /// <summary>
        /// Http request status code.
        /// </summary>
        public int StatusCode { get; set; }



        /// <summary>
        /// Content from response body (if provided).
        /// </summary>
        public string Content { get; set; }
    }
}
