// Stand-in for Autodesk Revit's API: element ids, categories, elements and their parameters on the in-memory document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public partial class ElementId : IComparable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1);

        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory category) : this((int)category) { }
        public ElementId(BuiltInParameter parameter) : this((int)parameter) { }

        public int IntegerValue { get; private set; }

        public override bool Equals(object obj) { return obj is ElementId && ((ElementId)obj).IntegerValue == IntegerValue; }
        public override int GetHashCode() { return IntegerValue; }
        public override string ToString() { return IntegerValue.ToString(); }
        public int CompareTo(ElementId other) { return IntegerValue.CompareTo(other.IntegerValue); }

        public static bool operator ==(ElementId a, ElementId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
    }

    public partial class Category
    {
        /// <summary>
        /// The name is the enum name without its OST_ prefix, split before each capital that
        /// follows a lower-case letter, so OST_GenericModel gives Generic Model. Revit's category
        /// names come from its own language-dependent data and can differ, as with Generic Models.
        /// </summary>
        internal Category(BuiltInCategory category)
        {
            Id = new ElementId(category);
            // OST_TitleBlocks is named "Title Blocks"
            Name = Regex.Replace(category.ToString().Substring(4), "(?<=[a-z])(?=[A-Z])", " ");
        }

        public ElementId Id { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// The document is not consulted: every defined BuiltInCategory value gives a new Category
        /// and every other id gives null. Revit looks the id up among the document's categories, so
        /// it also finds subcategories and custom ones.
        /// </summary>
        public static Category GetCategory(Document document, ElementId id) { return Enum.IsDefined(typeof(BuiltInCategory), id.IntegerValue) ? new Category((BuiltInCategory)id.IntegerValue) : null; }

        public override bool Equals(object obj) { return obj is Category && ((Category)obj).Id == Id; }
        public override int GetHashCode() { return Id.IntegerValue; }
    }

    public partial class CategorySet : IEnumerable
    {
        readonly List<Category> items = new List<Category>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Insert(Category category) { if (Contains(category)) return false; items.Add(category); return true; }
        public bool Contains(Category category) { return items.Contains(category); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class ElementSet : IEnumerable
    {
        readonly List<Element> items = new List<Element>();

        public int Size { get { return items.Count; } }
        /// <summary>
        /// Duplicates are added and true is always returned. Revit's ElementSet returns false for
        /// an element it already holds.
        /// </summary>
        public bool Insert(Element element) { items.Add(element); return true; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class ParameterSet : IEnumerable
    {
        readonly List<Parameter> items;

        internal ParameterSet(IEnumerable<Parameter> parameters) { items = parameters.ToList(); }
        public int Size { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class ChangeType
    {
        internal ChangeType() { }
    }

    public partial class Element
    {
        string name = "";
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        internal List<InternalDefinition> ownDefinitions = new List<InternalDefinition>();
        internal Category category;
        internal ElementId typeId = ElementId.InvalidElementId;
        internal ElementId ownerViewId = ElementId.InvalidElementId;

        protected Element()
        {
            if (DefaultCategory != BuiltInCategory.INVALID) category = new Category(DefaultCategory);
        }

        public ElementId Id { get; internal set; }
        public Document Document { get; internal set; }
        public Category Category { get { return category; } }
        public ElementId OwnerViewId { get { return ownerViewId; } }

        public virtual string Name
        {
            get { return name; }
            set { Touch(); name = value; }
        }

        public ElementId GetTypeId() { return typeId; }

        public ParameterSet Parameters { get { return new ParameterSet(AllParameters()); } }

        public Parameter get_Parameter(BuiltInParameter parameter) { return AllParameters().FirstOrDefault(p => p.Definition is InternalDefinition && ((InternalDefinition)p.Definition).BuiltInParameter == parameter); }
        public Parameter get_Parameter(string name) { return LookupParameter(name); }
        public Parameter LookupParameter(string name) { return AllParameters().FirstOrDefault(p => p.Definition.Name == name); }

        public static ChangeType GetChangeTypeAny() { return new ChangeType(); }

        IEnumerable<Parameter> AllParameters()
        {
            foreach (var definition in ownDefinitions) yield return new Parameter(this, definition, false);
            if (Document == null || category == null) yield break;
            bool isType = this is ElementType;
            foreach (var pair in Document.ParameterBindings.entries)
            {
                if ((pair.Value is TypeBinding) == isType && ((ElementBinding)pair.Value).Categories.Contains(category))
                    yield return new Parameter(this, pair.Key, true);
            }
        }

        /// <summary>Records the element's state in the open transaction before a change; outside a transaction Revit refuses changes.</summary>
        internal void Touch()
        {
            if (Document != null) Document.Touch(this);
        }

        internal virtual Element Snapshot()
        {
            var copy = (Element)MemberwiseClone();
            copy.values = new Dictionary<string, object>(values);
            return copy;
        }

        internal virtual BuiltInCategory DefaultCategory { get { return BuiltInCategory.INVALID; } }

        /// <summary>Whether deleting the given element deletes this one.</summary>
        internal virtual bool DependsOn(ElementId id) { return ownerViewId == id || typeId == id; }

        internal void ReadBase(System.Xml.XmlElement node)
        {
            name = node.GetAttribute("name");
            var builtIn = Document.Parse(node, "category", DefaultCategory);
            category = builtIn == BuiltInCategory.INVALID ? null : new Category(builtIn);
            typeId = Document.ParseId(node, "type");
            ownerViewId = Document.ParseId(node, "view");
            ReadGeometry(node);
        }

        /// <summary>Reads class-specific attributes of the project file.</summary>
        internal virtual void ReadXml(System.Xml.XmlElement node) { }
        internal virtual void WriteXml(System.Xml.XmlElement node) { }
    }

    public partial class ElementType : Element
    {
        /// <summary>
        /// This is always empty unless a subclass overrides it, whereas Revit gives the name of the
        /// family the type belongs to.
        /// </summary>
        public virtual string FamilyName { get { return ""; } }
    }

    public partial class Parameter
    {
        readonly Element element;
        readonly bool bound;

        internal Parameter(Element element, Definition definition, bool bound)
        {
            this.element = element;
            this.bound = bound;
            Definition = definition;
        }

        public Definition Definition { get; private set; }
        public Element Element { get { return element; } }
        public ElementId Id { get { return Definition.Id; } }
        public bool IsShared { get { return Definition is ExternalDefinition; } }
        public bool IsReadOnly { get { return !bound && ((InternalDefinition)Definition).readOnly; } }
        public StorageType StorageType { get { return Definition.StorageType; } }
        public bool HasValue { get { return element.values.ContainsKey(Definition.Name); } }

        object Value { get { object v; return element.values.TryGetValue(Definition.Name, out v) ? v : null; } }

        public string AsString() { return StorageType == StorageType.String ? (string)Value : null; }
        public int AsInteger() { return StorageType == StorageType.Integer && Value != null ? (int)Value : 0; }
        public double AsDouble() { return StorageType == StorageType.Double && Value != null ? (double)Value : 0.0; }
        public ElementId AsElementId() { return StorageType == StorageType.ElementId && Value != null ? (ElementId)Value : ElementId.InvalidElementId; }

        /// <summary>The value as the user sees it: lengths in millimetres, Yes/No as text.</summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    // Lengths always show in millimetres (feet times 304.8, so 0.5 gives 152.4
                    // mm), and other doubles show as bare numbers with up to two decimals. Revit
                    // formats them by the document's unit settings.
                    return Definition.ParameterType == ParameterType.Length
                        ? (AsDouble() * 304.8).ToString("0.##", CultureInfo.CurrentCulture) + " mm"
                        : AsDouble().ToString("0.##", CultureInfo.CurrentCulture);
                case StorageType.Integer:
                    return Definition.ParameterType == ParameterType.YesNo ? (AsInteger() != 0 ? "Yes" : "No") : AsInteger().ToString();
                case StorageType.ElementId:
                    var target = element.Document.GetElement(AsElementId());
                    return target == null ? null : target.Name;
                default:
                    return AsString();
            }
        }

        public bool Set(string value) { return SetValue(StorageType.String, value); }
        public bool Set(int value) { return StorageType == StorageType.Double ? SetValue(StorageType.Double, (double)value) : SetValue(StorageType.Integer, value); }
        public bool Set(double value) { return SetValue(StorageType.Double, value); }
        public bool Set(ElementId value) { return SetValue(StorageType.ElementId, value); }

        bool SetValue(StorageType storage, object value)
        {
            if (IsReadOnly || StorageType != storage) return false;
            element.Touch();
            element.values[Definition.Name] = value;
            return true;
        }
    }

    public abstract partial class Definition
    {
        public string Name { get; internal set; }
        public ParameterType ParameterType { get; internal set; }
        public BuiltInParameterGroup ParameterGroup { get; internal set; }
        internal ElementId Id { get; set; }

        internal StorageType StorageType
        {
            get
            {
                switch (ParameterType)
                {
                    case ParameterType.Integer:
                    case ParameterType.YesNo: return StorageType.Integer;
                    case ParameterType.Number:
                    case ParameterType.Length:
                    case ParameterType.Area:
                    case ParameterType.Volume:
                    case ParameterType.Angle:
                    case ParameterType.Currency: return StorageType.Double;
                    case ParameterType.Material:
                    case ParameterType.FamilyType: return StorageType.ElementId;
                    default: return StorageType.String;
                }
            }
        }
    }

    public partial class InternalDefinition : Definition
    {
        internal bool readOnly;

        public BuiltInParameter BuiltInParameter { get; internal set; }
    }

    public partial class ExternalDefinition : Definition
    {
        public Guid GUID { get; internal set; }
        public DefinitionGroup OwnerGroup { get; internal set; }
        public bool Visible { get; internal set; }
        public string Description { get; internal set; }
    }

    public partial class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; }

        public string Name { get; private set; }
    }
}
