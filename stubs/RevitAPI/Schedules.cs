// Stand-in for Autodesk Revit's API: creating schedules and setting them up (schedulable fields, fields,
// filters, sorting and grouping, grouped headers, text types). The schedule's rows are not computed.
// Schedulable fields of a category come from the parameters of its elements and their types and from
// the project parameters bound to it, plus Count.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ScheduleFilterType
    {
        Equal, NotEqual, GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual, Contains, NotContains, BeginsWith, NotBeginsWith, EndsWith, NotEndsWith, HasParameter
    }

    public enum ScheduleSortOrder { Ascending, Descending }

    public enum ScheduleHeadingOrientation { Horizontal, Vertical }

    public partial class SchedulableField
    {
        public SchedulableField(ScheduleFieldType fieldType, ElementId parameterId)
        {
            FieldType = fieldType;
            ParameterId = parameterId;
        }

        public ScheduleFieldType FieldType { get; private set; }
        public ElementId ParameterId { get; private set; }

        public string GetName(Document document)
        {
            if (FieldType == ScheduleFieldType.Count) return "Count";
            var definition = document.ParameterBindings.entries.Select(p => p.Key).Concat(document.elements.SelectMany(e => e.ownDefinitions)).FirstOrDefault(d => d.Id == ParameterId);
            return definition == null ? "" : definition.Name;
        }

        public override bool Equals(object obj) { var other = obj as SchedulableField; return !ReferenceEquals(other, null) && other.FieldType == FieldType && other.ParameterId == ParameterId; }
        public override int GetHashCode() { return ParameterId.IntegerValue ^ (int)FieldType; }

        public static bool operator ==(SchedulableField a, SchedulableField b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(SchedulableField a, SchedulableField b) { return !(a == b); }
    }

    public partial class ScheduleFilter
    {
        readonly object value;

        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType) { FieldId = fieldId; FilterType = filterType; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, string value) : this(fieldId, filterType) { this.value = value; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, int value) : this(fieldId, filterType) { this.value = value; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, double value) : this(fieldId, filterType) { this.value = value; }

        public ScheduleFieldId FieldId { get; private set; }
        public ScheduleFilterType FilterType { get; private set; }
        public bool IsStringValue { get { return value is string; } }
        public bool IsIntegerValue { get { return value is int; } }
        public bool IsDoubleValue { get { return value is double; } }

        /// <summary>
        /// A value of another type gives null here, and 0 in the two getters below; Revit throws
        /// InvalidOperationException instead.
        /// </summary>
        public string GetStringValue() { return value as string; }
        public int GetIntegerValue() { return value is int ? (int)value : 0; }
        public double GetDoubleValue() { return value is double ? (double)value : 0.0; }
    }

    public partial class ScheduleSortGroupField
    {
        public ScheduleSortGroupField(ScheduleFieldId fieldId) : this(fieldId, ScheduleSortOrder.Ascending) { }
        public ScheduleSortGroupField(ScheduleFieldId fieldId, ScheduleSortOrder sortOrder) { FieldId = fieldId; SortOrder = sortOrder; }

        public ScheduleFieldId FieldId { get; set; }
        public ScheduleSortOrder SortOrder { get; set; }
    }

    public partial class ScheduleField
    {
        /// <summary>Column widths in feet.</summary>
        public double GridColumnWidth { get; set; }
        public double SheetColumnWidth { get; set; }
        public ScheduleHeadingOrientation HeadingOrientation { get; set; }
        public bool IsHidden { get; set; }

        public SchedulableField GetSchedulableField() { return new SchedulableField(FieldType, ParameterId); }
    }

    public partial class ScheduleDefinition
    {
        internal ViewSchedule owner;
        List<ScheduleFilter> filters = new List<ScheduleFilter>();
        List<ScheduleSortGroupField> sortGroupFields = new List<ScheduleSortGroupField>();

        public bool IsItemized { get; set; } = true;
        public bool ShowGrandTotal { get; set; }
        public bool ShowGrandTotalCount { get; set; }
        public bool ShowGrandTotalTitle { get; set; }
        public string GrandTotalTitle { get; set; } = "Grand total";

        /// <summary>
        /// Offers only the parameters of elements already in the category, of their types and of
        /// project parameters bound to it, plus Count, so a category with no elements gives little
        /// more than Count; Revit also lists the category's built-in fields when no element exists.
        /// </summary>
        public IList<SchedulableField> GetSchedulableFields()
        {
            var document = owner.Document;
            var category = Category.GetCategory(document, CategoryId);
            var result = new List<SchedulableField>();
            var members = document.elements.Where(e => e.Category != null && e.Category.Id == CategoryId).ToList();
            var types = members.OfType<ElementType>().Concat(members.Select(e => document.GetElement(e.GetTypeId())).OfType<ElementType>()).Distinct();
            foreach (var element in members.Where(e => !(e is ElementType)))
                foreach (Parameter parameter in element.Parameters) result.Add(new SchedulableField(ScheduleFieldType.Instance, parameter.Id));
            foreach (var type in types)
                foreach (Parameter parameter in type.Parameters) result.Add(new SchedulableField(ScheduleFieldType.ElementType, parameter.Id));
            foreach (var pair in document.ParameterBindings.entries.Where(p => category != null && ((ElementBinding)p.Value).Categories.Contains(category)))
                result.Add(new SchedulableField(pair.Value is TypeBinding ? ScheduleFieldType.ElementType : ScheduleFieldType.Instance, pair.Key.Id));
            result.Add(new SchedulableField(ScheduleFieldType.Count, ElementId.InvalidElementId));
            return result.Distinct().ToList();
        }

        /// <summary>Adds the field as the last column, headed by its name.</summary>
        public ScheduleField AddField(SchedulableField schedulableField)
        {
            Change();
            var id = new ScheduleFieldId(fields.Count == 0 ? 0 : fields.Max(f => f.FieldId.IntegerValue) + 1);
            var field = new ScheduleField(this, id, schedulableField.FieldType, schedulableField.ParameterId) { ColumnHeading = schedulableField.GetName(owner.Document) };
            fields = fields.Concat(new[] { field }).ToList();
            return field;
        }

        public void SetFieldOrder(IList<ScheduleFieldId> fieldIds)
        {
            if (fieldIds.Count != fields.Count || fieldIds.Distinct().Count() != fields.Count || fieldIds.Any(id => !fields.Any(f => f.FieldId.Equals(id))))
                throw new Exceptions.ArgumentException("The field order must hold each field of the schedule once.");
            Change();
            fields = fieldIds.Select(GetField).ToList();
        }

        public void AddFilter(ScheduleFilter filter)
        {
            // This stub checks only that the field is in the schedule; Revit also rejects a filter
            // whose type or value does not suit the field.
            if (!fields.Any(f => f.FieldId.Equals(filter.FieldId))) throw new Exceptions.ArgumentException("The filter's field is not in the schedule.");
            Change();
            filters = filters.Concat(new[] { filter }).ToList();
        }

        public IList<ScheduleFilter> GetFilters() { return filters.ToList(); }

        public void AddSortGroupField(ScheduleSortGroupField sortGroupField)
        {
            if (!fields.Any(f => f.FieldId.Equals(sortGroupField.FieldId))) throw new Exceptions.ArgumentException("The sorting field is not in the schedule.");
            Change();
            sortGroupFields = sortGroupFields.Concat(new[] { sortGroupField }).ToList();
        }

        public IList<ScheduleSortGroupField> GetSortGroupFields() { return sortGroupFields.ToList(); }

        /// <summary>Records the schedule's state before a change (lists are replaced, never changed, so a rollback restores them).</summary>
        void Change()
        {
            if (owner != null) owner.Touch();
        }
    }

    public partial class ViewSchedule
    {
        List<KeyValuePair<int[], string>> headerGroups = new List<KeyValuePair<int[], string>>();
        ElementId titleTextTypeId = ElementId.InvalidElementId, headerTextTypeId = ElementId.InvalidElementId, bodyTextTypeId = ElementId.InvalidElementId;

        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId) { return CreateSchedule(document, categoryId, ElementId.InvalidElementId); }

        /// <summary>A new schedule of the category, without fields.</summary>
        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId, ElementId areaSchemeId)
        {
            var category = Category.GetCategory(document, categoryId);
            if (category == null) throw new Exceptions.ArgumentException("The category cannot be scheduled.");
            var schedule = document.Add(new ViewSchedule());
            schedule.Definition.CategoryId = categoryId;
            schedule.Definition.owner = schedule;
            schedule.Name = category.Name + " Schedule";
            return schedule;
        }

        public ElementId TitleTextTypeId { get { return titleTextTypeId; } set { titleTextTypeId = TextType(value); } }
        public ElementId HeaderTextTypeId { get { return headerTextTypeId; } set { headerTextTypeId = TextType(value); } }
        public ElementId BodyTextTypeId { get { return bodyTextTypeId; } set { bodyTextTypeId = TextType(value); } }

        ElementId TextType(ElementId id)
        {
            if (!(Document.GetElement(id) is TextNoteType)) throw new Exceptions.ArgumentException("The element is not a text type.");
            Touch();
            return id;
        }

        /// <summary>
        /// Whether the header cells from column left to right (of the visible columns) of the header row may get a common
        /// header: one header row (0), columns within the schedule, not crossing an existing group.
        /// </summary>
        public bool CanGroupHeaders(int top, int left, int bottom, int right)
        {
            // Only header row 0 and groups that overlap no existing group are allowed here; Revit
            // also lets a new group span whole existing groups, adding a header row above them.
            int columns = Definition.fields.Count(f => !f.IsHidden);
            return top == 0 && bottom == 0 && left >= 0 && left <= right && right < columns
                && !headerGroups.Any(g => left <= g.Key[1] && g.Key[0] <= right);
        }

        public void GroupHeaders(int top, int left, int bottom, int right, string caption)
        {
            if (!CanGroupHeaders(top, left, bottom, right)) throw new Exceptions.ArgumentException("The header cells cannot be grouped.");
            Touch();
            headerGroups = headerGroups.Concat(new[] { new KeyValuePair<int[], string>(new[] { left, right }, caption) }).ToList();
        }
    }
}
