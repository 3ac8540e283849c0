/*
 * Implements the Revit external application that adds a ribbon tab, a panel and one push button
 * that launches the legend command, and provides static helpers for localized text and warning
 * dialogs. There are two ways to start it. Revit calls OnStartup, which relies on the base
 * RevitApplication startup and then copies the resource manager and help URL into this class's
 * static properties before building the ribbon. OnStartupRevitTools is static and sets the
 * culture, resource manager, working path and help URL itself from the caller's resource namespace
 * and parameter dictionary. GetResourceString and both ShowMessage overloads need
 * LocalizationManager and CurrentCulture to be set by one of these paths, or they produce
 * placeholder text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using RaldeRio;
using RaldeRio.Revit;
using Image = System.Drawing.Image;

namespace RevitSeltavel
{
    /// <summary>
    /// Setup Seltavel Revit add-in
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class SeltavelApplication : RevitApplication, IExternalApplication
    {
        /// <summary>
        /// Shared by every caller; stays null until a startup path assigns it, and
        /// GetResourceString checks it before use.
        /// </summary>
        static ResourceManager m_localizationManager;
        /// <summary>
        ///     Manager of text resources
        /// </summary>
        public static ResourceManager LocalizationManager
        {
            get { return m_localizationManager; }
            set { m_localizationManager = value; }
        }

        /// <summary>
        /// Set from the "HelpUrl" resource in OnStartup, or from the launching parameters in
        /// OnStartupRevitTools.
        /// </summary>
        private static string m_helpUrl;
        /// <summary>
        ///     Root url of application help
        /// </summary>
        public static string HelpUrl
        {
            get { return m_helpUrl; }
            set { m_helpUrl = value; }
        }

        /// <summary>
        /// Get reosurce for key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string GetResourceString(string key, params string[] param)
        {
            // Falls back to the text "#Resouce(key)!" when the manager or culture is missing or
            // the lookup or formatting throws; for example, key "A" with one parameter and a
            // resource text "Item {0}" gives "Item " followed by that parameter.
            string ret = string.Empty;
            if (LocalizationManager.NotNull() && CurrentCulture.NotNull())
            {
                try
                {
                    // Formatting happens only when parameters are given, so without parameters a
                    // resource text that contains literal braces is returned unchanged.
                    if (param.NotNull() && param.Count() > 0)
                    {
                        ret = LocalizationManager.GetString(key, CurrentCulture);
                        ret = string.Format(ret, param);
                    }
                    else
                    {
                        ret = LocalizationManager.GetString(key, CurrentCulture);
                    }
                }
                catch
                {
                    // Also covers format errors, such as a resource that uses {1} when only one
                    // parameter was passed.
                    ret = "#Resouce(" + key + ")!";
                }
            }
            else
            {
                ret = "#Resouce(" + key + ")!";
            }
            return ret;
        }
        

        /// <summary>
        /// Method for dialog showing
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="localizationKey"></param>
        /// <param name="pars"></param>
        public static void ShowMessage(string msg, bool localizationKey, params string[] pars)
        {
            // The caption always comes from the "ApplicationTitle" resource; msg is treated as a
            // resource key or as literal text depending on localizationKey.
            string caps = GetResourceString("ApplicationTitle");
            string mainInstr = "";
            if (localizationKey)
            {
                mainInstr = GetResourceString(msg, pars);
            }
            else
            {
                // Literal text is passed through string.Format only when parameters exist, so
                // braces in plain messages cause no error.
                if (pars.Length > 0)
                {
                    mainInstr = string.Format(msg, pars);
                }
                else
                {
                    mainInstr = msg;
                }
            }

            TaskDialog dialog = new TaskDialog(caps);
            // Stops Revit from adding its own prefix to the caption, so only the localized title
            // is shown.
            dialog.TitleAutoPrefix = false;
            dialog.MainInstruction = mainInstr;
            dialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
            dialog.Show();
        }

        /// <summary>
        /// Same as the other overload, but the caption is the application title followed by " - "
        /// and the localized subcaption.
        /// </summary>
        public static void ShowMessage(string subcapKey, string msg, bool localizationKey, params string[] pars)
        {
            string caps = GetResourceString("ApplicationTitle") + " - " + GetResourceString(subcapKey);
            string mainInstr = "";
            if (localizationKey)
            {
                mainInstr = GetResourceString(msg, pars);
            }
            else
            {
                if (pars.Length > 0)
                {
                    mainInstr = string.Format(msg, pars);
                }
                else
                {
                    mainInstr = msg;
                }
            }
            TaskDialog dialog = new TaskDialog(caps);
            dialog.TitleAutoPrefix = false;
            dialog.MainInstruction = mainInstr;
            dialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
            dialog.Show();
        }

        #region IExternalApplication Members
        
        /// <summary>
        /// Start tools
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Result OnStartup(UIControlledApplication application)
        {
            // Set before the base startup call so the name is already in place when that call
            // runs.
            ApplicationName = "RevitSeltavel";
            base.OnStartup(application);
            // Copies the manager prepared by the base class into this class's static property,
            // which GetResourceString reads.
            LocalizationManager = RevitApplication.LocalizationManager;
            // Stores the help URL on both this class and the base class.
            HelpUrl = RevitApplication.HelpUrl = GetResourceString("HelpUrl");
            ApplicationTitle = GetResourceString("ProjectTitle");
            try
            {
                CreateRibbonPanel(application);

                return Result.Succeeded;

            }
            catch (Exception ex)
            {
                // Ribbon errors are shown to the user and reported to Revit as a failed startup.
                MessageBox.Show(ex.ToString(), "Ribbon fail");
                return Result.Failed;
            }
        }

        /// <summary>
        /// Shutdown application
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Result OnShutdown(UIControlledApplication application)
        {
            base.OnShutdown(application);

            return Result.Succeeded;
        }

        /// <summary>
        /// Creates the ribbon tab, panel and legend button
        /// </summary>
        /// <param name="application"></param>
        public void CreateRibbonPanel(UIControlledApplication application)
        {
            // Create a custom ribbon tab

            List<RibbonPanel> ribbonPanels = application.GetRibbonPanels();
            string tabName = "RaldeRio";
            try
            {
                // CreateRibbonTab throws when a tab with this name already exists, for example one
                // added by another add-in that uses the same tab name; the empty catch lets the
                // panel still be added to it.
                application.CreateRibbonTab(tabName);
            }
            catch { }


            //help id for ribbon items  
            ContextualHelp contextualHelp = new ContextualHelp(ContextualHelpType.Url, GetResourceString("HelpUrl"));

            // The panel takes its name from the localized project title.
            RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName, GetResourceString("ProjectTitle"));

            // The button binds to the command class by its full name inside the assembly at
            // PluginWorkingPath, and its icon is loaded from the Files subfolder next to that
            // assembly.
            PushButtonData mLegend = new PushButtonData("LegendaPrvku", GetResourceString("ProjectTitle"), PluginWorkingPath, "RevitSeltavel.LegendCommand");
            mLegend.LargeImage = new BitmapImage(new Uri(PluginWorkingFolder + "\\Files\\LegendaPrvku.png"));
            mLegend.ToolTip = GetResourceString("RibbonButtonLegendToolTip");
            mLegend.SetContextualHelp(contextualHelp);
            ribbonPanel.AddItem(mLegend);
        }

        #endregion

        /// <summary>
        /// Method for launching RaldeRio from external tools
        /// </summary>
        /// <param name="application"></param>
        /// <param name="appResourceNamespace"></param>
        /// <param name="paramDict"></param>
        /// <returns></returns>
        public static Result OnStartupRevitTools(UIControlledApplication application, string appResourceNamespace, Dictionary<string, object> paramDict)
        {
            // Does not go through the base OnStartup, so it sets the application, launching
            // parameters, culture and resources itself.
            ApplicationName = "RevitSeltavel";
            Application = application;
            LaunchingParameters = paramDict;
            // Runs before IsCzech is read; the result selects cs-CZ, and any other result selects
            // en-US.
            CzechKeyboardExistsInSystem();
            if (IsCzech) 
                CurrentCulture = new CultureInfo("cs-CZ");
            else 
                CurrentCulture = new CultureInfo("en-US");
            
            #region Get resources manager from external library

            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            // Resources are read from this assembly under the base name the caller supplies, and
            // the same manager is shared with the base class.
            LocalizationManager = RevitApplication.LocalizationManager = new ResourceManager(appResourceNamespace, currentAssembly);

            #endregion

            //plugin path and folder
            SetPluginWorkingPath(currentAssembly.Location);
            // The working folder is derived only when an assembly path was recorded.
            if (PluginWorkingPath.NotEmpty())
            {
                FileInfo pathFile = new FileInfo(PluginWorkingPath);
                SetPluginWorkingFolder(pathFile.Directory.FullName);
            }

            ApplicationTitle = GetResourceString("ProjectTitle");
            // The help URL comes from the parameter dictionary instead of the resources, so
            // paramDict must contain a "HelpUrl" entry or the indexer throws.
            HelpUrl = RevitApplication.HelpUrl = LaunchingParameters["HelpUrl"].ConvertToString(false);
            return Result.Succeeded;
        }
    }
}
