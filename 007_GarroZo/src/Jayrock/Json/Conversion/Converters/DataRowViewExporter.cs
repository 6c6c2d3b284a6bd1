/*
 * Writes a DataRowView as a single JSON object whose members are the columns of the view's
 * underlying DataTable, in column order. Each cell value is handed back to the ExportContext,
 * which writes it with the exporter it selects for that value's type.
 */
namespace Jayrock.Json.Conversion.Converters
{
    #region Imports

    using System;
    using System.Data;
    using System.Diagnostics;

    #endregion

    /// <summary>
    /// Converts a <see cref="DataRowView"/> object instance to its JSON
    /// representation as an object.
    /// </summary>

    public sealed class DataRowViewExporter : ExporterBase
    {
        /// <summary>
        /// The parameterless form binds the exporter to DataRowView itself; the other constructor
        /// lets a derived type be registered.
        /// </summary>
        public DataRowViewExporter() : this(typeof(DataRowView)) {}
        
        public DataRowViewExporter(Type inputType) : base(inputType) {}

        protected override void ExportValue(ExportContext context, object value, JsonWriter writer)
        {
            Debug.Assert(context != null);
            Debug.Assert(value != null);
            Debug.Assert(writer != null);

            // The cast throws InvalidCastException if the exporter was registered for an input
            // type whose instances are not DataRowView; the asserts above run only in debug
            // builds.
            ExportRowView(context, (DataRowView) value, writer);
        }

        private static void ExportRowView(ExportContext context, DataRowView rowView, JsonWriter writer)
        {
            Debug.Assert(context != null);
            Debug.Assert(rowView != null);
            Debug.Assert(writer != null);

            writer.WriteStartObject();

            // Columns come from the table rather than the view, and a DataView filters and sorts
            // rows only, so every table column is written. Example: a table with columns Id and
            // Name gives an object with members Id and Name in that order.
            foreach (DataColumn column in rowView.DataView.Table.Columns)
            {
                writer.WriteMember(column.ColumnName);
                // Indexing by ordinal returns the value the view exposes for this row.
                // context.Export then selects the exporter, so each cell goes through the same
                // type lookup as a top-level value.
                context.Export(rowView[column.Ordinal], writer);
            }

            writer.WriteEndObject();
        }
    }
}
