using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CaltaRia.Enumeration;

namespace CaltaRia.Exceptions
{
    /// <summary>
    /// Base class for Alvifen-specific exceptions.
    /// </summary>
    [Serializable]
    public class AlvifenException : ApplicationException
    {
        /// <summary>
        /// The type of the Alvifen error.
        /// </summary>
        protected AlvifenErrorType errorType = AlvifenErrorType.Base;

        /// <summary>
        /// A dictionary containing additional parameters related to the exception.
        /// </summary>
        protected readonly IDictionary<string, string> parameters = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AlvifenException"/> class.
        /// </summary>
        public AlvifenException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlvifenException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public AlvifenException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlvifenException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that caused this exception.</param>
        public AlvifenException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlvifenException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        public AlvifenException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Gets the type of the Alvifen error.
        /// </summary>
        public AlvifenErrorType ErrorType => errorType;

        /// <summary>
        /// Gets the dictionary containing additional parameters related to the exception.
        /// </summary>
        public IDictionary<string, string> Parameters => parameters;
    }

    /// <summary>
    /// Exception thrown when a parameter has an invalid value.
    /// </summary>
    [Serializable]
    public class InvalidParameterException : AlvifenException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidParameterException"/> class.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="lineNumber">The line number where the error occurred.</param>
        public InvalidParameterException(string message, int lineNumber) : base(
            $"{message} {string.Format(Properties.Resource.EXCEPTION_AT_LINE, lineNumber)}")
        {
            // Subclasses set the type after the base constructor, so a plain AlvifenException
            // always reports Base.
            errorType = AlvifenErrorType.InvalidParameter;
            
            // Message already carries the line sentence with the line number, so the stored text
            // matches what the user sees.
            parameters.Add("Message", Message);
            parameters.Add("LineNumber", lineNumber.ToString());
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidParameterException"/> class.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="lineNumber">The line number where the error occurred.</param>
        /// <param name="innerException">The inner exception.</param>
        public InvalidParameterException(string message, int lineNumber, Exception innerException) : base(
            $"{message} {string.Format(Properties.Resource.EXCEPTION_AT_LINE, lineNumber)}", innerException)
        {
            // Same rule as the two-argument constructor; the inner exception only adds the cause.
            errorType = AlvifenErrorType.InvalidParameter;
            parameters.Add("Message", Message);
            parameters.Add("LineNumber", lineNumber.ToString());
        }
    }
    /// <summary>
    /// Exception thrown when a required parameter is missing.
    /// </summary>
    [Serializable]
    public class MissingRequiredParameterException : AlvifenException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MissingRequiredParameterException"/> class.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="lineNumber">The line number where the error occurred.</param>
        public MissingRequiredParameterException(string message, int lineNumber) : base(
            $"{message} {string.Format(Properties.Resource.EXCEPTION_AT_LINE, lineNumber)}")
        {
            // Both constructors must set the same keys; Add throws on a duplicate key, so each key
            // is added once per instance.
            errorType = AlvifenErrorType.ParameterIsMissing;
            
            parameters.Add("Message", Message);
            parameters.Add("LineNumber", lineNumber.ToString());
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MissingRequiredParameterException"/> class.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="lineNumber">The line number where the error occurred.</param>
        /// <param name="innerException">The inner exception.</param>
        public MissingRequiredParameterException(string message, int lineNumber, Exception innerException) : base(
            $"{message} {string.Format(Properties.Resource.EXCEPTION_AT_LINE, lineNumber)}", innerException)
        {
            errorType = AlvifenErrorType.ParameterIsMissing;
            
            parameters.Add("Message", Message);
            parameters.Add("LineNumber", lineNumber.ToString());
        }
    }
}
