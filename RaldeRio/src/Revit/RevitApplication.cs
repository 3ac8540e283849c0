/*
 * Holds the add-in's shared state in static fields: the culture, the resource manager, the working
 * path and folder, the titles and the launching parameters. When Revit calls OnStartup, it stores
 * the UIControlledApplication and passes the runtime type to BeforeStartup. BeforeStartup picks
 * Czech or English from the registry, builds a ResourceManager from that type's assembly and
 * records the assembly location. GetResourceString and ShowMessage read this state afterwards, so
 * until startup has set both the culture and the manager they give a "#Resouce(key)!" placeholder.
 * The fields are static, so every instance and subclass in the process shares one copy.
 */
using Autodesk.Revit.UI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;

namespace RaldeRio.Revit
{
	public class RevitApplication : IExternalApplication
	{
		/// <summary>
		/// Read and written both directly and through CurrentCulture; both reach the same static
		/// value, and it stays null until BeforeStartup or a caller sets it.
		/// </summary>
		public static CultureInfo currentCulture;
		public static ResourceManager localizationManager;
		static UIControlledApplication application = null;
		public static string units = "mm";
		static string pluginWorkingPath = null;
		static string pluginWorkingFolder = null;
		static string applicationTitle = "";
		static string applicationName = "";
		static string applicationGuid = "";
		static bool isCzech = false;
		static string localResourceName = "LocalResource";
		static Dictionary<Type, ResourceManager> localizationManagerDictionary = new Dictionary<Type, ResourceManager>();
		/// <summary>
		/// Stays null until OnStartupRevitTools stores the caller's dictionary.
		/// </summary>
		static Dictionary<string, object> launchingParameters = null;
		static string helpUrl = String.Empty;

		/// <summary>
		/// Plugins full working path
		/// </summary>
		public static string PluginWorkingPath
		{
			get
			{
				// Filled lazily from the assembly holding RevitApplication, and the folder is set
				// as a side effect. BeforeStartup instead uses the assembly of the type it is
				// given, so the two differ when a subclass lives in another assembly.
				if (pluginWorkingPath.IsEmpty())
				{
					pluginWorkingPath = typeof(RevitApplication).Assembly.Location;

					// nastaveni existujiciho adresare plugin
					FileInfo fi = new FileInfo(pluginWorkingPath);
					pluginWorkingFolder = fi.Directory.FullName;
				}
				return pluginWorkingPath;
			}
		}

		/// <summary>
		/// Plugins working folder path
		/// </summary>
		public static string PluginWorkingFolder
		{
			// Gets no lazy fill of its own: it is null until PluginWorkingPath is read,
			// BeforeStartup runs or SetPluginWorkingFolder is called.
			get { return pluginWorkingFolder; }
		}

		/// <summary>
		/// ApplicationTitle = Title of Revit Application, whitch is loadig plugin. Used for Dialog, messages etc.
		/// </summary>
		public static string ApplicationTitle
		{
			get { return applicationTitle; }
			set { applicationTitle = value; }
		}

		/// <summary>
		/// Application Name = Tools name
		/// </summary>
		public static string ApplicationName
		{
			get { return applicationName; }
			set { applicationName = value; }
		}

		/// <summary>
		/// Application GUID
		/// </summary>
		public static string ApplicationGuid
		{
			get { return applicationGuid; }
			set { applicationGuid = value; }
		}

		public static string HelpUrl
		{
			get { return helpUrl; }
			set { helpUrl = value; }
		}

		public static bool IsCzech
		{
			get { return isCzech; }
			set { isCzech = value; }
		}

		/// <summary>
		/// Units for localization. Default: mm
		/// </summary>
		public static string Units
		{
			get { return units; }
			set { units = value; }
		}

		/// <summary>
		/// CurrentCulture
		/// </summary>
		public static CultureInfo CurrentCulture
		{
			get { return currentCulture; }
			set { currentCulture = value; }
		}

		/// <summary>
		/// LocalizationManager for translations
		/// </summary>
		public static ResourceManager LocalizationManager
		{
			get { return localizationManager; }
			set { localizationManager = value; }
		}

		public static UIControlledApplication Application
		{
			get { return application; }
			set { application = value; }
		}

		/// <summary>
		/// Local resouce name with localizations.
		/// Default: LocalResource
		/// </summary>
		public static string LocalResourceName
		{
			get { return localResourceName; }
			set { localResourceName = value; }
		}

		public static string GetResourceString(string key, params string[] param)
		{
			string result = string.Empty;
			// Both the manager and the culture must be set, which BeforeStartup does. Otherwise
			// the key comes back wrapped, e.g. key "Title" gives "#Resouce(Title)!".
			if (LocalizationManager.NotNull() && CurrentCulture.NotNull())
			{
				try
				{
					// With arguments the resource is used as a composite format, e.g. resource
					// "Saved {0} sheets" with param "3" gives "Saved 3 sheets". A missing key
					// makes GetString return null and string.Format then throws, so the catch
					// below turns it into the placeholder.
					if (param.NotNull() && param.Count() > 0)
					{
						result = LocalizationManager.GetString(key, RevitApplication.CurrentCulture);
						result = string.Format(result, param);
					}
					else
					{
						// Without arguments a missing key yields null rather than the placeholder,
						// because ResourceManager.GetString returns null for an unknown name.
						result = LocalizationManager.GetString(key, RevitApplication.CurrentCulture);
					}
				}
				catch
				{
					// Also catches a missing resource file, which ResourceManager reports only at
					// this first lookup, and bad format strings.
					result = "#Resouce(" + key + ")!";
				}
			}
			else
			{
				result = "#Resouce(" + key + ")!";
			}
			return result;
		}

		public static Dictionary<string, object> LaunchingParameters
		{
			get { return launchingParameters; }
			set { launchingParameters = value; }
		}

		#region IExternalApplication Members
		public Autodesk.Revit.UI.Result OnShutdown(Autodesk.Revit.UI.UIControlledApplication application)
		{
			return Autodesk.Revit.UI.Result.Succeeded;
		}

		public Autodesk.Revit.UI.Result OnStartup(Autodesk.Revit.UI.UIControlledApplication application)
		{
			// Stored statically so that the static helpers can reach Revit's application object
			// later.
			RevitApplication.Application = application;

			// GetType gives the runtime type, so a subclass registered as the add-in supplies its
			// own assembly for resources and paths.
			Type type = GetType();

			// Passes the current LocalResourceName, so a name set earlier through
			// SetLocalResourceName is kept. The returned Result is ignored.
			BeforeStartup(application, type, LocalResourceName);

			return Autodesk.Revit.UI.Result.Succeeded;
		}
		#endregion IExternalApplication Members

		public Result BeforeStartup(UIControlledApplication application, Type type, string localresouce = null)
		{
			// Check if OS has czech keyboard
			IsCzech = CzechKeyboardExistsInSystem();
			// The culture is chosen here once; a later change to IsCzech does not update
			// CurrentCulture.
			if (IsCzech)
			{
				CurrentCulture = new CultureInfo("cs-CZ");
			}
			else
			{
				CurrentCulture = new CultureInfo("en-US"); // defaultní culture
			}

			// LocalResource
			if (localresouce.NotEmpty())
			{
				LocalResourceName = localresouce;
			}
			// Base name example: ApplicationName "Tools" with the default resource name gives
			// "Tools.Resources.LocalResource". ApplicationName defaults to empty, which gives
			// ".Resources.LocalResource" unless it is set before startup.
			LocalizationManager = new ResourceManager(ApplicationName + ".Resources." + LocalResourceName, type.Assembly);

			// -----------------------------------------------------------
			// PluginWorkingPath a PluginWorkingFolder
			// -----------------------------------------------------------
			pluginWorkingPath = type.Assembly.Location;
			// Overwrites any path set earlier, unlike the lazy property getter; the folder is
			// updated only when a location is known.
			if (pluginWorkingPath.NotEmpty())
			{
				FileInfo fi = new FileInfo(pluginWorkingPath);
				pluginWorkingFolder = fi.Directory.FullName;
			}

			return Result.Succeeded;
		}

		/// <summary>
		/// Returns true if there is czech keyboard layout on system.
		/// </summary>
		/// <returns></returns>
		public static bool CzechKeyboardExistsInSystem()
		{
			// Resets the shared flag on every call before the two registry checks below decide it
			// again.
			isCzech = false;
			RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
			// The Preload values hold the installed keyboard layout IDs as strings. A match on
			// either ID below sets the flag, and the comparison is exact, so letter case matters.
			using (RegistryKey key = currentUser.OpenSubKey(@"Keyboard Layout\Preload"))
			{
				// Opening the Preload key returns null if it is missing: then no layout is listed.
				string[] nazvyHodnot = key == null ? new string[0] : key.GetValueNames();
				foreach (string nazevHodnoty in nazvyHodnot)
				{
					var hodnota = key.GetValue(nazevHodnoty).ToString();
					if (hodnota == "00000405" || hodnota == "0000041b")
					{
						isCzech = true;
					}
				}
			}

			// Nastavení jazyka z registru 
			currentUser = Microsoft.Win32.Registry.CurrentUser;
			// CreateSubKey creates the key when it is missing, so key is not null here. A stored
			// Lang value overrides the keyboard result both ways: "cs-CZ" forces Czech, and any
			// other value forces English even with a Czech keyboard.
			using (RegistryKey key = currentUser.CreateSubKey(@"Software\RaldeRio RevitTools"))
			{
				string[] nazvyHodnot = key.GetValueNames();
				if (nazvyHodnot.Contains("Lang"))
				{
					string hodnota = key.GetValue("Lang").ToString();
					if (hodnota == "cs-CZ")
					{
						isCzech = true;
					}
					else
					{
						isCzech = false;
					}
				}
			}
			return isCzech;
		}

		/// <summary>
		/// Shows message to TaskDialog.
		/// </summary>
		/// <param name="msg">message by string or localization key</param>
		/// <param name="localizationKey">bollean if msg is message or localization key</param>
		/// <param name="pars">parameters</param>
		public static void ShowMessage(string msg, bool localizationKey, params string[] pars)
		{
			// The title comes from the resource key "ApplicationTitle", not from the
			// ApplicationTitle property.
			string title = GetResourceString("ApplicationTitle");
			string message = "";
			if (localizationKey)
			{
				message = GetResourceString(msg, pars);
			}
			else
			{
				// Raw text is formatted only when arguments are given, so a message with literal
				// braces and no arguments is shown unchanged.
				if (pars.Length > 0)
				{
					message = string.Format(msg, pars);
				}
				else
				{
					message = msg;
				}
			}

			TaskDialog dialog = new TaskDialog(title);
			// Without this, Revit prefixes the dialog title with the add-in's name.
			dialog.TitleAutoPrefix = false;
			dialog.MainInstruction = message;
			dialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
			dialog.Show();
		}

		/// <summary>
		/// Sets LocalResurce name.
		/// </summary>
		public static string SetLocalResourceName(string rname)
		{
			localResourceName = rname;
			return localResourceName;
		}

		/// <summary>
		/// Changes the plugins working path
		/// </summary>
		public static string SetPluginWorkingPath(string path)
		{
			// Only the path changes; PluginWorkingFolder keeps its old value.
			pluginWorkingPath = path;
			return path;
		}

		/// <summary>
		/// Changes the plugins working folder
		/// </summary>
		public static string SetPluginWorkingFolder(string folder)
		{
			pluginWorkingFolder = folder;
			return folder;
		}

		public static Result OnStartupRevitTools(UIControlledApplication application, string appResourceNamespace, Dictionary<string, object> paramDict)
		{
			launchingParameters = paramDict;
			// The dictionary must hold a "HelpUrl" entry, or the indexer throws
			// KeyNotFoundException before helpUrl is set.
			helpUrl = CoreExtensions.ConvertToString(LaunchingParameters["HelpUrl"], false);
			return Result.Failed;
		}
	}
}
