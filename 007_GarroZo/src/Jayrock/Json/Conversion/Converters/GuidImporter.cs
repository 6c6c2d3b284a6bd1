namespace Jayrock.Json.Conversion.Converters
{
    #region Imports

    using System;
    using System.Diagnostics;

    #endregion

    /// <summary>
    /// Converter for <see cref="Guid"/> objects which imports JSON text to 
    /// a <see cref="Guid"/> instance.
    /// </summary>

    public sealed class GuidImporter : ImporterBase
    {
        public GuidImporter() : base(typeof(Guid))
        {
        }

        protected override object ImportFromString(ImportContext context, JsonReader reader)
        {
            Debug.Assert(!(context == null));
            Debug.Assert(!(reader == null));

            try
            {
                // Surrounding whitespace is trimmed before parsing, so " guid " still imports; any
                // other malformed text raises FormatException.
                return ReadReturning(reader, new Guid(reader.Text.Trim()));
            }
            catch(FormatException e)
            {
                // FormatException is rewrapped as JsonException so callers handle one exception
                // type for bad JSON input, with the original kept as inner exception.
                throw new JsonException(e.Message, e);
            }
        }
    }
}
