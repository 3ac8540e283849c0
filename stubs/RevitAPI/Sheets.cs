// Stand-in for Autodesk Revit's API: creating sheets (with their title block), the sheet outline, schedules
// placed on sheets, and the active view of the document in the UI.
using System.Linq;
using System.Xml;

namespace Autodesk.Revit.DB
{
    public partial class ViewSheet
    {
        /// <summary>A new sheet holding an instance of the title block type (none for InvalidElementId).</summary>
        public static ViewSheet Create(Document document, ElementId titleBlockTypeId)
        {
            var titleBlock = document.GetElement(titleBlockTypeId) as FamilySymbol;
            if (titleBlockTypeId != ElementId.InvalidElementId && (titleBlock == null || titleBlock.Category == null || titleBlock.Category.Id != new ElementId(BuiltInCategory.OST_TitleBlocks)))
                throw new Exceptions.ArgumentException("The type is not a title block type.");
            var sheet = document.Add(new ViewSheet());
            sheet.Name = "Unnamed";
            if (titleBlock != null)
            {
                var instance = new FamilyInstance { typeId = titleBlock.Id, category = titleBlock.Category, ownerViewId = sheet.Id, box = titleBlock.box };
                document.Add(instance);
                instance.Name = titleBlock.Name;
            }
            return sheet;
        }

        /// <summary>The sheet's extent in sheet coordinates (feet): that of its title block, else an A3 sheet.</summary>
        public BoundingBoxUV Outline
        {
            get
            {
                var titleBlock = Document.elements.OfType<FamilyInstance>().FirstOrDefault(i => i.OwnerViewId == Id && i.box != null);
                if (titleBlock == null) return new BoundingBoxUV(0, 0, 420 / 304.8, 297 / 304.8);
                return new BoundingBoxUV(titleBlock.box.Min.X, titleBlock.box.Min.Y, titleBlock.box.Max.X, titleBlock.box.Max.Y);
            }
        }
    }

    /// <summary>A schedule placed on a sheet (project file: schedule="id", view="sheet id", origin="x y z").</summary>
    public partial class ScheduleSheetInstance : Element
    {
        XYZ origin = XYZ.Zero;

        public ElementId ScheduleId { get; private set; }
        public XYZ Point { get { return origin; } }

        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_ScheduleGraphics; } }

        internal override bool DependsOn(ElementId id) { return id == ScheduleId || base.DependsOn(id); }

        public static ScheduleSheetInstance Create(Document document, ElementId viewSheetId, ElementId scheduleId, XYZ origin)
        {
            var schedule = document.GetElement(scheduleId) as ViewSchedule;
            if (!(document.GetElement(viewSheetId) is ViewSheet) || schedule == null) throw new Exceptions.ArgumentException("The schedule cannot be placed on the sheet.");
            var instance = document.Add(new ScheduleSheetInstance { ScheduleId = scheduleId, ownerViewId = viewSheetId, origin = origin });
            instance.Name = schedule.Name;
            return instance;
        }

        internal override void ReadXml(XmlElement node)
        {
            ScheduleId = Document.ParseId(node, "schedule");
            if (node.HasAttribute("origin")) origin = XYZ.Parse(node.GetAttribute("origin"));
        }

        internal override void WriteXml(XmlElement node)
        {
            node.SetAttribute("schedule", ScheduleId.ToString());
            node.SetAttribute("origin", origin.ToString());
        }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        /// <summary>The view shown to the user; it cannot change while a transaction is open.</summary>
        public DB.View ActiveView
        {
            get { return Document.ActiveView; }
            set
            {
                if (Document.IsModifiable) throw new Exceptions.InvalidOperationException("The active view cannot change while a transaction is open.");
                if (value == null || value.Document != Document) throw new Exceptions.ArgumentException("The view is not in this document.");
                Document.ActiveView = value;
            }
        }
    }
}
