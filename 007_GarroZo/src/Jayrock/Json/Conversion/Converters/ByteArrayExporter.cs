namespace Jayrock.Json.Conversion.Converters
{
    #region Imports

    using System;
    using System.Diagnostics;

    #endregion

    /// <summary>
    /// Converter for <see cref="Byte"/> array objects which exports a
    /// string instance which is the Base64-encoded value of the array.
    /// </summary>
    /// <seealso cref="DataTableExporter"/>

    public sealed class ByteArrayExporter : ExporterBase
    {
        public ByteArrayExporter() :
            base(typeof(Byte[]))
        {
        }

        protected override void ExportValue(ExportContext context, object value, JsonWriter writer)
        {
            Debug.Assert(!(context == null));
            Debug.Assert(!(value == null));
            Debug.Assert(!(writer == null));

            byte[] array = (byte[]) value;
            // Bytes go out as one Base64 JSON string, not as an array of numbers; an empty array
            // gives an empty string, and readers must decode Base64 to get the bytes back.
            writer.WriteString(System.Convert.ToBase64String(array));
        }
    }
}
