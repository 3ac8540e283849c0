/*
 * Opens the legend generator from a ribbon command. The project must contain at least one legend
 * view to serve as the source. The command collects the document's categories by id and name and
 * shows LegendCommandForm modally.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RaldeRio;
using RaldeRio.Revit;
using View = Autodesk.Revit.DB.View;

namespace RevitSeltavel
{
    /// <summary>
    /// The command of the ribbon button: opens the legend generator on the active document
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class LegendCommand : RevitCommand, IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The base call runs first; Document and ExtendedDocument are used only after it.
            base.Execute(commandData, ref message, elements);

            // legends are made by duplicating a legend of the project
            View source = ExtendedDocument.ViewLegends.FirstOrDefault();
            if (source.IsNull())
            {
                SeltavelApplication.ShowMessage("Error_NoLegendView", true);
                // Without a legend view the dialog is never opened.
                return Result.Cancelled;
            }

            Dictionary<int, string> categories = new Dictionary<int, string>();
            foreach (Category category in Document.Settings.Categories)
            {
                // The indexer assignment is keyed by the integer id, so a repeated id keeps the
                // last name instead of throwing.
                categories[category.Id.IntegerValue] = category.Name;
            }

            LegendCommandForm form = new LegendCommandForm(this, source, categories, new Dictionary<int, string>(), SeltavelApplication.HelpUrl);
            form.ShowDialog();

            // Succeeded is returned however the dialog ends.
            return Result.Succeeded;
        }
    }
}
