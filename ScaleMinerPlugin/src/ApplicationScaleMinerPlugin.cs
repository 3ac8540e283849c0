/*
 * Runs the add-in's startup and keeps a text parameter on each sheet filled with the scales of the
 * views placed on that sheet. Either startup path hooks the document opened, created and save-as
 * events, builds a SettingsManager from an XML file in an application-data folder, and registers a
 * SheetUpdater that fires on any change to a sheet-category element. The static
 * UpdateScaleSettings holds the settings for the current document. GetSettings loads it and
 * UpdateSheet reads it, reloading it when it is null. OnStartup also builds the ribbon.
 * OnStartupRevitTools instead sets the culture, resource manager and plugin paths from host
 * parameters and adds no ribbon.
 */
using Autodesk.Revit.Attributes;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB;
using System.Windows.Media.Imaging;
using System;
using System.Windows.Forms;
using RaldeRio;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;
using RaldeRio.Revit;
using System.Security.Principal;

namespace ScaleMinerPlugin
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Automatic)]
    public class ApplicationScaleMinerPlugin : RevitApplication, IExternalApplication
    {
        /// <summary>
        /// Settings file name, joined to OperatingFolder once PrepareEnvironment has set it.
        /// </summary>
        private static string managerfile = "ScaleMinerPreferences.xml";

        public static string OperatingFolder { get; private set; }

        public static SheetUpdater Updater { get; private set; }

        public static SettingsManager Manager { get; private set; }

        /// <summary>
        /// Null until GetSettings resolves settings; UpdateSheet retries loading whenever it is
        /// still null.
        /// </summary>
        public static DocumentSettingInfo UpdateScaleSettings { get; set; }

        /// <summary>
        /// Set to true only while UpdateAllSheets loops over sheets and regenerates, then set back
        /// to false.
        /// </summary>
        public static bool FirstParamaterChanging { get; set; }

        public static ResourceManager LocalizationManager { get; set; }

        public static string HelpUrl { get; set; }

        /// <summary>
        /// Looks up the key for CurrentCulture and formats it with any params given. It returns
        /// "#Resouce(key)!" when the manager or culture is null or when lookup or formatting
        /// throws. A missing key with params makes Format throw and yields that placeholder;
        /// without params the lookup result is returned unchanged.
        /// </summary>
        public static string GetResourceString(string key, params string[] param)
        {
            var result = string.Empty;
            if (LocalizationManager.NotNull() && CurrentCulture.NotNull())
            {
                try
                {
                    if (param.NotNull() && param.Count() > 0)
                    {
                        result = LocalizationManager.GetString(key, CurrentCulture);
                        result = string.Format(result, param);
                    }
                    else
                    {
                        result = LocalizationManager.GetString(key, CurrentCulture);
                    }
                }
                catch
                {
                    result = "#Resouce(" + key + ")!";
                }
            }
            else
            {
                result = "#Resouce(" + key + ")!";
            }
            return result;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            ApplicationName = "ScaleMinerPlugin";
            base.OnStartup(application);
            // Copied after base.OnStartup, because GetResourceString below needs
            // LocalizationManager and CurrentCulture to be set.
            LocalizationManager = RevitApplication.LocalizationManager;
            HelpUrl = RevitApplication.HelpUrl = GetResourceString("HelpUrl");
            ApplicationTitle = GetResourceString("ProjectTitle");

            // add document opened, created and saving-as events
            application.ControlledApplication.DocumentOpened += ControlledApplication_DocumentOpened;
            application.ControlledApplication.DocumentCreated += ControlledApplication_DocumentCreated;
            application.ControlledApplication.DocumentSavingAs += ControlledApplication_DocumentSavingAs;
            try
            {
                // create the operating folder if it doesn't exist. 
                PrepareEnvironment();

                // Create the settings manager and updater, then registers the updater with Revit.  Lastly, adds a trigger
                Manager = new SettingsManager(ApplicationScaleMinerPlugin.OperatingFolder + "\\" + managerfile);
                // The updater receives the same Manager instance, so both work on one set of
                // settings.
                Updater = new SheetUpdater(application.ActiveAddInId, Manager);
                UpdaterRegistry.RegisterUpdater(Updater);
                ElementCategoryFilter sheetFilter = new ElementCategoryFilter(BuiltInCategory.OST_Sheets);
                // Any change to any sheet-category element fires the updater.
                UpdaterRegistry.AddTrigger(Updater.ID, sheetFilter, Element.GetChangeTypeAny());

                // Create the ribbon panel and its controls
                CreateRibbonPanel(application);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Ribbon fail", ex.ToString());
                return Result.Failed;
            }
        }

        private static void ControlledApplication_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            // Settings are loaded without prompting before the refresh, so UpdateSheet finds them
            // already set.
            GetSettings(e.Document, false);
            UpdateAllSheets(e.Document);
        }

        private static void ControlledApplication_DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            GetSettings(e.Document, false);
            UpdateAllSheets(e.Document);
        }

        private static void ControlledApplication_DocumentSavingAs(object sender, DocumentSavingAsEventArgs e)
        {
            // Lets the manager adjust the settings for the document's new location, makes the
            // result current and writes it to the file.
            ApplicationScaleMinerPlugin.UpdateScaleSettings = Manager.SetSettingsForSavedDocument(e);
            Manager.Save();
        }

        /// <summary>
        ///  Wrapper for SettingsManager.SetSettingsForDocument()
        /// </summary>
        public static void GetSettings(Document doc, bool prompt)
        {
            // Persists the settings file after every lookup, prompted or not.
            UpdateScaleSettings = Manager.SetSettingsForDocument(doc, prompt);
            Manager.Save();
        }

        /// <summary>
        /// Updates all sheets in the doc to force populating Scale, then regenerates the document.
        /// </summary>
        public static void UpdateAllSheets(Document doc)
        {
            // Each sheet is updated in its own transaction, then a separate transaction
            // regenerates the document once at the end.
            var revitDoc = new RevitDocument(doc);
            FirstParamaterChanging = true;
            foreach (var sheet in revitDoc.GetViewSheets())
            {
                UpdateSheet(sheet, doc, true);
            }

            using (Transaction transaction = new Transaction(doc))
            {
                transaction.Start("Regenerate");
                doc.Regenerate();
                transaction.Commit();
            }
            FirstParamaterChanging = false;
        }

        /// <summary>
        /// Actually updates the desired parameter on the given sheet.
        /// </summary>
        public static string UpdateSheet(ViewSheet sheet, Document doc, bool isTransaction)
        {
            // Stays empty on success and when the sheet has no parameter with the configured name.
            string result = string.Empty;
            if (UpdateScaleSettings.IsNull()) GetSettings(doc, false);

            if (UpdateScaleSettings.NotNull())
            {
                // Find the parameter to update
                foreach (Parameter parameter in sheet.Parameters)
                {
                    // Only the first parameter whose name matches is written; the break below
                    // stops the search.
                    if (parameter.Definition.Name == UpdateScaleSettings.ParameterName)
                    {
                        // Generate the new scale info.
                        string scaletext = "";
                        List<string> liststext = new List<string>();
                        // Builds a list of distinct scales in placed-view order. For views at 100,
                        // 50 and 100 the text becomes "1 : 100, 1 : 50, ". Elements that are not
                        // views are skipped.
                        foreach (var eid in sheet.GetAllPlacedViews())
                        {
                            var view = doc.GetElement(eid);
                            if (view is Autodesk.Revit.DB.View)
                            {
                                Autodesk.Revit.DB.View placedView = doc.GetElement(eid) as Autodesk.Revit.DB.View;
                                if (!liststext.Contains(placedView.Scale.ToString()))
                                {
                                    scaletext += "1 : " + placedView.Scale.ToString() + ", ";
                                    liststext.Add(placedView.Scale.ToString());
                                }
                            }
                        }
                        // Strips the trailing ", ". With no placed views the text stays empty and
                        // the parameter is set to an empty string.
                        if (scaletext.Length > 2)
                        {
                            scaletext = scaletext.Substring(0, scaletext.Length - 2);
                        }

                        Transaction transaction = null;
                        // With isTransaction false the caller must already have a transaction
                        // open. Transaction stays null here, and using on a null reference is
                        // allowed.
                        if (isTransaction)
                        {
                            transaction = new Transaction(doc);
                            transaction.Start("Scale parameter set");
                        }
                        // A started transaction that Set leaves by throwing is rolled back on dispose.
                        using (transaction)
                        {
                            bool canSet = parameter.Set(scaletext);
                            if (isTransaction)
                            {
                                // Set returns false when the value cannot be written; the change
                                // is then rolled back rather than committed.
                                if (canSet) transaction.Commit(); else transaction.RollBack();
                            }
                        }

                        break;
                    }
                }
            }
            else
            {
                // Returned when settings could not be resolved even after a retry; no parameter is
                // touched.
                result = "Nastavení parametru měřítka pro tento dokument nebylo možné zjistit, automatická regenerace dokumentu neproběhne.";
            }
            return result;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            base.OnShutdown(application);

            // Removes the updater registered during startup.
            UpdaterRegistry.UnregisterUpdater(Updater.ID);
            return Result.Succeeded;
        }

        /// <summary>
        /// Create the ribbon panel
        /// </summary>
        public void CreateRibbonPanel(UIControlledApplication application)
        {
            // Find out the name of the tab in which the ribbon should be
            List<RibbonPanel> Panels = application.GetRibbonPanels();
            String name = ApplicationTitle;

            // Create a new tab only if it didn't already exist
            try
            {
                // CreateRibbonTab throws when the tab already exists; swallowing that lets an
                // existing tab be reused.
                application.CreateRibbonTab(name);
            }
            catch (Exception)
            {
            }

            // Create the ribbon panel
            ContextualHelp contextHelp = new ContextualHelp(ContextualHelpType.Url, GetResourceString("HelpUrl"));
            RibbonPanel ribbonPanel = application.CreateRibbonPanel(name, GetResourceString("PushButtonTitle"));

            // The button runs CommandScaleMinerPlugin from the assembly at PluginWorkingPath.
            PushButtonData buttonData = new PushButtonData("RevitProjectTemplateButton",
                GetResourceString("PushButtonTitle"), PluginWorkingPath, "ScaleMinerPlugin.CommandScaleMinerPlugin");
            buttonData.LargeImage = new BitmapImage(new Uri(PluginWorkingFolder + "\\Files\\ButtonScaleMinerPlugin.png"));
            buttonData.ToolTip = GetResourceString("RibbonButtonLegendToolTip");
            buttonData.SetContextualHelp(contextHelp);
            ribbonPanel.AddItem(buttonData);
        }

        /// <summary>
        /// Creates our operating directory to store our settings file
        /// </summary>
        public static void PrepareEnvironment()
        {
            // Creates two nested folders under the roaming application-data folder, one level at a
            // time, creating only those that are missing. OperatingFolder then holds the full path
            // of the inner folder.
            var folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            folder += @"\RaldeRio\";
            var info = new System.IO.DirectoryInfo(folder);
            if (!info.Exists)
            {
                info.Create();
            }
            folder += @"Scale Miner\";
            info = new System.IO.DirectoryInfo(folder);
            if (!info.Exists)
            {
                info.Create();
            }
            OperatingFolder = info.FullName;
        }

        public static Result OnStartupRevitTools(UIControlledApplication application, string appResourceNamespace, Dictionary<string, object> paramDict)
        {
            // Static entry for hosting by another tool: the host passes the UI application, the
            // resource namespace and a parameter dictionary.
            ApplicationName = "RevitSeltavel";
            Application = application;
            LaunchingParameters = paramDict;
            CzechKeyboardExistsInSystem();
            // Uses cs-CZ when the Czech keyboard check sets IsCzech, otherwise en-US. This culture
            // drives every GetResourceString lookup.
            if (IsCzech)
            {
                CurrentCulture = new CultureInfo("cs-CZ");
            }
            else
            {
                CurrentCulture = new CultureInfo("en-US");
            }

            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            // Resources come from the given namespace in this assembly and are shared with the
            // base class.
            LocalizationManager = RevitApplication.LocalizationManager = new ResourceManager(appResourceNamespace, executingAssembly);
            SetPluginWorkingPath(executingAssembly.Location);
            // The plugin folder is derived from the assembly location only when that path is not
            // empty.
            if (PluginWorkingPath.NotEmpty())
            {
                FileInfo pluginInfo = new FileInfo(PluginWorkingPath);
                SetPluginWorkingFolder(pluginInfo.Directory.FullName);
            }

            ApplicationTitle = GetResourceString("ProjectTitle");
            // The dictionary indexer throws KeyNotFoundException if the host omits "HelpUrl".
            HelpUrl = RevitApplication.HelpUrl = LaunchingParameters["HelpUrl"].ConvertToString(false);

            // add document opened, created and saving-as events
            application.ControlledApplication.DocumentOpened += ControlledApplication_DocumentOpened;
            application.ControlledApplication.DocumentCreated += ControlledApplication_DocumentCreated;
            application.ControlledApplication.DocumentSavingAs += ControlledApplication_DocumentSavingAs;
            // Same environment, manager and updater setup as OnStartup, but without creating a
            // ribbon panel.
            try
            {
                // create the operating folder if it doesn't exist. 
                PrepareEnvironment();

                // Create the settings manager and updater, then registers the updater with Revit.  Lastly, adds a trigger
                Manager = new SettingsManager(ApplicationScaleMinerPlugin.OperatingFolder + "\\" + managerfile);
                Updater = new SheetUpdater(application.ActiveAddInId, Manager);
                UpdaterRegistry.RegisterUpdater(Updater);
                ElementCategoryFilter sheetFilter = new ElementCategoryFilter(BuiltInCategory.OST_Sheets);
                UpdaterRegistry.AddTrigger(Updater.ID, sheetFilter, Element.GetChangeTypeAny());
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Ribbon fail", ex.ToString());
                return Result.Failed;
            }
        }
    }
}
