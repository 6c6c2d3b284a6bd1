/*
 * Writes a DataTable as JSON by passing its DefaultView to DataViewExporter.ExportView, so the
 * output follows that view's current sort and row filter rather than the raw row collection.
 */
namespace Jayrock.Json.Conversion.Converters
{
    #region Imports

    using System;
    using System.Diagnostics;
    using System.Data;

    #endregion

    /// <summary>
    /// Converter for <see cref="DataTable"/> objects which exports a
    /// <see cref="DataTable"/> instance as a JSON array object.
    /// </summary>
    /// <seealso cref="DataViewExporter"/>

    public sealed class DataTableExporter : ExporterBase
    {
        public DataTableExporter() : 
            this(typeof(DataTable))
        {
        }

        /// <summary>
        /// Lets the exporter register for another input type; ExportValue still casts to DataTable,
        /// so that type must be DataTable or a subclass, or the cast throws.
        /// </summary>
        public DataTableExporter(Type inputType) : base(inputType)
        {
        }

        protected override void ExportValue(ExportContext context, object value, JsonWriter writer)
        {
            Debug.Assert(!(context == null));
            Debug.Assert(!(value == null));
            Debug.Assert(!(writer == null));

            ExportTable(context, (DataTable) value, writer);
        }

        internal static void ExportTable(ExportContext context, DataTable table, JsonWriter writer)
        {
            Debug.Assert(!(context == null));
            Debug.Assert(!(table == null));
            Debug.Assert(!(writer == null));
            DataViewExporter.ExportView(context, table.DefaultView, writer);
        }
    }
}
