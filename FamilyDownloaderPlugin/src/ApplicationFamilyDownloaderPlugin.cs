/*
 * Registers the add-in with Revit. OnStartup names the application, runs the base startup, reads
 * the help URL and title from resources, and builds a ribbon button for
 * CommandFamilyDownloaderPlugin. OnStartupRevitTools is a static path for hosts without a ribbon.
 * It fills the same static state by hand from its arguments instead of calling the base startup:
 * name, culture, resource manager, working path, title and help URL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using RaldeRio;
using RaldeRio.Revit;

namespace FamilyDownloaderPlugin
{
    /// <summary>
    /// Setup Family Downloader Revit add-in
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class ApplicationFamilyDownloaderPlugin : RevitApplication, IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            // The name is assigned before base.OnStartup runs, and resource strings are read only
            // after it returns.
            ApplicationName = "FamilyDownloaderPlugin";
            base.OnStartup(application);
            HelpUrl = GetResourceString("HelpUrl");
            ApplicationTitle = GetResourceString("ProjectTitle");
            // A failure while building the ribbon is shown in a dialog and reported as Failed
            // rather than thrown to Revit.
            try
            {
                CreateRibbonPanel(application);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Ribbon fail", ex.ToString());
                return Result.Failed;
            }
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            base.OnShutdown(application);

            return Result.Succeeded;
        }

        /// <summary>
        /// Creates the ribbon tab, panel and the Family Downloader button
        /// </summary>
        public void CreateRibbonPanel(UIControlledApplication application)
        {
            string tabName = "RaldeRio";
            try
            {
                // Creating a tab that already exists throws; the add-ins share the tab.
                application.CreateRibbonTab(tabName);
            }
            catch { }

            // The help URL is attached to the button as its contextual (F1) help.
            ContextualHelp contextualHelp = new ContextualHelp(ContextualHelpType.Url, GetResourceString("HelpUrl"));
            // Unlike the tab, panel creation has no catch of its own, so an exception here reaches
            // the catch in OnStartup.
            RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName, GetResourceString("ProjectTitle"));
            CommandFamilyDownloaderPlugin.CreatePushButton(ribbonPanel, contextualHelp, "FamilyDownloaderPlugin",
                GetResourceString("PushButtonTitle"), GetResourceString("RibbonButtonToolTip"));
        }

        /// <summary>
        /// Method for launching the add-in from external tools (no ribbon)
        /// </summary>
        public static Result OnStartupRevitTools(UIControlledApplication application, string appResourceNamespace, Dictionary<string, object> paramDict)
        {
            ApplicationName = "FamilyDownloaderPlugin";
            Application = application;
            LaunchingParameters = paramDict;
            // CzechKeyboardExistsInSystem is called before IsCzech is read. The culture is cs-CZ
            // when IsCzech holds and en-US otherwise.
            CzechKeyboardExistsInSystem();
            if (IsCzech)
                CurrentCulture = new CultureInfo("cs-CZ");
            else
                CurrentCulture = new CultureInfo("en-US");

            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            // Strings are looked up under appResourceNamespace in this assembly, so the caller
            // must pass the base name of a resource set embedded here.
            LocalizationManager = new ResourceManager(appResourceNamespace, currentAssembly);

            SetPluginWorkingPath(currentAssembly.Location);
            // The working folder becomes the directory of the assembly file, and it is set only
            // when a working path was obtained.
            if (PluginWorkingPath.NotEmpty())
            {
                FileInfo pathFile = new FileInfo(PluginWorkingPath);
                SetPluginWorkingFolder(pathFile.Directory.FullName);
            }

            ApplicationTitle = GetResourceString("ProjectTitle");
            // Here the help URL comes from the launching parameters, not from resources. The
            // dictionary indexer throws KeyNotFoundException when paramDict has no HelpUrl entry.
            HelpUrl = LaunchingParameters["HelpUrl"].ConvertToString(false);
            return Result.Succeeded;
        }
    }
}
