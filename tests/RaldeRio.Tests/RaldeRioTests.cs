using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;
using RaldeRio;
using RaldeRio.Revit;
using Xunit;

namespace RaldeRio.Tests
{
    /// <summary>
    /// Gives the test a concrete instance on which to call OnStartup.
    /// </summary>
    public class TestApplication : RevitApplication
    {
    }

    public class RaldeRioTests
    {
        static Document Open() { return new Application().OpenDocumentFile("project.xml"); }

        /// <summary>
        /// Swaps Console.Error for a StringWriter while action runs, restores it even if action
        /// throws, and returns what was written.
        /// </summary>
        static string StandardError(Action action)
        {
            var previous = Console.Error;
            var writer = new StringWriter();
            Console.SetError(writer);
            try { action(); } finally { Console.SetError(previous); }
            return writer.ToString();
        }

        [Fact]
        public void StartupReadsCultureResourcesAndPaths()
        {
            const string settings = @"HKEY_CURRENT_USER\Software\RaldeRio RevitTools";
            // Lang under this key is read at startup; CurrentCulture is checked below.
            Registry.SetValue(settings, "Lang", "en-US");
            RevitApplication.ApplicationName = "RaldeRio.Tests";
            var application = new UIControlledApplication(new Application(), new AddInId(Guid.NewGuid()));
            new TestApplication().OnStartup(application);
            Assert.Equal("en-US", RevitApplication.CurrentCulture.Name);
            // The working folder is the folder of the test assembly.
            Assert.Equal(Path.GetDirectoryName(typeof(RaldeRioTests).Assembly.Location), RevitApplication.PluginWorkingFolder);
            Assert.Equal("Hello Revit", RevitApplication.GetResourceString("Greeting", "Revit"));
            // With true the first argument is a resource key, looked up and formatted with
            // "Revit"; with false it is the format itself, so {0} takes 50 and {{%}} prints {%}.
            Assert.Contains("Tools: Hello Revit", StandardError(() => RevitApplication.ShowMessage("Greeting", true, "Revit")));
            Assert.Contains("Tools: 50 {%}", StandardError(() => RevitApplication.ShowMessage("{0} {{%}}", false, "50")));

            // a missing key gives null, or the marker when there are values to format
            Assert.Null(RevitApplication.GetResourceString("Missing"));
            Assert.Equal("#Resouce(Missing)!", RevitApplication.GetResourceString("Missing", "x"));

            // the stored language wins over the keyboard layouts
            Registry.SetValue(settings, "Lang", "cs-CZ");
            Assert.True(RevitApplication.CzechKeyboardExistsInSystem());
            Registry.SetValue(settings, "Lang", "en-US");
            Assert.False(RevitApplication.CzechKeyboardExistsInSystem());
            // Removing Lang leaves no stored language for later runs.
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\RaldeRio RevitTools", true)) key.DeleteValue("Lang");

            // Without a localization manager every key gives the marker, even one that resolved
            // above.
            RevitApplication.LocalizationManager = null;
            Assert.Equal("#Resouce(Greeting)!", RevitApplication.GetResourceString("Greeting"));
        }

        [Fact]
        public void CommandCapturesActiveDocumentAndView()
        {
            var uiApplication = new UIApplication(new Application());
            uiApplication.OpenAndActivateDocument("project.xml");
            var command = new RevitCommand();
            string message = "";
            // Execute stores the document, the active view and a wrapped document on the command.
            command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
            Assert.Same(uiApplication.ActiveUIDocument.Document, command.Document);
            Assert.Equal("Level 1", command.ActiveView.Name);
            Assert.Single(command.ExtendedDocument.ViewSheets);
        }

        [Fact]
        public void RevitDocumentListsSheetsSchedulesLegendsAndParameters()
        {
            var document = new RevitDocument(Open());
            Assert.Equal(new[] { "A101" }, document.ViewSheets.Select(v => v.Name));
            Assert.Equal(new[] { "Door schedule" }, document.ViewSchedules.Select(v => v.Name));
            Assert.Equal(new[] { "Door legend" }, document.ViewLegends.Select(v => v.Name));
            var parameters = document.GetParameterInfos();
            // Scales is expected as an instance, non-shared parameter bound to Sheets, and
            // Approved as a type, shared parameter.
            Assert.Equal(new[] { "Scales", "Approved" }, parameters.Select(p => p.Name));
            Assert.True(parameters[0].IsInstance && !parameters[0].IsShared);
            Assert.Equal("Sheets", parameters[0].Categories.Single().Name);
            Assert.True(!parameters[1].IsInstance && parameters[1].IsShared);
            Assert.Equal("RaldeRio", parameters[1].Owner);
        }

        [Fact]
        public void ExtensionsFindReadAndChangeElements()
        {
            var document = Open();
            var legend = (View)document.GetElementByName(typeof(View), "Door legend");
            Assert.Equal(2, legend.Id.IntegerValue);
            // Name lookup is case-sensitive: lowercase "door legend" finds nothing.
            Assert.Null(document.GetElementByName(typeof(View), "door legend"));
            Assert.Equal("A101", document.GetElementByID(3).Name);
            Assert.Equal("Legend component", legend.SelectByBuiltInCategory(document, BuiltInCategory.OST_LegendComponents).Single().Name);

            var schedule = (ViewSchedule)document.GetElementByID(5);
            Assert.Equal("Type", schedule.FindSchedulableField(8).ColumnHeading);
            Assert.Null(schedule.FindSchedulableField(99));

            var symbol = document.GetElementByID(8);
            // Values come back as display text: a yes/no value as True and a length with its unit.
            Assert.Equal("True", symbol.LookupParameter("Approved").GetParameterValue());
            Assert.Equal("900 mm", symbol.LookupParameter("Width").GetParameterValue());
            Assert.Equal(new[] { "A3 sheet : A3" }, document.GetAllTitleBlocks().Select(s => s.FamilyName + " : " + s.Name));

            var textType = (TextNoteType)document.GetElementByID(9);
            using (var transaction = new Transaction(document, "Changes"))
            {
                transaction.Start();
                Assert.True(textType.SetFontSize(3.048));
                // The stored TEXT_SIZE reads 0.01, compared to six decimal places.
                Assert.Equal(0.01, textType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble(), 6);
                // After elements 4 and 1 are deleted, sheet 3 has no placed views.
                document.Delete(new ElementId(4));
                document.Delete(new ElementId(1));
                transaction.Commit();
            }
            Assert.Empty(((ViewSheet)document.GetElementByID(3)).GetAllPlacedViews());
            // The extension is called on a null TextNoteType and returns false.
            Assert.False(((TextNoteType)null).SetFontSize(1));
        }

        [Fact]
        public void DeleteAllExceptOneKeepsItAndElementsWithoutCategory()
        {
            var document = Open();
            var legend = (View)document.GetElementByID(2);
            using (var transaction = new Transaction(document, "Clean legend"))
            {
                transaction.Start();
                FilteredElementCollector collector = legend.SelectAll(document);
                // Element 10 is excluded from the set that DeleteAll then removes.
                collector.Exclude(new ElementId(10));
                collector.DeleteAll(document);
                transaction.Commit();
            }
            // Only these two elements remain in the legend after DeleteAll.
            Assert.Equal(new[] { "Legend component", "Detail group" }, legend.SelectAll(document).Select(e => e.Name));
        }

        [Fact]
        public void RemoveViewIfExistsDeletesTheRecordedView()
        {
            var document = Open();
            // Deleting view 2 also removes element 10 of that legend.
            Assert.True(new ViewCreationResult(document.GetElementByID(2) as View, CreationStatus.Success).RemoveViewIfExists(document));
            Assert.Null(document.GetElementByID(2));
            Assert.Null(document.GetElementByID(10));
        }

        [Fact]
        public void ConversionsGiveNullForTextThatDoesNotParse()
        {
            Assert.Equal(3, "3".ConvertToInt32());
            // Only whole-number text converts: "3.5" gives null.
            Assert.Null("3.5".ConvertToInt32());
            Assert.Null("x".ConvertToDouble());
            Assert.Null("x".ConvertToFloat());
            Assert.Null("x".ConvertToDecimal());
            Assert.Null("x".ConvertToDateTime());
            Assert.Null(((object)null).ConvertToString());
            // ConvertToString on null gives null, or an empty string when true is passed.
            Assert.Equal("", ((object)null).ConvertToString(true));
            // A single space is not empty; an empty string and null both are.
            Assert.True(" ".NotEmpty() && "".IsEmpty() && ((string)null).IsEmpty());
            Assert.Null(((int[])null).SetToList<int>());
            Assert.Equal(new[] { 1, 2 }, new[] { 1, 2 }.SetToList<int>());
        }
    }
}
