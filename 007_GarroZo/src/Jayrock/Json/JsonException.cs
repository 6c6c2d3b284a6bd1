/*
 * Defines the exception type for JSON errors, whose constructors pass any message through
 * Mask.NullString with a fixed default text.
 */
using System;
using System.Runtime.Serialization;

namespace Jayrock.Json
{
    [ Serializable ]
    public class JsonException : ApplicationException
    {
        private const string _defaultMessage = "An error occurred dealing with JSON data.";

        /// <summary>
        /// Chains with a null message so the same default handling applies.
        /// </summary>
        public JsonException() : this(null) {}

        public JsonException(string message) : 
            base(Mask.NullString(message, _defaultMessage)) {}

        public JsonException(string message, Exception innerException) : 
            base(Mask.NullString(message, _defaultMessage), innerException) {}

        protected JsonException(SerializationInfo info, StreamingContext context) : 
            base(info, context) {}
    }
}
