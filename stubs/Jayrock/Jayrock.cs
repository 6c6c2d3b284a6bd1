// Stand-in for the parts of the Jayrock JSON library that 007_GarroZo/src/Jayrock and
// AlipayAPI use (no package serves Jayrock): the writer, reader, contexts, the converter base
// classes and JsonConvert. The JSON work is handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Data;
using System.IO;
using Jayrock.Json.Conversion.Converters;
using Newtonsoft.Json.Linq;

namespace Jayrock
{
    internal static class Compat
    {
        public static Type GetType(string typeName)
        {
            return Type.GetType(typeName, true);
        }
    }
}

namespace Jayrock.Json
{
    /// <summary>Writes JSON text token by token.</summary>
    public class JsonWriter : IDisposable
    {
        private readonly StringWriter _text = new StringWriter();
        internal readonly Newtonsoft.Json.JsonTextWriter Inner;

        public JsonWriter()
        {
            Inner = new Newtonsoft.Json.JsonTextWriter(_text);
        }

        public void WriteStartObject() { Inner.WriteStartObject(); }
        public void WriteEndObject() { Inner.WriteEndObject(); }
        public void WriteStartArray() { Inner.WriteStartArray(); }
        public void WriteEndArray() { Inner.WriteEndArray(); }
        public void WriteMember(string name) { Inner.WritePropertyName(name); }
        public void WriteString(string value) { Inner.WriteValue(value); }
        public void WriteNull() { Inner.WriteNull(); }

        public override string ToString()
        {
            Inner.Flush();
            return _text.ToString();
        }

        public void Dispose() { Inner.Close(); }
    }

    /// <summary>Reads JSON text token by token; Text is the current token as text.</summary>
    public class JsonReader
    {
        internal readonly Newtonsoft.Json.JsonTextReader Inner;

        public JsonReader(TextReader text)
        {
            Inner = new Newtonsoft.Json.JsonTextReader(text);
            Inner.Read();
        }

        public string Text { get { return Convert.ToString(Inner.Value); } }

        public bool Read() { return Inner.Read(); }
    }
}

namespace Jayrock.Json.Conversion
{
    [Flags]
    public enum ConversionFlags
    {
        None = 0,
        ExportOnly = 1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConvertibilityAttribute : Attribute
    {
        public ConvertibilityAttribute(ConversionFlags flags) { Flags = flags; }
        public ConversionFlags Flags { get; private set; }
    }

    /// <summary>Picks the exporter for a value and writes it.</summary>
    public class ExportContext
    {
        public void Export(object value, JsonWriter writer)
        {
            if (value == null || Convert.IsDBNull(value))
                writer.WriteNull();
            else if (value is IJsonExportable)
                ((IJsonExportable)value).Export(this, writer);
            else if (value is string)
                writer.WriteString((string)value);
            else
                FindExporter(value.GetType()).Export(this, value, writer);
        }

        private static IExporter FindExporter(Type type)
        {
            if (typeof(DataSet).IsAssignableFrom(type)) return new DataSetExporter(type);
            if (typeof(DataTable).IsAssignableFrom(type)) return new DataTableExporter(type);
            if (typeof(DataView).IsAssignableFrom(type)) return new DataViewExporter(type);
            if (typeof(DataRowView).IsAssignableFrom(type)) return new DataRowViewExporter(type);
            if (type == typeof(byte[])) return new ByteArrayExporter();
            if (typeof(IDictionary).IsAssignableFrom(type)) return new DictionaryExporter(type);
            if (typeof(IEnumerable).IsAssignableFrom(type)) return new EnumerableExporter(type);
            return new ObjectExporter(type);
        }

        /// <summary>Any other value: its public members as Newtonsoft.Json writes them.</summary>
        private sealed class ObjectExporter : ExporterBase
        {
            public ObjectExporter(Type type) : base(type) { }

            protected override void ExportValue(ExportContext context, object value, JsonWriter writer)
            {
                JToken.FromObject(value).WriteTo(writer.Inner);
            }
        }
    }

    public class ImportContext
    {
        public object Import(Type type, JsonReader reader)
        {
            // Jayrock's ImportContext looks up the importer for the type and lets it read. This
            // stub never consults any IImporter: Newtonsoft reads the whole value at the reader's
            // current token and converts it with ToObject.
            return JToken.ReadFrom(reader.Inner).ToObject(type);
        }
    }

    public static class JsonConvert
    {
        public static string ExportToString(object value)
        {
            JsonWriter writer = new JsonWriter();
            new ExportContext().Export(value, writer);
            return writer.ToString();
        }

        public static object Import(Type type, string text)
        {
            return new ImportContext().Import(type, new JsonReader(new StringReader(text)));
        }
    }
}

namespace Jayrock.Json.Conversion.Converters
{
    public abstract class ExporterBase : IExporter
    {
        protected ExporterBase(Type inputType) { InputType = inputType; }

        public Type InputType { get; private set; }

        public virtual void Export(ExportContext context, object value, JsonWriter writer)
        {
            if (value == null || Convert.IsDBNull(value))
                writer.WriteNull();
            else
                ExportValue(context, value, writer);
        }

        protected abstract void ExportValue(ExportContext context, object value, JsonWriter writer);
    }

    public abstract class ImporterBase : IImporter
    {
        protected ImporterBase(Type outputType) { OutputType = outputType; }

        public Type OutputType { get; private set; }

        /// <summary>
        /// Jayrock's ImporterBase also passes number, boolean, array and object tokens to
        /// ImportFrom methods that subclasses can override. This stub dispatches only null and
        /// string tokens, so any other token throws here, and a subclass cannot handle it.
        /// </summary>
        public virtual object Import(ImportContext context, JsonReader reader)
        {
            if (reader.Inner.TokenType == Newtonsoft.Json.JsonToken.Null)
                return ReadReturning(reader, null);
            if (reader.Inner.TokenType == Newtonsoft.Json.JsonToken.String)
                return ImportFromString(context, reader);
            throw new JsonException("Cannot import " + OutputType + " from " + reader.Inner.TokenType + ".");
        }

        protected virtual object ImportFromString(ImportContext context, JsonReader reader)
        {
            throw new JsonException("Cannot import " + OutputType + " from a string.");
        }

        protected static object ReadReturning(JsonReader reader, object result)
        {
            reader.Read();
            return result;
        }
    }

    /// <summary>A DataView as an array of row objects.</summary>
    [Convertibility(ConversionFlags.ExportOnly)]
    public sealed class DataViewExporter : ExporterBase
    {
        public DataViewExporter() : this(typeof(DataView)) { }

        public DataViewExporter(Type inputType) : base(inputType) { }

        protected override void ExportValue(ExportContext context, object value, JsonWriter writer)
        {
            ExportView(context, (DataView)value, writer);
        }

        internal static void ExportView(ExportContext context, DataView view, JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (DataRowView row in view)
                context.Export(row, writer);
            writer.WriteEndArray();
        }
    }
}
