// Stand-in for Revit itself: does the host's part for the add-ins and no more.
//   RevitHost [--addin ASSEMBLY]... (--open FILE | --new TEMPLATE) [--run CLASS]... [--save-as FILE] [--help-url URL]
// Starts the add-ins in order through OnStartupRevitTools, opens or creates the project (raising the
// application's document events), runs the commands as a ribbon button runs them, then saves the project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var addins = new List<string>();
            var commands = new List<string>();
            string open = null, template = null, saveAs = null, helpUrl = "http://localhost/help";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--addin": addins.Add(args[i + 1]); break;
                    case "--run": commands.Add(args[i + 1]); break;
                    case "--open": open = args[i + 1]; break;
                    case "--new": template = args[i + 1]; break;
                    case "--save-as": saveAs = args[i + 1]; break;
                    case "--help-url": helpUrl = args[i + 1]; break;
                    default: Console.Error.WriteLine("Unknown option " + args[i]); return 2;
                }
            }
            if (args.Length % 2 != 0 || (open == null) == (template == null))
            {
                Console.Error.WriteLine("Usage: RevitHost [--addin ASSEMBLY]... (--open FILE | --new TEMPLATE) [--run CLASS]... [--save-as FILE] [--help-url URL]");
                return 2;
            }

            var application = new Application();
            var assemblies = addins.Select(a => StartAddIn(application, a, helpUrl)).ToList();

            var uiApplication = new UIApplication(application);
            if (open != null)
                uiApplication.OpenAndActivateDocument(open);
            else
                uiApplication.ActiveUIDocument = new UIDocument(application.NewProjectDocument(template));

            int exitCode = 0;
            foreach (var name in commands)
            {
                var type = assemblies.Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
                if (type == null)
                {
                    Console.Error.WriteLine("Command " + name + " not found");
                    return 2;
                }
                var command = (IExternalCommand)Activator.CreateInstance(type);
                string message = "";
                var result = command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
                Console.WriteLine(name + ": " + result + (string.IsNullOrEmpty(message) ? "" : " - " + message));
                if (result == Result.Failed) exitCode = 1;
            }

            if (saveAs != null)
                uiApplication.ActiveUIDocument.Document.SaveAs(saveAs);
            return exitCode;
        }

        /// <summary>Loads the add-in assembly and calls the application's OnStartupRevitTools.</summary>
        static Assembly StartAddIn(Application application, string addin, string helpUrl)
        {
            var path = addin.EndsWith(".dll") ? addin : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, addin + ".dll");
            var assembly = Assembly.LoadFrom(path);
            // Revit starts an add-in by calling OnStartup on an instance of the
            // IExternalApplication class that its .addin manifest names. This host instead takes
            // the first such class that also has a static OnStartupRevitTools method, and calls
            // that method with a resource name and a HelpUrl entry.
            var type = assembly.GetTypes().First(t => typeof(IExternalApplication).IsAssignableFrom(t) && t.GetMethod("OnStartupRevitTools") != null);
            // Revit reads the AddInId from the manifest. Here it is the MD5 hash of the assembly's
            // simple name, so it stays the same from run to run.
            var addInId = new AddInId(new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(assembly.GetName().Name))));
            var parameters = new Dictionary<string, object> { { "HelpUrl", helpUrl } };
            var result = type.GetMethod("OnStartupRevitTools").Invoke(null, new object[] { new UIControlledApplication(application, addInId), type.Namespace + ".Resources.LocalResource", parameters });
            Console.WriteLine(type.FullName + ": " + result);
            return assembly;
        }
    }
}
