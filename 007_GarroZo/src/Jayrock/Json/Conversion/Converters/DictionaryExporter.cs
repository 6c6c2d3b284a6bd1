using System;
using System.Diagnostics;
using System.Collections;

namespace Jayrock.Json.Conversion.Converters {

    /// <summary>
    /// An exporter capable of exporting an BCL object into 
    /// a <see cref="JsonObject"/> object.
    /// </summary>

    public sealed class DictionaryExporter : ExporterBase {

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryExporter"/>
        /// class for a given input type.
        /// </summary>

        public DictionaryExporter(Type inputType) : base(inputType) {}

        /// <summary>
        /// Actually exports the given non-null value into <see cref="JsonWriter"/> 
        /// object given a export context.
        /// </summary>

        protected override void ExportValue(ExportContext context, 
                                            object value, 
                                            JsonWriter writer) {
            Debug.Assert(context != null);
            Debug.Assert(value != null);
            Debug.Assert(writer != null);

            writer.WriteStartObject();
            IDictionary dictionary = (IDictionary) value;

            // Members are written in the dictionary's own enumeration order. An empty dictionary
            // writes an empty object.
            foreach ( DictionaryEntry entry in dictionary ) {
                // Keys become member names through ToString(), so two distinct keys with the same
                // text produce duplicate member names in one object.
                writer.WriteMember(entry.Key.ToString());
                // Values go back through the context, so a null value or a nested collection is
                // handled by whichever exporter the context picks.
                context.Export(entry.Value, writer);
            }

            writer.WriteEndObject();
        }
    }
}
