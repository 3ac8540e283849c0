/*
 * Runs the family downloader add-in end to end under xUnit, which builds a new instance for each
 * test. Each test starts the add-in, opens a copy of project.xml, and runs the command on one
 * shared STA thread while a WinForms timer answers each dialog as it comes to the top. Afterwards
 * the test checks the saved project, the catalogue XML and the downloaded files. The web side
 * comes from the Catalog fixture through http_proxy. Each test gets its own home folder through
 * XDG_CONFIG_HOME, so its local catalogue starts empty. Steps must match the dialogs in the order
 * they open, and Run fails if any step is left unused.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WebBrowserLibrary;
using WebBrowserLibrary.Tests;
using Xunit;
using RevitApplicationServices = Autodesk.Revit.ApplicationServices.Application;

namespace FamilyDownloaderPlugin.Tests
{
    /// <summary>
    /// Runs the add-in as the host does: start, open the project, run the command with its dialogs answered as a user
    /// would, save as; the local catalogue lives in a fresh application data folder for each test.
    /// </summary>
    public class FamilyDownloaderPluginTests : IClassFixture<Catalog>, IDisposable
    {
        /// <summary>
        /// A dialog step: Form is the type the top form must have, Act runs on it, and Wait is the
        /// number of 100 ms ticks skipped afterwards before the next step may run.
        /// </summary>
        class Step { public Type Form; public Action<Form> Act; public int Wait; }

        readonly Catalog catalog;
        /// <summary>
        /// Fresh for each test; it becomes XDG_CONFIG_HOME, so the add-in's application data and
        /// the Local catalogue live under it, and Dispose deletes it.
        /// </summary>
        readonly string home = Path.Combine(Path.GetTempPath(), "fdhome-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects all standard error output during the test; assertions search it for the
        /// add-in's messages.
        /// </summary>
        readonly StringWriter errors = new StringWriter();
        /// <summary>
        /// The real Console.Error as it was at construction, put back in Dispose.
        /// </summary>
        readonly TextWriter stderr = Console.Error;
        readonly UIApplication application;

        public FamilyDownloaderPluginTests(Catalog catalog)
        {
            this.catalog = catalog;
            Directory.CreateDirectory(home);
            // Set before the add-in starts, so the application data folder it resolves is under
            // home.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            // TaskDialog (the add-in's messages) writes to standard error
            Console.SetError(errors);
            var application = new RevitApplicationServices();
            Assert.Equal(Result.Succeeded, ApplicationFamilyDownloaderPlugin.OnStartupRevitTools(new UIControlledApplication(application, new AddInId(Guid.NewGuid())),
                "FamilyDownloaderPlugin.Resources.LocalResource", new Dictionary<string, object> { { "HelpUrl", "http://localhost/help" } }));
            // Startup has already had to return Succeeded; the same application object is now
            // wrapped as the UIApplication the commands receive.
            this.application = new UIApplication(application);
            // Every test starts with its own copy of project.xml active, so the shared file is
            // never written.
            Open("project.xml");
        }

        public void Dispose()
        {
            Console.SetError(stderr);
            Directory.Delete(home, true);
        }

        Document Document { get { return application.ActiveUIDocument.Document; } }
        /// <summary>
        /// The local catalogue folder under the per-test home; downloads land in numbered
        /// subfolders, e.g. Local/10/11/12 for A101.
        /// </summary>
        string Local { get { return Path.Combine(home, "RaldeRio", "Family Downloader"); } }
        /// <summary>
        /// Reloads the file on every access, so each read shows the latest save on disk.
        /// </summary>
        XmlDocument Catalogue { get { var xml = new XmlDocument(); xml.Load(Path.Combine(Local, "FamilyDownloader.xml")); return xml; } }

        void Open(string project)
        {
            // A GUID file name lets one test open project.xml again without clashing with an
            // earlier copy.
            var copy = Path.Combine(home, Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(project, copy);
            application.OpenAndActivateDocument(copy);
        }

        /// <summary>
        /// The one UI thread of the tests: Mono's WindowsFormsSynchronizationContext posts to the thread of its first use,
        /// so the download dialog's completion reaches only that thread.
        /// </summary>
        static readonly BlockingCollection<Action> ui = StartUI();

        /// <summary>
        /// A background thread that runs queued actions one at a time for the process's life and
        /// does not keep the process alive; STA is set for the WinForms dialogs and browser control
        /// run on it.
        /// </summary>
        static BlockingCollection<Action> StartUI()
        {
            var work = new BlockingCollection<Action>();
            var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        /// <summary>Runs the command on the UI thread; each tick hands the top dialog to the next step made for it.</summary>
        void Run(params Step[] steps)
        {
            // next counts the steps used and is read only after done.Wait; error carries an
            // exception from the UI thread back to the test thread.
            int next = 0;
            Exception error = null;
            var done = new ManualResetEventSlim();
            // The whole command runs inside one queued action, so the test thread waits until the
            // command returns.
            ui.Add(() =>
            {
                // ticks counts only ticks with a dialog other than DownloadForm on top; wait
                // counts down the pause the last step asked for.
                int ticks = 0, wait = 0;
                try
                {
                    // This timer ticks on the UI thread's message loop, which the command's modal
                    // dialogs keep pumping, so the handler runs while Execute is still blocked.
                    using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            // The last form in OpenForms is taken as the one on top.
                            var top = Application.OpenForms.Cast<Form>().LastOrDefault();
                            // No dialog yet, or the download progress form, which is left to
                            // finish and is not counted toward the timeout.
                            if (top == null || top is DownloadForm) return;
                            // After 600 counted ticks (about 60 s at 100 ms) the top dialog is
                            // closed, so a dialog that no step answers cannot hang the test.
                            if (++ticks > 600) { top.Close(); return; }
                            // E.g. a Search step sets wait to 15, skipping 1.5 s of ticks before
                            // the next step is tried.
                            if (wait > 0) { wait--; return; }
                            // Steps advance strictly in order; a top form of any other type is
                            // left alone until the expected one appears.
                            if (next < steps.Length && steps[next].Form.IsInstanceOfType(top))
                            {
                                var step = steps[next++];
                                wait = step.Wait;
                                // run from the message loop, so the dialogs it opens do not stop this timer
                                top.BeginInvoke((Action)(() => step.Act(top)));
                            }
                        };
                        timer.Start();
                        string message = "";
                        // Execute returns only once its dialogs are closed; a failing Assert here
                        // is caught below like any other exception.
                        Assert.Equal(Result.Succeeded, new CommandFamilyDownloaderPlugin().Execute(new ExternalCommandData(application), ref message, new ElementSet()));
                    }
                }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            // The done event is set in finally, so this wait also ends when the action throws.
            done.Wait();
            // Rethrows the UI thread's exception with its original stack trace.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            // Every step must have been used; a dialog that never opened leaves next short of the
            // count.
            Assert.Equal(steps.Length, next);
        }

        /// <summary>
        /// Run invokes Act only after IsInstanceOfType(top) matched typeof(T), so the cast to T
        /// holds.
        /// </summary>
        static Step On<T>(Action<T> act, int wait = 0) where T : Form
        {
            return new Step { Form = typeof(T), Act = f => act((T)f), Wait = wait };
        }

        /// <summary>
        /// Searches nested controls too; Single throws when the name is missing or repeated, which
        /// fails the test.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        static Step Click(string button) { return On<FamilyManagerForm>(f => Find<Button>(f, button).PerformClick()); }

        /// <summary>Gets a family from the web: opens the catalogue, follows its link, then picks the type (null: Cancel).</summary>
        static Step[] Download(string blk, string type)
        {
            return new[] {
                Click("btn_GetFamiliesFromWeb"),
                On<WebForm>(w => w.Controls.OfType<WebBrowser>().First().Navigate(new Uri(new Uri(w.CurrentUrl), "file.asp?blk=" + blk))),
                Type(type) };
        }

        static Step Type(string type)
        {
            return On<AddSymbolForm>(f =>
            {
                var list = Find<ListBox>(f, "lb_Symbols");
                // A null or unknown type name leaves SelectedItem null.
                list.SelectedItem = list.Items.Cast<FamilySymbol>().FirstOrDefault(s => s.Name == type);
                // Cancel is clicked only for a null type; an unknown name still clicks OK with
                // nothing selected.
                Find<Button>(f, type == null ? "btn_Cancel" : "btn_OK").PerformClick();
            });
        }

        /// <summary>Types into the search box (after selecting its text; empty: deletes it), as keys reach the form first.</summary>
        static Step Search(string text, bool onlyCurrent = false)
        {
            // The step waits 15 ticks (1.5 s) after typing before the next step is tried.
            return On<FamilyManagerForm>(f =>
            {
                // The check box is set on every search, so a later Search without onlyCurrent
                // clears an earlier true.
                Find<CheckBox>(f, "CheckBoxOnlyCurrentCategory").Checked = onlyCurrent;
                var box = Find<TextBox>(f, "tb_Search");
                box.Focus();
                box.Text = text;
                // OnKeyPress is protected, so reflection raises it on the form; the last typed
                // character, or backspace for empty text, stands in for the key.
                var press = typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                press.Invoke(f, new object[] { new KeyPressEventArgs(text.Length == 0 ? '\b' : text.Last()) });
            }, 15);
        }

        static Step Select(string node)
        {
            // Searches the whole tree for an exact text match; no match clears the selection.
            return On<FamilyManagerForm>(f => { var tree = Find<TreeView>(f, "CategoryTreeView"); tree.SelectedNode = Nodes(tree.Nodes).FirstOrDefault(n => n.Text == node); });
        }

        /// <summary>Clicks a column header of the grid.</summary>
        static Step Header(int column)
        {
            // OnColumnHeaderMouseClick is protected, so reflection raises a left click at row
            // index -1, the header, of the given column.
            return On<FamilyManagerForm>(f => typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(Find<DataGridView>(f, "dg_Families"), new object[] { new DataGridViewCellMouseEventArgs(column, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) }));
        }

        /// <summary>
        /// Flattens the tree depth first, each node before its children, which is the order the
        /// tree assertions expect.
        /// </summary>
        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) { return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes))); }

        /// <summary>
        /// Joins the bound family names in display order with commas; an empty grid gives an empty
        /// string.
        /// </summary>
        static string Rows(Form f) { return string.Join(",", Find<DataGridView>(f, "dg_Families").Rows.Cast<DataGridViewRow>().Select(r => ((RfaFamily)r.DataBoundItem).Name)); }

        List<T> Elements<T>() where T : Element { return new FilteredElementCollector(Document).OfClass(typeof(T)).Cast<T>().ToList(); }

        [Fact]
        public void Job1_TheFirstOpeningCreatesAnEmptyCatalogue()
        {
            string[] tree = null;
            // Only the first dialog is answered: the tree is read, then Close ends the command.
            Run(On<FamilyManagerForm>(f => { tree = Nodes(Find<TreeView>(f, "CategoryTreeView").Nodes).Select(n => n.Text).ToArray(); Find<Button>(f, "btn_Close").PerformClick(); }));
            Assert.Equal(new[] { "Recently downloaded", "Manufacturers (0)" }, tree);
            // Neither categories nor families exist in the newly created catalogue file.
            Assert.Equal(0, Catalogue.SelectNodes("Plugin/Categories/*|Plugin/Families/*").Count);
            Assert.Empty(Elements<Family>());
        }

        [Fact]
        public void Job2_AFamilyFromTheWebIsDownloadedLoadedAndPlaced()
        {
            // Picking the Office Chair type both loads the family and places an instance.
            Run(Download("A101", "Office Chair"));
            var saved = Path.Combine(home, "out.xml");
            // Saving to XML exposes the links: the symbol refers to the family's id and the
            // instance's type to the symbol's id.
            Document.SaveAs(saved);
            var xml = new XmlDocument();
            xml.Load(saved);
            var family = (XmlElement)xml.SelectSingleNode("//Element[@class='Family']");
            var symbol = (XmlElement)xml.SelectSingleNode("//Element[@class='FamilySymbol']");
            var instance = (XmlElement)xml.SelectSingleNode("//Element[@class='FamilyInstance']");
            Assert.Equal("Office Chair", family.GetAttribute("name"));
            Assert.Equal(new[] { "Office Chair", family.GetAttribute("id") }, new[] { symbol.GetAttribute("name"), symbol.GetAttribute("family") });
            Assert.Equal(symbol.GetAttribute("id"), instance.GetAttribute("type"));
            // Ordinal ordering makes the expected file list independent of the current culture.
            Assert.Equal(new[] { "A101.RFA", "A101.txt", "A101.xml", "chair.png" }, Directory.GetFiles(Path.Combine(Local, "10", "11", "12")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("Office Chair", Catalogue.SelectSingleNode("Plugin/Families/Family[@ID='101']/@Name").Value);
        }

        [Fact]
        public void Job3_AFamilyOfTheLocalCatalogueIsInsertedAndTheLoadedOneReused()
        {
            // Cancel at the type dialog keeps A202 in the catalogue without placing it; Close ends
            // the command.
            Run(Download("A202", null).Concat(new[] { Click("btn_Close") }).ToArray());
            Assert.Empty(Elements<FamilyInstance>());
            // The second run inserts from the local catalogue and places type 100W.
            Run(Click("btn_Insert"), Type("100W"));
            // A single family after both runs shows it was not loaded twice.
            Assert.Equal("Ceiling Lamp", Elements<Family>().Single().Name);
            Assert.Equal("100W", Elements<FamilyInstance>().Single().Symbol.Name);
        }

        [Fact]
        public void Job4_TheTreeCountsTheCategoriesAndSearchAndSortingOrderTheGrid()
        {
            string[] tree = null;
            var grids = new List<string>();
            Action<FamilyManagerForm> grid = f => grids.Add(Rows(f));
            // Three downloads fill the catalogue; the tree is read once, and a grid snapshot is
            // taken after each search or sorting sequence.
            Run(Download("A101", null).Concat(Download("A202", null)).Concat(Download("A103", null)).Concat(new[] {
                On<FamilyManagerForm>(f => tree = Nodes(Find<TreeView>(f, "CategoryTreeView").Nodes).Select(n => new string(' ', n.Level) + n.Text).ToArray()),
                Select("Recently downloaded"), Search("la"), On(grid),
                Search("lam"), On(grid),
                Select("Tables (1)"), Search("off", true), On(grid),
                Search("", true), Select("Chairs (1)"), Search("lam", true), On(grid),
                Header(2), Header(2), On(grid), Click("btn_Close") }).ToArray());
            // Each leading space is one level of TreeNode.Level.
            Assert.Equal(new[] { "Recently downloaded", "Manufacturers (2)", " Sedia (2)", " Lumio (1)", "Electrical (1)", " Lighting (1)", "  Ceiling lights (1)",
                "Interior (2)", " Furniture (2)", "  Chairs (1)", "  Tables (1)" }, tree);
            // one or two characters leave the list; three search all families, or only the selected category's;
            // a header click sorts all families, ascending first, then flips
            Assert.Equal(new[] { "Ceiling Lamp,Meeting Table,Office Chair", "Ceiling Lamp", "Meeting Table", "", "Office Chair,Meeting Table,Ceiling Lamp" }, grids);
        }

        [Fact]
        public void Job5_DeletingRemovesTheFamilysFilesAndEntryButNothingWithoutASelectedCategory()
        {
            // The first delete runs with the selection the form had after the downloads; the
            // second runs after the tree selection is cleared and must remove nothing.
            Run(Download("A101", null).Concat(Download("A202", null)).Concat(new[] {
                Click("btn_DeleteFamily"),
                Select("Recently downloaded"), On<FamilyManagerForm>(f => Find<TreeView>(f, "CategoryTreeView").SelectedNode = null),
                Click("btn_DeleteFamily"), Click("btn_Close") }).ToArray());
            // Only A202.xml is left in A202's folder.
            Assert.Equal(new[] { "A202.xml" }, Directory.GetFiles(Path.Combine(Local, "20", "21", "22")).Select(Path.GetFileName));
            // All four of A101's files remain.
            Assert.Equal(4, Directory.GetFiles(Path.Combine(Local, "10", "11", "12")).Length);
            Assert.Equal(new[] { "101" }, Catalogue.SelectNodes("Plugin/Families/Family/@ID").Cast<XmlNode>().Select(n => n.Value));
        }

        [Fact]
        public void ASecondDownloadUpdatesTheFirstAndTheCatalogueRoundTrips()
        {
            // The served A101.xml is edited between the two downloads and restored in finally, so
            // later tests of this class see the original.
            var description = Path.Combine(catalog.Folder, "A101.xml");
            var original = File.ReadAllText(description);
            // the second description names its thumbnail under a folder of the upload: the update still downloads it
            var previews = Directory.CreateDirectory(Path.Combine(catalog.Folder, "upload", "12", "previews")).FullName;
            // The thumbnail is copied to upload/12/previews so the rewritten path
            // previews/chair.png exists on the served side.
            File.Copy(Path.Combine(catalog.Folder, "upload", "12", "chair.png"), Path.Combine(previews, "chair.png"));
            try
            {
                // The edit runs as a step while the manager form is open after the first download;
                // the second download then fetches the changed description.
                Run(Download("A101", null).Concat(new[] { On<FamilyManagerForm>(f => File.WriteAllText(description, original.Replace("Swivel office chair", "Chair with arms").Replace(">chair.png<", ">previews/chair.png<"))) })
                    .Concat(Download("A101", null)).Concat(new[] { Click("btn_Close") }).ToArray());
            }
            finally
            {
                File.WriteAllText(description, original);
                Directory.Delete(previews, true);
            }
            var file = Path.Combine(Local, "FamilyDownloader.xml");
            var saved = File.ReadAllText(file);
            // The update replaced the description instead of adding a second family entry.
            Assert.Equal("Chair with arms", Catalogue.SelectSingleNode("Plugin/Families/Family/@DescriptionEN").Value);
            Assert.Single(Catalogue.SelectNodes("Plugin/Families/Family"));
            Assert.Equal(3, Catalogue.SelectNodes("Plugin/Categories/Category").Count);
            // loaded again and saved, the catalogue is written as it was
            new FamilyManager(null, Catalogue, Local + Path.DirectorySeparatorChar, file, "en", false).Save();
            // The whole file text is compared, so content and formatting must come through a load
            // and save unchanged.
            Assert.Equal(saved, File.ReadAllText(file));
        }

        [Fact]
        public void AMissingFamilyFileAndAViewWithoutModelAreReported()
        {
            // Downloads A101 without placing it, so the local catalogue holds it.
            Run(Download("A101", null).Concat(new[] { Click("btn_Close") }).ToArray());
            // a project without the family: its file, gone once the dialog is open, cannot be loaded
            Open("project.xml");
            // The RFA is deleted by the first step, after the manager dialog is open, before
            // Insert is clicked.
            Run(On<FamilyManagerForm>(f => File.Delete(Path.Combine(Local, "10", "11", "12", "A101.RFA"))), Click("btn_Insert"), Click("btn_Close"));
            // errors holds every TaskDialog text written since the constructor.
            Assert.Contains("The family file was not found", errors.ToString());
            Assert.Empty(Elements<Family>());
            // missing on the web too, the family cannot be downloaded again, yet it stays in the catalogue
            File.Move(Path.Combine(catalog.Folder, "A101.rfa"), Path.Combine(home, "A101.rfa"));
            try { Run(Click("btn_Close")); } finally { File.Move(Path.Combine(home, "A101.rfa"), Path.Combine(catalog.Folder, "A101.rfa")); }
            Assert.Single(Catalogue.SelectNodes("Plugin/Families/Family"));
            // a sheet as the active view: the family is loaded (downloaded again) but cannot be placed
            File.WriteAllText(Path.Combine(home, "sheet.xml"), File.ReadAllText("project.xml").Replace("activeView=\"2\"", "activeView=\"3\""));
            Open(Path.Combine(home, "sheet.xml"));
            // The RFA is gone locally, so Insert fetches it again from the web, where it has been
            // restored.
            Run(Click("btn_Insert"), Type("Office Chair"));
            Assert.Contains("The family cannot be placed in the active view.", errors.ToString());
            // One family and no instance: loaded but not placed.
            Assert.Single(Elements<Family>());
            Assert.Empty(Elements<FamilyInstance>());
        }
    }
}
