// Stand-in for Autodesk Revit's API: views, sheets, viewports and schedules of the in-memory document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Autodesk.Revit.DB
{
    public partial class XYZ
    {
        public static readonly XYZ Zero = new XYZ(0, 0, 0);

        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static XYZ operator +(XYZ a, XYZ b) { return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static XYZ operator -(XYZ a, XYZ b) { return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static XYZ operator /(XYZ a, double d) { return new XYZ(a.X / d, a.Y / d, a.Z / d); }
        public static XYZ operator *(XYZ a, double d) { return new XYZ(a.X * d, a.Y * d, a.Z * d); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", X, Y, Z); }

        internal static XYZ Parse(string text)
        {
            var parts = text.Split(' ').Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(parts[0], parts[1], parts[2]);
        }
    }

    public partial class View : Element
    {
        internal ViewType viewType = ViewType.FloorPlan;
        int scale = 100;

        public ViewType ViewType { get { return viewType; } }

        public int Scale
        {
            get { return scale; }
            set { Touch(); scale = value; }
        }

        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_Views; } }

        /// <summary>Model views show the model's elements besides their own.</summary>
        internal bool ShowsModel
        {
            get { return new[] { ViewType.FloorPlan, ViewType.CeilingPlan, ViewType.Elevation, ViewType.Section, ViewType.ThreeD, ViewType.EngineeringPlan, ViewType.AreaPlan, ViewType.Detail }.Contains(viewType); }
        }

        internal override void ReadXml(XmlElement node)
        {
            viewType = Document.Parse(node, "viewType", viewType);
            if (node.HasAttribute("scale")) scale = int.Parse(node.GetAttribute("scale"));
        }

        internal override void WriteXml(XmlElement node)
        {
            node.SetAttribute("viewType", viewType.ToString());
            node.SetAttribute("scale", scale.ToString());
        }
    }

    public partial class ViewSheet : View
    {
        internal ViewSheet() { viewType = ViewType.DrawingSheet; }

        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_Sheets; } }

        /// <summary>The views placed on the sheet through viewports, in placement order.</summary>
        public ISet<ElementId> GetAllPlacedViews()
        {
            return new HashSet<ElementId>(Document.elements.OfType<Viewport>().Where(v => v.SheetId == Id).Select(v => v.ViewId));
        }
    }

    public partial class Viewport : Element
    {
        public ElementId SheetId { get; private set; }
        public ElementId ViewId { get; private set; }

        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_Viewports; } }

        internal override bool DependsOn(ElementId id) { return id == SheetId || id == ViewId; }

        public static bool CanAddViewToSheet(Document document, ElementId viewSheetId, ElementId viewId)
        {
            var view = document.GetElement(viewId) as View;
            if (!(document.GetElement(viewSheetId) is ViewSheet) || view == null || view is ViewSheet || view is ViewSchedule) return false;
            // a legend may stand on many sheets, any other view on one
            return view.ViewType == ViewType.Legend || !document.elements.OfType<Viewport>().Any(v => v.ViewId == viewId);
        }

        /// <summary>
        /// The point is discarded. Revit centres the new viewport on the sheet at that point, which
        /// this stub never records.
        /// </summary>
        public static Viewport Create(Document document, ElementId viewSheetId, ElementId viewId, XYZ point)
        {
            if (!CanAddViewToSheet(document, viewSheetId, viewId)) throw new Exceptions.ArgumentException("The view cannot be added to the sheet.");
            var viewport = document.Add(new Viewport { SheetId = viewSheetId, ViewId = viewId, ownerViewId = viewSheetId, Name = document.GetElement(viewId).Name });
            document.GetElement(viewSheetId).Touch();
            return viewport;
        }

        internal override void ReadXml(XmlElement node)
        {
            SheetId = Document.ParseId(node, "sheet");
            ViewId = Document.ParseId(node, "view");
            ownerViewId = SheetId;
        }

        internal override void WriteXml(XmlElement node)
        {
            node.SetAttribute("sheet", SheetId.ToString());
            node.SetAttribute("view", ViewId.ToString());
        }
    }

    public partial class ViewSchedule : View
    {
        internal ViewSchedule()
        {
            viewType = ViewType.Schedule;
            Definition = new ScheduleDefinition();
        }

        public ScheduleDefinition Definition { get; private set; }

        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_Schedules; } }

        internal override Element Snapshot()
        {
            var copy = (ViewSchedule)base.Snapshot();
            copy.Definition = Definition.Copy();
            return copy;
        }

        internal override void ReadXml(XmlElement node)
        {
            Definition.CategoryId = Document.ParseId(node, "scheduleCategory");
            foreach (XmlElement field in node.SelectNodes("Field"))
                Definition.fields.Add(new ScheduleField(Definition, new ScheduleFieldId(Definition.fields.Count), Document.Parse(field, "fieldType", ScheduleFieldType.Instance), Document.ParseId(field, "parameter")) { ColumnHeading = field.GetAttribute("heading"), IsHidden = field.GetAttribute("hidden") == "true" });
        }

        internal override void WriteXml(XmlElement node)
        {
            node.SetAttribute("scheduleCategory", Definition.CategoryId.ToString());
            foreach (var field in Definition.fields)
            {
                var child = node.OwnerDocument.CreateElement("Field");
                child.SetAttribute("fieldType", field.FieldType.ToString());
                child.SetAttribute("parameter", field.ParameterId.ToString());
                child.SetAttribute("heading", field.ColumnHeading);
                if (field.IsHidden) child.SetAttribute("hidden", "true");
                node.AppendChild(child);
            }
        }
    }

    public enum ScheduleFieldType { Instance, ElementType, Count, ViewBased, Formula, Percentage }

    public partial class ScheduleFieldId
    {
        public ScheduleFieldId(int id) { IntegerValue = id; }

        public int IntegerValue { get; private set; }

        public override bool Equals(object obj) { return obj is ScheduleFieldId && ((ScheduleFieldId)obj).IntegerValue == IntegerValue; }
        public override int GetHashCode() { return IntegerValue; }
    }

    public partial class ScheduleField
    {
        readonly ScheduleDefinition definition;

        internal ScheduleField(ScheduleDefinition definition, ScheduleFieldId id, ScheduleFieldType type, ElementId parameterId)
        {
            this.definition = definition;
            FieldId = id;
            FieldType = type;
            ParameterId = parameterId;
        }

        public ScheduleFieldId FieldId { get; private set; }
        public ScheduleFieldType FieldType { get; private set; }
        public ElementId ParameterId { get; private set; }
        public string ColumnHeading { get; set; }
    }

    public partial class ScheduleDefinition
    {
        internal List<ScheduleField> fields = new List<ScheduleField>();

        public ElementId CategoryId { get; internal set; }

        public IList<ScheduleFieldId> GetFieldOrder() { return fields.Select(f => f.FieldId).ToList(); }
        /// <summary>
        /// An id that is not in the definition makes LINQ's First throw an
        /// InvalidOperationException. Revit throws an ArgumentException for an invalid field id.
        /// </summary>
        public ScheduleField GetField(ScheduleFieldId fieldId) { return fields.First(f => f.FieldId.Equals(fieldId)); }

        internal ScheduleDefinition Copy()
        {
            var copy = (ScheduleDefinition)MemberwiseClone();
            copy.fields = fields.ToList();
            return copy;
        }
    }
}
