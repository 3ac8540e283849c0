/*
 * Drives the add-in end to end against a project copied into a fresh temporary folder. Start runs
 * the add-in's startup and records its updater, RunCommand executes the command while a timer
 * answers its parameter dialog, and Scales reads the "Sheet scales" text of elements 4, 5 and 6.
 * Preferences reads the XML file the add-in writes under the redirected config folder, so each
 * test can check whether a per-document setting was stored. Dispose unregisters every recorded
 * updater before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ScaleMinerPlugin;
using Xunit;
using RevitApplicationServices = Autodesk.Revit.ApplicationServices.Application;

namespace ScaleMinerPlugin.Tests
{
    /// <summary>
    /// Runs the add-in as the host does: start, open or create a project, run the command, save as.
    /// </summary>
    public class ScaleMinerPluginTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives every test its own folder, so copied projects and
        /// preference files never collide between tests.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "ScaleMinerTests" + Guid.NewGuid().ToString("N"));
        readonly string project;
        /// <summary>
        /// Start can run more than once in one test, so every startup's updater ID is kept for
        /// Dispose to unregister.
        /// </summary>
        readonly List<UpdaterId> updaters = new List<UpdaterId>();
        RevitApplicationServices application;

        public ScaleMinerPluginTests()
        {
            Directory.CreateDirectory(folder);
            // the preferences go to the application data folder
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            // The tests open, change and overwrite this copy, leaving the "project.xml" in the
            // working directory untouched.
            project = Path.Combine(folder, "project.xml");
            File.Copy("project.xml", project);
        }

        public void Dispose()
        {
            updaters.ForEach(UpdaterRegistry.UnregisterUpdater);
            Directory.Delete(folder, true);
        }

        void Start()
        {
            application = new RevitApplicationServices();
            // Startup gets a fresh add-in ID, the resource base name and a help URL setting; it
            // must succeed before Updater is read on the next line.
            var result = ApplicationScaleMinerPlugin.OnStartupRevitTools(new UIControlledApplication(application, new AddInId(Guid.NewGuid())),
                "ScaleMinerPlugin.Resources.LocalResource", new Dictionary<string, object> { { "HelpUrl", "http://localhost/help" } });
            Assert.Equal(Result.Succeeded, result);
            updaters.Add(ApplicationScaleMinerPlugin.Updater.ID);
        }

        /// <summary>Runs the command, answering its dialog with the named parameter, or Cancel when null.</summary>
        static void RunCommand(Document document, string parameter)
        {
            // The command shows a modal dialog and blocks, so the answer comes from a WinForms
            // timer that ticks every 50 ms on the dialog's own message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<ParameterSelectorForm>().FirstOrDefault();
                // Ticks before the dialog exists do nothing; the timer stops on the first tick
                // that finds it, so the dialog is answered only once.
                if (form == null) return;
                timer.Stop();
                var list = form.Controls.OfType<ListBox>().Single();
                // FirstOrDefault leaves the selection null when the name is absent or parameter is
                // null, which lets the OK check below fall through to Cancel.
                list.SelectedItem = list.Items.Cast<RaldeRio.Revit.ProjectParameterInfo>().FirstOrDefault(p => p.Name == parameter);
                // OK when it is available, else Cancel
                var ok = form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK);
                (parameter != null && ok.Enabled ? ok : (Button)form.CancelButton).PerformClick();
            };
            timer.Start();
            var uiApplication = new UIApplication(document.Application) { ActiveUIDocument = new UIDocument(document) };
            string message = "";
            // The command is expected to report Succeeded even when its dialog is cancelled, as
            // the null-parameter calls rely on.
            Assert.Equal(Result.Succeeded, new CommandScaleMinerPlugin().Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet()));
            timer.Dispose();
        }

        static string[] Scales(Document document)
        {
            // A parameter with no stored text reads as null, which is what the tests expect before
            // any choice is made.
            return new[] { 4, 5, 6 }.Select(id => document.GetElement(new ElementId(id)).LookupParameter("Sheet scales").AsString()).ToArray();
        }

        string Preferences { get { return File.ReadAllText(Path.Combine(folder, "RaldeRio", "Scale Miner", "ScaleMinerPreferences.xml")); } }

        [Fact]
        public void CommandStoresTheChoiceAndOpeningUpdatesSheets()
        {
            Start();
            var document = application.OpenDocumentFile(project);
            // no stored setting: nothing is written and nobody is asked
            Assert.Equal(new string[] { null, null, null }, Scales(document));

            RunCommand(document, null);
            Assert.Equal(new string[] { null, null, null }, Scales(document));
            Assert.DoesNotContain("DocumentSetting ", Preferences);

            RunCommand(document, "Sheet scales");
            // repeated scales listed once, a sheet with no views left empty
            Assert.Equal(new[] { "1 : 100", "1 : 20", "" }, Scales(document));
            Assert.Contains("FullPath=\"" + project + "\" ParameterName=\"Sheet scales\"", Preferences);

            // A second Start stands for restarting the host; reopening the project must reapply
            // the stored choice without running the command.
            Start();
            Assert.Equal(new[] { "1 : 100", "1 : 20", "" }, Scales(application.OpenDocumentFile(project)));
        }

        [Fact]
        public void OkIsUnavailableWhileNoParameterIsSelected()
        {
            Start();
            // The project is overwritten with a single sheet that has no "Sheet scales" parameter,
            // so nothing can be selected and the dialog is cancelled.
            File.WriteAllText(project, "<RevitProject><Element id=\"2\" class=\"ViewSheet\" name=\"A101\" /></RevitProject>");
            RunCommand(application.OpenDocumentFile(project), "Sheet scales");
            Assert.DoesNotContain("DocumentSetting ", Preferences);
        }

        [Fact]
        public void UpdaterRewritesASheetWhenAViewIsPlacedOnIt()
        {
            Start();
            var document = application.OpenDocumentFile(project);
            RunCommand(document, "Sheet scales");
            using (var transaction = new Transaction(document, "Place view"))
            {
                transaction.Start();
                // Placing view 10 on sheet 6 inside a committed transaction is what the updater
                // reacts to; the empty third sheet then reads "1 : 5".
                Viewport.Create(document, new ElementId(6), new ElementId(10), XYZ.Zero);
                transaction.Commit();
            }
            Assert.Equal("1 : 5", Scales(document)[2]);
        }

        [Fact]
        public void SaveAsMovesTheSettingOfANewProjectToItsPath()
        {
            Start();
            // A new project has no path yet, so its setting must stay out of the preferences file
            // until SaveAs gives it one.
            var document = application.NewProjectDocument(project);
            // a second choice replaces the first
            RunCommand(document, "Sheet count");
            RunCommand(document, "Sheet scales");
            Assert.Equal(new[] { "1 : 100", "1 : 20", "" }, Scales(document));
            Assert.DoesNotContain("DocumentSetting ", Preferences);

            var saved = Path.Combine(folder, "saved.xml");
            document.SaveAs(saved);
            Assert.Contains("FullPath=\"" + saved + "\" ParameterName=\"Sheet scales\"", Preferences);
        }

        [Fact]
        public void AParameterThatRefusesTheTextIsRolledBack()
        {
            Start();
            var document = application.OpenDocumentFile(project);
            RunCommand(document, "Sheet count");
            var parameter = document.GetElement(new ElementId(4)).LookupParameter("Sheet count");
            // The refused write leaves the parameter without a value and no transaction left open
            // on the document.
            Assert.False(parameter.HasValue);
            Assert.False(document.IsModifiable);
        }
    }
}
