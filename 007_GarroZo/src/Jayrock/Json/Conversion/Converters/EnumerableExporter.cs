using System;
using System.Diagnostics;
using System.Collections;

namespace Jayrock.Json.Conversion.Converters {

    /// <summary>
    /// An exporter capable of exporting
    /// a CLR enumeration value into an 
    /// <see cref="JsonArray"/> object.
    /// </summary>
    
    public sealed class EnumerableExporter : ExporterBase {

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumerableExporter"/>
        /// class for a given input type.
        /// </summary>

        public EnumerableExporter(Type inputType) : base(inputType) {}

        /// <summary>
        /// Actually exports the given non-null value into  
        /// an <see cref="JsonWriter"/> object given a export context.
        /// </summary>

        protected override void ExportValue(ExportContext context, object value, JsonWriter writer) {
            Debug.Assert(context != null);
            Debug.Assert(value != null);
            Debug.Assert(writer != null);

            // The base class only passes non-null values here; a value that does not implement
            // IEnumerable throws InvalidCastException.
            IEnumerable enumerable = (IEnumerable) value;
            
            writer.WriteStartArray();

            // Each item goes back through the context so nested lists or dictionaries get their
            // own exporter. An empty sequence writes an empty array.
            foreach (object item in enumerable)
                context.Export(item, writer);

            writer.WriteEndArray();
        }
    }
}
