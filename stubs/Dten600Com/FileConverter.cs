// Stands in for the engine's COM file converter, the class "Dten600.FileConverter" that MsgReader
// creates late-bound (Interaction.CreateObject finds it by its ProgId in a .dll of the
// application's folder). Only the members MsgReader calls; the conversion is done by
// evveVan.Engine.FileConverter.
using System.Runtime.InteropServices;

namespace Dten600Com
{
	[ComVisible(true)]
	[ProgId("Dten600.FileConverter")]
	public class FileConverter
	{
		public string InputFile { get; set; }

		/// <summary>
		/// An OutputFormats value, taken as an int as COM callers give it (226 is itHTML).
		/// </summary>
		public int OutputFormat { get; set; }

		public bool OutputToString { get; set; }

		/// <summary>
		/// The output of the last Execute when OutputToString is set; "" when it made none, as a COM
		/// string property gives it.
		/// </summary>
		public string OutputString { get; private set; } = "";

		public bool Execute()
		{
			using (var converter = new evveVan.Engine.FileConverter())
			{
				converter.InputFile = InputFile;
				converter.OutputFormat = (evveVan.Engine.OutputFormats)OutputFormat;
				converter.OutputToString = OutputToString;
				bool ok = converter.Execute();
				OutputString = converter.OutputString ?? "";
				return ok;
			}
		}
	}
}
