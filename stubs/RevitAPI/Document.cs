// Stand-in for Autodesk Revit's API: the in-memory project document, its transactions and its project file.
//
// Project file format (XML):
//   <RevitProject activeView="11">
//     <ProjectParameter name="Scales" type="Text" group="PG_TEXT" binding="Instance" categories="OST_Sheets" />
//       (optional guid="..." owner="group name" visible="false" make it a shared parameter)
//     <Element id="10" class="ViewSheet" name="A101">
//       <Parameter name="Scales" value="" />                        value of a bound project parameter
//       <Parameter name="Width" type="Length" value="0.5" />        own parameter (builtin="TEXT_SIZE", readonly="true")
//     </Element>
//     <Element id="11" class="View" name="Level 1" viewType="FloorPlan" scale="100" />
//     <Element id="12" class="Viewport" sheet="10" view="11" />
//   </RevitProject>
// Every element takes id, class (a class of Autodesk.Revit.DB), name, and optionally category (OST_...),
// type (type element id) and view (owner view id); classes add their own attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        static int untitled = 0;
        internal readonly List<Element> elements = new List<Element>();
        readonly Dictionary<string, InternalDefinition> ownDefinitions = new Dictionary<string, InternalDefinition>();
        int nextId = 1;
        internal Transaction activeTransaction;
        internal int changes;

        internal Document(ApplicationServices.Application application)
        {
            Application = application;
            ParameterBindings = new BindingMap(this);
            Title = "Project" + (untitled + 1);
            PathName = "";
        }

        public ApplicationServices.Application Application { get; private set; }
        public BindingMap ParameterBindings { get; private set; }
        public string PathName { get; private set; }
        public string Title { get; private set; }
        public bool IsModifiable { get { return activeTransaction != null; } }
        public View ActiveView { get; internal set; }

        public Element GetElement(ElementId id) { return id == null ? null : elements.FirstOrDefault(e => e.Id == id); }

        public ICollection<ElementId> Delete(ElementId id)
        {
            var element = GetElement(id);
            if (element == null) throw new Exceptions.ArgumentException("The element does not exist in the document.");
            RequireTransaction();
            var deleted = new List<ElementId>();
            Remove(element, deleted);
            return deleted;
        }

        void Remove(Element element, List<ElementId> deleted)
        {
            if (!elements.Contains(element)) return;
            activeTransaction.Deleted(element);
            elements.Remove(element);
            changes++;
            deleted.Add(element.Id);
            // elements hosted by, owned by or placing the deleted one go with it
            foreach (var dependent in elements.Where(e => e.DependsOn(element.Id)).ToList()) Remove(dependent, deleted);
        }

        /// <summary>
        /// Nothing is recalculated here. Only the open transaction is required, which Revit also
        /// demands.
        /// </summary>
        public void Regenerate() { RequireTransaction(); }

        /// <summary>
        /// For a document that was never saved, PathName is empty and XmlDocument.Save throws
        /// ArgumentException. Revit instead throws its InvalidOperationException for a document not
        /// yet saved to a file.
        /// </summary>
        public void Save() { Write(PathName); }

        /// <summary>
        /// An existing file is overwritten here, while Revit's SaveAs without options throws
        /// FileArgumentAlreadyExistsException for it.
        /// </summary>
        public void SaveAs(string filepath)
        {
            Application.OnSavingAs(this, filepath);
            Write(filepath);
            PathName = Path.GetFullPath(filepath);
            Title = Path.GetFileNameWithoutExtension(filepath);
        }

        internal void SetNextId(Document template)
        {
            nextId = template.nextId;
            untitled++;
        }

        internal ElementId NewId() { return new ElementId(nextId++); }

        internal void RequireTransaction()
        {
            if (activeTransaction == null) throw new ModificationOutsideTransactionException();
        }

        /// <summary>Adds an element created by the API: only inside a transaction.</summary>
        internal T Add<T>(T element) where T : Element
        {
            RequireTransaction();
            element.Id = NewId();
            element.Document = this;
            elements.Add(element);
            changes++;
            activeTransaction.Created(element);
            return element;
        }

        internal void Touch(Element element)
        {
            if (!elements.Contains(element)) return;
            RequireTransaction();
            activeTransaction.Modified(element);
        }

        internal InternalDefinition OwnDefinition(string name, ParameterType type, BuiltInParameter builtIn, bool readOnly)
        {
            InternalDefinition definition;
            if (!ownDefinitions.TryGetValue(name, out definition))
            {
                definition = new InternalDefinition { Name = name, ParameterType = type, ParameterGroup = BuiltInParameterGroup.PG_DATA, BuiltInParameter = builtIn, readOnly = readOnly };
                definition.Id = builtIn != BuiltInParameter.INVALID ? new ElementId(builtIn) : NewId();
                ownDefinitions[name] = definition;
            }
            return definition;
        }

        #region Project file

        internal static Document Read(ApplicationServices.Application application, string path)
        {
            var xml = new XmlDocument();
            xml.Load(path);
            var document = new Document(application);
            var root = xml.DocumentElement;
            document.nextId = root.SelectNodes("//@id").Cast<XmlAttribute>().Select(a => int.Parse(a.Value)).DefaultIfEmpty(0).Max() + 1;
            foreach (XmlElement node in root.SelectNodes("ProjectParameter"))
            {
                Definition definition;
                var type = Parse(node, "type", ParameterType.Text);
                if (node.HasAttribute("guid"))
                    definition = new ExternalDefinition { GUID = new Guid(node.GetAttribute("guid")), OwnerGroup = new DefinitionGroup(node.GetAttribute("owner")), Visible = node.GetAttribute("visible") != "false" };
                else
                    definition = new InternalDefinition();
                definition.Name = node.GetAttribute("name");
                definition.ParameterType = type;
                definition.ParameterGroup = Parse(node, "group", BuiltInParameterGroup.PG_DATA);
                definition.Id = node.HasAttribute("id") ? new ElementId(int.Parse(node.GetAttribute("id"))) : document.NewId();
                var categories = new CategorySet();
                foreach (var name in node.GetAttribute("categories").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    categories.Insert(new Category((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), name)));
                Binding binding = node.GetAttribute("binding") == "Type" ? (Binding)new TypeBinding(categories) : new InstanceBinding(categories);
                document.ParameterBindings.entries.Add(new KeyValuePair<Definition, Binding>(definition, binding));
            }
            foreach (XmlElement node in root.SelectNodes("Element"))
            {
                var type = typeof(Element).Assembly.GetType("Autodesk.Revit.DB." + node.GetAttribute("class"), true);
                var element = (Element)Activator.CreateInstance(type, true);
                element.Id = new ElementId(int.Parse(node.GetAttribute("id")));
                element.Document = document;
                element.ReadBase(node);
                foreach (XmlElement parameter in node.SelectNodes("Parameter"))
                {
                    var name = parameter.GetAttribute("name");
                    var definition = document.ParameterBindings.entries.Select(p => p.Key).FirstOrDefault(d => d.Name == name);
                    if (definition == null)
                    {
                        definition = document.OwnDefinition(name, Parse(parameter, "type", ParameterType.Text), Parse(parameter, "builtin", BuiltInParameter.INVALID), parameter.GetAttribute("readonly") == "true");
                        element.ownDefinitions.Add((InternalDefinition)definition);
                    }
                    if (parameter.HasAttribute("value")) element.values[name] = ParseValue(definition.StorageType, parameter.GetAttribute("value"));
                }
                element.ReadXml(node);
                document.elements.Add(element);
            }
            document.ActiveView = (View)document.GetElement(ParseId(root, "activeView")) ?? document.elements.OfType<View>().FirstOrDefault();
            document.PathName = Path.GetFullPath(path);
            document.Title = Path.GetFileNameWithoutExtension(path);
            return document;
        }

        void Write(string path)
        {
            var xml = new XmlDocument();
            var root = xml.CreateElement("RevitProject");
            xml.AppendChild(root);
            if (ActiveView != null) root.SetAttribute("activeView", ActiveView.Id.ToString());
            foreach (var pair in ParameterBindings.entries)
            {
                var node = xml.CreateElement("ProjectParameter");
                node.SetAttribute("name", pair.Key.Name);
                node.SetAttribute("id", pair.Key.Id.ToString());
                node.SetAttribute("type", pair.Key.ParameterType.ToString());
                node.SetAttribute("group", pair.Key.ParameterGroup.ToString());
                node.SetAttribute("binding", pair.Value is TypeBinding ? "Type" : "Instance");
                node.SetAttribute("categories", string.Join(",", ((ElementBinding)pair.Value).Categories.Cast<Category>().Select(c => ((BuiltInCategory)c.Id.IntegerValue).ToString())));
                var external = pair.Key as ExternalDefinition;
                if (external != null)
                {
                    node.SetAttribute("guid", external.GUID.ToString());
                    node.SetAttribute("owner", external.OwnerGroup.Name);
                    node.SetAttribute("visible", external.Visible ? "true" : "false");
                }
                root.AppendChild(node);
            }
            foreach (var element in elements)
            {
                var node = xml.CreateElement("Element");
                node.SetAttribute("id", element.Id.ToString());
                node.SetAttribute("class", element.GetType().Name);
                node.SetAttribute("name", element.Name);
                if (element.Category != null) node.SetAttribute("category", ((BuiltInCategory)element.Category.Id.IntegerValue).ToString());
                if (element.GetTypeId() != ElementId.InvalidElementId) node.SetAttribute("type", element.GetTypeId().ToString());
                if (element.OwnerViewId != ElementId.InvalidElementId) node.SetAttribute("view", element.OwnerViewId.ToString());
                element.WriteXml(node);
                element.WriteGeometry(node);
                foreach (Parameter parameter in element.Parameters)
                {
                    var child = xml.CreateElement("Parameter");
                    child.SetAttribute("name", parameter.Definition.Name);
                    var own = element.ownDefinitions.Contains(parameter.Definition);
                    if (own) child.SetAttribute("type", parameter.Definition.ParameterType.ToString());
                    if (own && ((InternalDefinition)parameter.Definition).BuiltInParameter != BuiltInParameter.INVALID) child.SetAttribute("builtin", ((InternalDefinition)parameter.Definition).BuiltInParameter.ToString());
                    if (parameter.IsReadOnly) child.SetAttribute("readonly", "true");
                    if (parameter.HasValue) child.SetAttribute("value", FormatValue(element.values[parameter.Definition.Name]));
                    node.AppendChild(child);
                }
                root.AppendChild(node);
            }
            xml.Save(path);
        }

        internal static T Parse<T>(XmlElement node, string attribute, T fallback) where T : struct
        {
            return node.HasAttribute(attribute) ? (T)Enum.Parse(typeof(T), node.GetAttribute(attribute)) : fallback;
        }

        internal static ElementId ParseId(XmlElement node, string attribute)
        {
            return node.HasAttribute(attribute) ? new ElementId(int.Parse(node.GetAttribute(attribute))) : ElementId.InvalidElementId;
        }

        static object ParseValue(StorageType storage, string text)
        {
            switch (storage)
            {
                case StorageType.Integer: return int.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.Double: return double.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.ElementId: return new ElementId(int.Parse(text, CultureInfo.InvariantCulture));
                default: return text;
            }
        }

        static string FormatValue(object value)
        {
            return value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        #endregion
    }

    public partial class Transaction : IDisposable
    {
        readonly Document document;
        readonly List<Element> created = new List<Element>();
        readonly List<Element> deleted = new List<Element>();
        readonly Dictionary<Element, Element> modified = new Dictionary<Element, Element>();
        List<KeyValuePair<Definition, Binding>> bindings;
        TransactionStatus status = TransactionStatus.Uninitialized;
        string name;

        public Transaction(Document document) { this.document = document; }
        public Transaction(Document document, string name) : this(document) { this.name = name; }

        public string GetName() { return name; }

        public TransactionStatus Start(string name) { this.name = name; return Start(); }

        public TransactionStatus Start()
        {
            if (document.activeTransaction != null) throw new Exceptions.InvalidOperationException("Another transaction is already started.");
            if (string.IsNullOrEmpty(name)) throw new Exceptions.InvalidOperationException("The transaction has no name.");
            document.activeTransaction = this;
            bindings = document.ParameterBindings.entries.ToList();
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            UpdaterRegistry.Run(document, created.Select(e => e.Id).ToList(), modified.Keys.Where(e => document.elements.Contains(e)).Select(e => e.Id).ToList());
            document.activeTransaction = null;
            return status = TransactionStatus.Committed;
        }

        /// <summary>Removes what the transaction created, restores what it deleted and changed.</summary>
        public TransactionStatus RollBack()
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            foreach (var element in created) document.elements.Remove(element);
            document.elements.AddRange(deleted.Where(e => !created.Contains(e)));
            foreach (var pair in modified)
            {
                for (var type = pair.Key.GetType(); type != null; type = type.BaseType)
                    foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        field.SetValue(pair.Key, field.GetValue(pair.Value));
            }
            document.elements.Sort((a, b) => a.Id.CompareTo(b.Id));
            document.changes++;
            document.ParameterBindings.entries = bindings;
            document.activeTransaction = null;
            return status = TransactionStatus.RolledBack;
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }

        internal void Created(Element element) { created.Add(element); }
        internal void Deleted(Element element) { deleted.Add(element); }

        internal void Modified(Element element)
        {
            if (!created.Contains(element) && !modified.ContainsKey(element)) modified[element] = element.Snapshot();
        }
    }
}
