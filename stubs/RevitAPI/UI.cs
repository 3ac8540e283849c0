// Stand-in for Autodesk Revit's UI API (RevitAPIUI.dll): add-in interfaces, command data, documents in the UI,
// ribbon items (kept, never drawn) and TaskDialog, which writes its title and text to standard error.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public partial class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }

        public UIApplication Application { get; private set; }
    }

    public partial class UIApplication
    {
        public UIApplication(Application application) { Application = application; }

        public Application Application { get; private set; }
        public UIDocument ActiveUIDocument { get; set; }

        public UIDocument OpenAndActivateDocument(string fileName)
        {
            return ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(fileName));
        }
    }

    public partial class UIDocument
    {
        public UIDocument(Document document) { Document = document; }

        public Document Document { get; private set; }
    }

    public partial class UIControlledApplication
    {
        readonly List<RibbonPanel> panels = new List<RibbonPanel>();
        readonly List<string> tabs = new List<string>();

        public UIControlledApplication(Application application, AddInId addInId)
        {
            ControlledApplication = new ControlledApplication(application);
            ActiveAddInId = addInId;
        }

        public ControlledApplication ControlledApplication { get; private set; }
        public AddInId ActiveAddInId { get; private set; }

        public List<RibbonPanel> GetRibbonPanels() { return panels.ToList(); }

        public void CreateRibbonTab(string tabName)
        {
            if (tabs.Contains(tabName)) throw new Exceptions.ArgumentException("A tab with this name already exists.");
            tabs.Add(tabName);
        }

        /// <summary>
        /// tabName is ignored and nothing is checked, so a panel can be made for a tab that was
        /// never created, or under a name already used. Revit throws an ArgumentException in both
        /// cases.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            var panel = new RibbonPanel { Name = panelName };
            panels.Add(panel);
            return panel;
        }
    }

    public enum ContextualHelpType { None, Url, ChmFile, ContextId }

    public partial class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType type, string path)
        {
            HelpType = type;
            HelpPath = path;
        }

        public ContextualHelpType HelpType { get; private set; }
        public string HelpPath { get; private set; }
    }

    public partial class RibbonItemData
    {
        public string Name { get; protected set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public ContextualHelp ContextualHelp { get; private set; }

        public void SetContextualHelp(ContextualHelp help) { ContextualHelp = help; }
    }

    public partial class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name;
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; private set; }
        public string ClassName { get; private set; }
        public System.Windows.Media.ImageSource LargeImage { get; set; }
        public System.Windows.Media.ImageSource Image { get; set; }
    }

    public partial class RibbonItem
    {
        internal RibbonItem(RibbonItemData data) { Data = data; }

        public RibbonItemData Data { get; private set; }
        public string Name { get { return Data.Name; } }
    }

    public partial class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data) { }
    }

    public partial class SplitButton : RibbonItem
    {
        internal SplitButton(RibbonItemData data) : base(data) { }

        public List<PushButton> Items { get; } = new List<PushButton>();

        public PushButton AddPushButton(PushButtonData data)
        {
            var button = new PushButton(data);
            Items.Add(button);
            return button;
        }
    }

    public partial class RibbonPanel
    {
        public string Name { get; internal set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();

        /// <summary>
        /// Only PushButtonData gives a typed item. Any other data gives a plain RibbonItem, whereas
        /// Revit returns the item type that matches the data, such as a SplitButton for split
        /// button data. Revit also refuses an item name already used in the panel; this stub does
        /// not check.
        /// </summary>
        public RibbonItem AddItem(RibbonItemData data)
        {
            var item = data is PushButtonData ? new PushButton((PushButtonData)data) : new RibbonItem(data);
            Items.Add(item);
            return item;
        }
    }

    public enum TaskDialogIcon { TaskDialogIconNone, TaskDialogIconWarning, TaskDialogIconError, TaskDialogIconInformation, TaskDialogIconShield }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }

    /// <summary>Writes the dialog to standard error and answers with its first button, so no run waits on it.</summary>
    public partial class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public bool TitleAutoPrefix { get; set; }
        public string MainInstruction { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }

        public TaskDialogResult Show()
        {
            // No window opens, and TitleAutoPrefix has no effect here, unlike Revit, which
            // prefixes the title with the add-in's name when it is set.
            Console.Error.WriteLine("[TaskDialog] " + Title + ": " + MainInstruction);
            // The buttons alone fix the answer: Ok, or no buttons at all, gives Ok; otherwise Yes
            // gives Yes; otherwise Close. So No | Cancel gives Close, where Revit would return the
            // user's choice.
            if (CommonButtons.HasFlag(TaskDialogCommonButtons.Ok) || CommonButtons == TaskDialogCommonButtons.None) return TaskDialogResult.Ok;
            return CommonButtons.HasFlag(TaskDialogCommonButtons.Yes) ? TaskDialogResult.Yes : TaskDialogResult.Close;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) { return new TaskDialog(title) { MainInstruction = mainInstruction }.Show(); }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) { return new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show(); }
    }
}
