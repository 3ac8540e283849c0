using System;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RaldeRio.Revit;

namespace FamilyDownloaderPlugin
{
    /// <summary>
    /// Family Downloader for Revit.
    /// Downloads Revit families and places them into the active document.
    /// </summary>
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CommandFamilyDownloaderPlugin : RevitCommand, IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Save parameters
            base.Execute(commandData, ref message, elements);

            // Open download form
            FamilyManagerForm fmForm = new FamilyManagerForm(this, ApplicationFamilyDownloaderPlugin.HelpUrl);
            // Placement is attempted only when the dialog closes with OK. Cancel returns without
            // touching the document.
            if (fmForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Load symbol into document
                try
                {
                    UIDocument.PromptForFamilyInstancePlacement(fmForm.SelectedSymbol);
                }
                catch (Exception ex)
                {
                    // Cases match the exact exception message text. Any other wording falls to the
                    // default case, which shows the raw message to the user.
                    switch (ex.Message)
                    {
                        case "The command to place an instance of this family is disabled.":
                            RaldeRio.Revit.RevitApplication.ShowMessage("ErrorBadViewForPlacement", true);
                            break;

                        case "This family symbol has no command to create an instance.":
                            RaldeRio.Revit.RevitApplication.ShowMessage("ErrorNoCommandForPlacement", true);
                            break;

                        default:
                            RaldeRio.Revit.RevitApplication.ShowMessage("ErrorAddingSymbol", true, ex.Message);
                            break;
                    }
                }
            }

            // Succeeded is returned on every path, including cancel and failed placement. Failures
            // reach the user only through ShowMessage.
            return Result.Succeeded;
        }

        /// <summary>
        /// Create PushButton in ribbon
        /// </summary>
        /// <param name="ribbon">Owner ribbon</param>
        /// <param name="help">Help</param>
        /// <param name="ctrlname">Name of ctrl</param>
        /// <param name="text">Text of buttons</param>
        /// <param name="tooltip">Tool tips</param>
        /// <returns>Created button</returns>
        public static PushButton CreatePushButton(SplitButton ribbon, ContextualHelp help,
            string ctrlname, string text, string tooltip)
        {
            // Both overloads build their data here, so split-button and panel buttons get the same
            // tooltip, icon and help.
            var buttonData = CommandFamilyDownloaderPlugin.CreatePushButtonData(help, ctrlname, text, tooltip);

            PushButton button = ribbon.AddPushButton(buttonData);

            return button;
        }

        /// <summary>
        /// Create PushButton in ribbon
        /// </summary>
        /// <param name="ribbon">Owner ribbon</param>
        /// <param name="help">Help</param>
        /// <param name="ctrlname">Name of ctrl</param>
        /// <param name="text">Text of buttons</param>
        /// <param name="tooltip">Tool tips</param>
        /// <returns>Created button</returns>
        public static PushButton CreatePushButton(RibbonPanel ribbon, ContextualHelp help,
            string ctrlname, string text, string tooltip)
        {
            var buttonData = CommandFamilyDownloaderPlugin.CreatePushButtonData(help, ctrlname, text, tooltip);

            // AddItem returns a RibbonItem, and the cast gives null if it is not a PushButton.
            PushButton button = ribbon.AddItem(buttonData) as PushButton;

            return button;
        }

        /// <summary>
        /// Create PushButtonData for ribbon
        /// </summary>
        /// <param name="help">Help</param>
        /// <param name="ctrlname">Name of ctrl</param>
        /// <param name="text">Text of buttons</param>
        /// <param name="tooltip">Tool tips</param>
        /// <returns>Created button data</returns>
        public static PushButtonData CreatePushButtonData(ContextualHelp help,
            string ctrlname, string text, string tooltip)
        {
            var executing = System.Reflection.Assembly.GetExecutingAssembly();
            var path = executing.Location;

            // The button binds to this class by full type name and assembly path, so Revit runs
            // this command from this assembly file.
            var buttonData = new PushButtonData(
                ctrlname,
                text,
                path,
                typeof(CommandFamilyDownloaderPlugin).FullName);
            buttonData.ToolTip = tooltip;
            // The Uri constructor needs an absolute path here, so PluginFolder must be absolute.
            // The icon must exist under Files in that folder.
            buttonData.LargeImage = new System.Windows.Media.Imaging.BitmapImage(
                new System.Uri(PluginFolder + "\\Files\\ButtonFamilyDownloaderPlugin.png"));

            buttonData.SetContextualHelp(help);

            return buttonData;
        }
    }
}
