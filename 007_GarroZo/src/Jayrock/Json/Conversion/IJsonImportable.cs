/*
 * Lets an object fill itself from a JsonReader's content.
 */
namespace Jayrock.Json.Conversion
{
    public interface IJsonImportable
    {
        void Import(ImportContext context, JsonReader reader);
    }
}
