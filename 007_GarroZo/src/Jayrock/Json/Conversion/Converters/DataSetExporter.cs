/*
 * Writes a DataSet as one JSON object with one member per table, named by TableName and holding
 * whatever DataTableExporter.ExportTable writes for that table. The parameterless constructor
 * targets DataSet itself. The other constructor accepts any input type, but ExportValue casts to
 * DataSet, so that type must be DataSet or derive from it.
 */
namespace Jayrock.Json.Conversion.Converters
{
    #region Imports

    using System;
    using System.Diagnostics;
    using System.Data;

    #endregion

    /// <summary>
    /// Converter that exports a value of type <see cref="DataSet"/>.
    /// </summary>

    [ Convertibility(ConversionFlags.ExportOnly) ]
    public sealed class DataSetExporter : ExporterBase {
    
        #region Constructors
    
        public DataSetExporter() :
            this(typeof(DataSet)) { }

        public DataSetExporter(Type inputType) : 
            base(inputType) { }
        
        #endregion

        protected override void ExportValue(ExportContext context, 
            object value, JsonWriter writer) {
            
            // These checks run only in Debug builds; in release builds a null value passes the
            // cast and throws NullReferenceException at dataSet.Tables.
            Debug.Assert(context != null);
            Debug.Assert(value != null);
            Debug.Assert(writer != null);

            ExportDataSet(context, (DataSet) value, writer);
        }

        private static void ExportDataSet(ExportContext context, 
            DataSet dataSet, JsonWriter writer) {

            Debug.Assert(context != null);
            Debug.Assert(dataSet != null);
            Debug.Assert(writer != null);

            writer.WriteStartObject();

            // Tables are written in collection order; a DataSet with no tables produces {}.
            foreach (DataTable dataTable in dataSet.Tables)
            {
                writer.WriteMember(dataTable.TableName);
                DataTableExporter.ExportTable(context, dataTable, writer);
            }

            writer.WriteEndObject();
        }
    }
}
