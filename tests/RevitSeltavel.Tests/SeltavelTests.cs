/*
 * Drives the legend generator add-in through its form. A static constructor points the application
 * data folder at a test folder, stores the language and starts the add-in once. Each Run opens a
 * new UIApplication on project.xml and executes LegendCommand while a WinForms timer finds the
 * LegendCommandForm, answers it through a callback and closes it. Standard error is captured for
 * each run. Assertions read the generated legends, schedules and sheets from the document or a
 * saved copy, and the preferences file in the application data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;
using RevitSeltavel;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace RevitSeltavel.Tests
{
    /// <summary>The add-in as the host joins it: started by OnStartupRevitTools, the command run on an open project, the dialog answered as a user would.</summary>
    public class SeltavelTests
    {
        /// <summary>
        /// Full path of the preferences file; the tests delete it first so the form starts without
        /// stored choices.
        /// </summary>
        static readonly string Preferences;

        static SeltavelTests()
        {
            // the preferences go to a folder of the tests (Mono takes the application data folder from XDG_CONFIG_HOME)
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.GetFullPath("config"));
            // Computed after XDG_CONFIG_HOME is set, so it resolves under the config folder of the
            // working directory.
            Preferences = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RaldeRio", "Legend Generator", "LegendGenerationPreferences.csxml");
            // Lang is stored before startup, which reads it; the message assertions expect English
            // text.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\RaldeRio RevitTools", "Lang", "en-US");
            var application = new Autodesk.Revit.ApplicationServices.Application();
            SeltavelApplication.OnStartupRevitTools(new UIControlledApplication(application, new AddInId(Guid.NewGuid())), "RevitSeltavel.Resources.LocalResource", new Dictionary<string, object> { { "HelpUrl", "http://localhost/help" } });
        }

        /// <summary>
        /// ui and errors keep the last Run's application and captured output for the test to
        /// inspect afterwards.
        /// </summary>
        UIApplication ui;
        string errors;

        Document Document { get { return ui.ActiveUIDocument.Document; } }

        /// <summary>Runs the command on the sample project; the form is answered by act and then closed. Returns the command's result.</summary>
        Result Run(Action<LegendCommandForm> act)
        {
            // Each run starts from a new application that opens project.xml.
            ui = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            ui.OpenAndActivateDocument("project.xml");
            Exception failure = null;
            // This timer ticks on the message loop that the form's modal loop pumps while Execute
            // blocks.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<LegendCommandForm>().FirstOrDefault();
                if (form == null) return;
                // Stopped first, so act runs once even if message boxes it triggers pump more
                // ticks.
                timer.Stop();
                // The form is closed whatever act does, so Execute can return; an exception is
                // kept until the command has ended.
                try { act(form); } catch (Exception ex) { failure = ex; } finally { form.Close(); }
            };
            timer.Start();
            var previous = Console.Error;
            var writer = new StringWriter();
            // Console.Error is swapped only around Execute, so errors holds exactly this run's
            // messages.
            Console.SetError(writer);
            string message = "";
            Result result;
            try { result = new LegendCommand().Execute(new ExternalCommandData(ui), ref message, new ElementSet()); }
            finally { Console.SetError(previous); timer.Dispose(); }
            errors = writer.ToString();
            // An assertion that failed inside act surfaces here, wrapped, after the command has
            // finished.
            if (failure != null) throw new Exception("Answering the form failed", failure);
            return result;
        }

        static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        /// <summary>Selects both door types and adds the columns (the user picks a row of the parameters and presses the arrow).</summary>
        static void ChooseTypesAndColumns(LegendCommandForm form, params string[] columns)
        {
            var types = Find<ListBox>(form, "listbox_SubCategory");
            // Indexes 0 and 1 are the first two entries of the type list.
            types.SetSelected(0, true);
            types.SetSelected(1, true);
            var grid = Find<DataGridView>(form, "dg_SchedulableFields");
            foreach (var column in columns)
            {
                // Setting CurrentCell to column 1 of the row whose bound TypeParameter has that
                // name marks it for the add button; Single fails on a missing or repeated name.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((TypeParameter)r.DataBoundItem).Name == column).Cells[1];
                Find<Button>(form, "btn_AddColumn").PerformClick();
            }
        }

        /// <summary>
        /// Selects the first item whose display text starts with text; no match gives -1, which
        /// clears the selection.
        /// </summary>
        static void Choose(ComboBox combo, string text) { combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(i => combo.GetItemText(i).StartsWith(text)); }

        [Fact]
        public void GenerateMakesLegendScheduleAndSheetForEachChosenType()
        {
            // Deleted so the form starts from defaults and the file checked at the end is the one
            // this run writes.
            File.Delete(Preferences);
            Assert.Equal(Result.Succeeded, Run(form =>
            {
                ChooseTypesAndColumns(form, "Height", "Type Mark", "Manufacturer");
                Choose(Find<ComboBox>(form, "cb_TitleBlocks"), "RaldeRio - Legenda typu");
                Find<CheckBox>(form, "cbx_UseFiltering").Checked = true;
                Choose(Find<ComboBox>(form, "cb_FilterBy"), "Manufacturer");
                Choose(Find<ComboBox>(form, "cb_FilterOperator"), "contains");
                form.FilterValue = "Dve";
                Find<Button>(form, "btn_Create").PerformClick();
            }));
            // Saved and reopened through a new application, so only what was written is checked.
            Document.SaveAs(Path.GetFullPath("out.xml"));

            var saved = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile("out.xml");
            var all = new FilteredElementCollector(saved).ToList();
            // Legend 1 plus one legend for each chosen door type.
            Assert.Equal(new[] { "Legend 1", "Doors - 750 x 2000", "Doors - 900 x 2100" }, all.OfType<View>().Where(v => v.ViewType == ViewType.Legend).Select(v => v.Name));
            // each copy holds only the legend component, showing its type, moved to the origin
            var component = all.Single(e => e.OwnerViewId == all.OfType<View>().Single(v => v.Name == "Doors - 900 x 2100").Id);
            // The component shows element 12, the type whose LegendInstanceTypeName is expected
            // below as Single Door_900 x 2100.
            Assert.Equal(12, component.get_Parameter(BuiltInParameter.LEGEND_COMPONENT).AsElementId().IntegerValue);
            Assert.Equal(new[] { -1.5, -3.5 }, new[] { component.get_BoundingBox(null).Min.X, component.get_BoundingBox(null).Min.Y });

            var schedules = all.OfType<ViewSchedule>().ToList();
            Assert.Equal(new[] { "Doors - 750 x 2000 - tabulka", "Doors - 900 x 2100 - tabulka" }, schedules.Select(s => s.Name));
            foreach (var schedule in schedules)
            {
                // Fields in schedule order: the chosen columns are visible and one hidden
                // LegendInstanceTypeName field follows.
                var fields = schedule.Definition.GetFieldOrder().Select(schedule.Definition.GetField).ToList();
                Assert.Equal(new[] { "Height", "Type Mark", "Manufacturer" }, fields.Where(f => !f.IsHidden).Select(f => f.ColumnHeading));
                Assert.Equal("LegendInstanceTypeName", fields.Single(f => f.IsHidden).ColumnHeading);
            }
            // The command writes LegendInstanceTypeName on both chosen types, ids 11 and 12.
            Assert.Equal(new[] { "Single Door_750 x 2000", "Single Door_900 x 2100" }, new[] { 11, 12 }.Select(id => saved.GetElement(new ElementId(id)).LookupParameter("LegendInstanceTypeName").AsString()));

            var sheets = all.OfType<ViewSheet>().ToList();
            Assert.Equal(2, sheets.Count);
            foreach (var sheet in sheets)
            {
                // Each sheet holds one placed view, one schedule instance and one title block
                // instance.
                Assert.Single(sheet.GetAllPlacedViews());
                Assert.Single(all.OfType<ScheduleSheetInstance>(), i => i.OwnerViewId == sheet.Id);
                Assert.Single(all.OfType<FamilyInstance>(), i => i.OwnerViewId == sheet.Id && i.Name == "RaldeRio - Legenda typu - razítko");
            }
            // The last sheet created is left as the active view.
            Assert.Equal(sheets.Last().Id, saved.ActiveView.Id);

            // the filter and the columns are kept in the preferences
            var category = new XmlDocument();
            category.Load(Preferences);
            var node = (XmlElement)category.SelectSingleNode("Plugin/Categories/Category");
            // The operator is stored as Contains, not as the combo's display text "contains".
            Assert.Equal(new[] { "Doors", "True", "True", "Contains", "Dve" }, new[] { "Name", "Selected", "UseFiltering", "FilterOperator", "FilterValue" }.Select(node.GetAttribute));
            // Checked parameters are sorted by their Order attribute, which gives back the chosen
            // column order.
            Assert.Equal(new[] { "Height", "Type Mark", "Manufacturer" }, node.SelectNodes("Parameters/Parameter[@Checked='True']").Cast<XmlElement>().OrderBy(p => int.Parse(p.GetAttribute("Order"))).Select(p => p.GetAttribute("Name")));
        }

        [Fact]
        public void PreferencesAreReadBackAndReplacedWhenOfAnotherPluginOrVersion()
        {
            File.Delete(Preferences);
            // Create is never pressed, yet the second run reads back the Mark choice from the
            // first.
            Run(form => ChooseTypesAndColumns(form, "Mark"));
            Run(form => Assert.Equal(new[] { "Mark" }, form.SelectedParameters.Select(p => p.Name)));

            // One header names another plugin; the other names this plugin with version 0.9.
            foreach (var wrong in new[] { "Plugin=\"Other\" Version=\"1.0\"", "Plugin=\"RaldeRio - legend generator\" Version=\"0.9\"" })
            {
                // a rejected file is not read any further
                File.WriteAllText(Preferences, "<Plugin><Header " + wrong + " /></Plugin>");
                Run(form => Assert.Empty(form.SelectedParameters));
                // errors holds the messages of this run only.
                Assert.Contains(wrong.Contains("Other") ? "does not belong" : "another version", errors);
                // The file is rewritten with a Version="1.0" header; for the 0.9 file this shows
                // the old header was replaced.
                Assert.Contains("Version=\"1.0\"", File.ReadAllText(Preferences));
            }
        }

        [Fact]
        public void FilterOffersOperatorsByDataTypeAndChecksTheValue()
        {
            File.Delete(Preferences);
            Run(form =>
            {
                ChooseTypesAndColumns(form, "Height", "Type Mark");
                var operators = Find<ComboBox>(form, "cb_FilterOperator");
                Find<CheckBox>(form, "cbx_UseFiltering").Checked = true;
                // Filtering switched on before a filter parameter is picked does not validate.
                Assert.False(form.ValidateFilter(false));

                Choose(Find<ComboBox>(form, "cb_FilterBy"), "Type Mark");
                Assert.Equal(8, operators.Items.Count);
                Choose(Find<ComboBox>(form, "cb_FilterBy"), "Height");
                Assert.Equal(new[] { "equals", "does not equal", "is greater than", "is greater than or equal to", "is less than", "is less than or equal to" }, operators.Items.Cast<object>().Select(operators.GetItemText));
                Choose(operators, "is greater than");
                // "abc" is not a number, so validation fails and writes the message checked after
                // Run.
                form.FilterValue = "abc";
                Assert.False(form.ValidateFilter(true));
                form.FilterValue = "2,5";
                Assert.True(form.ValidateFilter(true));
                // the value is read the same on a system with a decimal comma
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("cs-CZ");
                try { Assert.True(form.ValidateFilter(true)); }
                finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }

                Find<CheckBox>(form, "cbx_GroupBy").Checked = true;
                // With grouping on but no group parameter, validation fails even though the filter
                // value is valid.
                Find<ComboBox>(form, "cb_GroupBy").SelectedIndex = -1;
                Assert.False(form.ValidateFilter(true));
            });
            Assert.Contains("The filter value must be a number.", errors);
            Assert.Contains("Choose the parameter to group by.", errors);
        }

        [Fact]
        public void GenerateWithoutFilteringTakesColumnsThatCannotFilter()
        {
            File.Delete(Preferences);
            Run(form =>
            {
                // Filtering stays off and Count is the only column; Create still makes two sheets.
                ChooseTypesAndColumns(form, "Count");
                Find<Button>(form, "btn_Create").PerformClick();
            });
            Assert.Equal(2, new FilteredElementCollector(Document).OfType<ViewSheet>().Count());
        }

        [Fact]
        public void GenerateIsRefusedWithoutColumnsTypeOrTitleBlock()
        {
            File.Delete(Preferences);
            Run(form =>
            {
                var create = Find<Button>(form, "btn_Create");
                // The three Create presses run with no column, then with no title block, then with
                // no type, which again reports no column.
                create.PerformClick();
                ChooseTypesAndColumns(form, "Height");
                Find<ComboBox>(form, "cb_TitleBlocks").SelectedIndex = -1;
                create.PerformClick();
                // without a chosen type the columns are not shown either
                Find<ListBox>(form, "listbox_SubCategory").ClearSelected();
                create.PerformClick();
            });
            // Each line's prefix up to ": " is cut off, so only the messages are compared, in
            // order.
            Assert.Equal(new[] { "Add at least one column to the schedule.", "Choose a title block.", "Add at least one column to the schedule." }, errors.Split('\n').Where(l => l.Length > 0).Select(l => l.Substring(l.IndexOf(": ") + 2)));
            // None of the three refusals made a sheet.
            Assert.Empty(new FilteredElementCollector(Document).OfType<ViewSheet>());
        }

        [Fact]
        public void FailingStepIsRolledBackAndListed()
        {
            File.Delete(Preferences);
            int views = 0;
            // the chosen title block is gone when the sheets are made, so each type's legend and schedule are removed
            Run(form =>
            {
                // Views are counted in the form's document before anything is generated.
                views = new FilteredElementCollector(form.Document).OfType<View>().Count();
                ChooseTypesAndColumns(form, "Height");
                Choose(Find<ComboBox>(form, "cb_TitleBlocks"), "A1");
                using (var transaction = new Transaction(form.Document, "Remove title block"))
                {
                    transaction.Start();
                    // The deletion happens after the combo was set, so the form still holds that
                    // choice when Create runs.
                    form.Document.Delete(new ElementId(21));
                    transaction.Commit();
                }
                Find<Button>(form, "btn_Create").PerformClick();
            });
            // Equal view counts show that every legend and schedule created was removed again.
            Assert.Equal(views, new FilteredElementCollector(Document).OfType<View>().Count());
            // The message counts both types and names the 750 x 2000 one.
            Assert.Contains("could not be generated for 2 type(s)", errors);
            Assert.Contains("750 x 2000", errors);
        }
    }
}
