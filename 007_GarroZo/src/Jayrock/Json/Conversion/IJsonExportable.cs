/*
 * Lets an object write its own JSON to a JsonWriter.
 */
namespace Jayrock.Json.Conversion
{
    public interface IJsonExportable
    {
        void Export(ExportContext context, JsonWriter writer);
    }
}
