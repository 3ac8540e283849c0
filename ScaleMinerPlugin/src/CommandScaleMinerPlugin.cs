/*
 * Ribbon command that asks the user to choose the scale parameter again, stores the choice and
 * rewrites every sheet. It also offers helpers that build push buttons bound to this command, for
 * a split button or a panel.
 */
using Autodesk.Revit.Attributes;
using System;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Media.Imaging;
using System.Reflection;
using RaldeRio;
using RaldeRio.Revit;

namespace ScaleMinerPlugin
{
    /// <summary>
    /// The command to reselect the scale parameter and update all sheets
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandScaleMinerPlugin : RevitCommand, IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            base.Execute(commandData, ref message, elements);
            // A null result from the prompt leaves settings and sheets unchanged, yet the command
            // still reports success.
            if (ApplicationScaleMinerPlugin.Manager.PromptForParameterReselect(Document).NotNull())
            {
                // Copies the new settings into the shared static that UpdateSheet reads and saves
                // them before all sheets are refreshed.
                ApplicationScaleMinerPlugin.UpdateScaleSettings = ApplicationScaleMinerPlugin.Manager.CurrentSettings;
                ApplicationScaleMinerPlugin.Manager.Save();
                ApplicationScaleMinerPlugin.UpdateAllSheets(Document);
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Create push button in split button
        /// </summary>
        public static PushButton CreatePushButton(SplitButton ribbon, ContextualHelp help, string ctrlname, string text, string tooltip)
        {
            PushButtonData pushButtonData = CreatePushButtonData(help, ctrlname, text, tooltip);
            PushButton pushButton = ribbon.AddPushButton(pushButtonData);
            return pushButton;
        }

        /// <summary>
        /// Create push button in panel
        /// </summary>
        public static PushButton CreatePushButton(RibbonPanel ribbon, ContextualHelp help, string ctrlname, string text, string tooltip)
        {
            PushButtonData pushButtonData = CreatePushButtonData(help, ctrlname, text, tooltip);
            // AddItem returns a general ribbon item, so it is cast to PushButton here; the
            // split-button overload gets a PushButton directly.
            PushButton pushButton = ribbon.AddItem(pushButtonData) as PushButton;
            return pushButton;
        }

        /// <summary>
        /// Create data for push button
        /// </summary>
        public static PushButtonData CreatePushButtonData(ContextualHelp help, string ctrlname, string text, string tooltip)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Every button built here runs this command class from the executing assembly.
            PushButtonData buttonData = new PushButtonData(ctrlname, text, assembly.Location, "ScaleMinerPlugin.CommandScaleMinerPlugin");
            buttonData.ToolTip = tooltip;
            // The icon path is built from PluginFolder plus the Files subfolder and must be
            // absolute for the Uri.
            buttonData.LargeImage = new BitmapImage(new Uri(PluginFolder + "\\Files\\ButtonScaleMinerPlugin.png"));
            buttonData.SetContextualHelp(help);
            return buttonData;
        }
    }
}
