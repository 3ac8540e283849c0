/*
 * Base external command whose Execute, when Revit runs it, captures the UI application, active UI
 * document, document, active view and a RevitDocument wrapper into properties for use by further
 * code.
 */
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RaldeRio.Revit
{
	public class RevitCommand : IExternalCommand
	{
		public static string PluginFolder
		{
			get { return pluginFolder; }
		}

		/// <summary>
		/// Static initializers run in textual order, so pluginPath must stay above pluginFolder, or
		/// GetDirectoryName would receive null.
		/// </summary>
		private static string pluginPath = typeof(RevitApplication).Assembly.Location;
		private static string pluginFolder = Path.GetDirectoryName(pluginPath);

		public string PluginPath
		{
			get { return pluginPath; }
		}

		public UIApplication UIApplication { get; private set; }
		public UIDocument UIDocument { get; private set; }
		public Document Document { get; private set; }
		public RevitDocument ExtendedDocument { get; private set; }
		public View ActiveView { get; private set; }

		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			UIApplication = commandData.Application;
			UIDocument = UIApplication.ActiveUIDocument;
			Document = UIDocument.Document;
			ActiveView = Document.ActiveView;
			ExtendedDocument = new RevitDocument(Document);

			return Result.Failed;
		}
	}
}
