namespace Jayrock.Json
{
    #region Imports

    using System;
    using System.Runtime.Serialization;

    using Jayrock.Json.Conversion;

    #endregion

    /// <summary>
    /// A representation of a JSON's null value.
    /// </summary>

    [ Serializable ]
    public sealed class JsonNull : IObjectReference, IJsonExportable
    {
        /// <summary>
        /// Literal JSON token written for null; ToString returns it so the singleton prints as JSON
        /// text rather than as an empty .NET null.
        /// </summary>
        public const string Text = "null";
        
        /// <summary>
        /// See <see cref="Text"/> and <see cref="ToString"/> for how this
        /// value is represented in JSON.
        /// </summary>

        public static readonly JsonNull Value = new JsonNull();
            
        // 
        // A private constructor prevents external instantiation of
        // this class resulting in only one truly allocated instance
        // per application domain.
        //

        private JsonNull()
        {
        }

        /// <summary>
        /// Returns the textual representation of the null value in JSON
        /// text format. Note that this representation is not the same as how
        /// a .NET <c>null</c> value is represented in an object as that would
        /// be treated simply as <c>null</c>.
        /// </summary>

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Provides a logical equality comparison for JSON's null value,
        /// treating a <c>null</c> reference, <see cref="Value"/> and
        /// <see cref="DBNull"/> as equal.
        /// </summary>

        public static bool LogicallyEquals(object o)
        {
            // Order matters: the null check comes first so Equals is never called on a null
            // reference.
            return
                o == null ||
                o.Equals(Value) ||
                Convert.IsDBNull(o);
        }

        void IJsonExportable.Export(ExportContext context, JsonWriter writer)
        {
            // Arguments are checked even though the singleton keeps no state, so callers get
            // ArgumentNullException instead of a failure inside WriteNull.
            if (context == null)
                throw new ArgumentNullException("context");

            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteNull();
        }

        /// <summary>
        /// Deserialization hands back the shared Value, so reference comparisons against
        /// JsonNull.Value keep holding after a serialize/deserialize round trip.
        /// </summary>
        object IObjectReference.GetRealObject(StreamingContext context)
        {
            return Value;
        }
    }
}
