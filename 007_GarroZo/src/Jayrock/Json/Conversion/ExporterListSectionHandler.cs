namespace Jayrock.Json.Conversion
{
    #region Imports

    using Jayrock.Configuration;

    #endregion

    /// <summary>
    /// Handles a collection of &lt;exporter&gt; configurations in the 
    /// config.
    /// </summary>

    internal sealed class ExporterListSectionHandler : TypeListSectionHandler {

		/// <summary>
		/// Each exporter element names a type; IExporter is passed on as the expected type.
		/// </summary>
		public ExporterListSectionHandler() : 
		    base("exporter", typeof(IExporter)) {}

    }
}
