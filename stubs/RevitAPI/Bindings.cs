// Stand-in for Autodesk Revit's API: project parameter bindings (definitions bound to categories).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract partial class Binding
    {
    }

    public abstract partial class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories; }

        public CategorySet Categories { get; set; }
    }

    public partial class InstanceBinding : ElementBinding
    {
        public InstanceBinding() : base(new CategorySet()) { }
        public InstanceBinding(CategorySet categories) : base(categories) { }
    }

    public partial class TypeBinding : ElementBinding
    {
        public TypeBinding() : base(new CategorySet()) { }
        public TypeBinding(CategorySet categories) : base(categories) { }
    }

    public partial class DefinitionBindingMapIterator
    {
        readonly List<KeyValuePair<Definition, Binding>> entries;
        int index = -1;

        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> entries) { this.entries = entries.ToList(); }

        public void Reset() { index = -1; }
        public bool MoveNext() { return ++index < entries.Count; }
        public Definition Key { get { return entries[index].Key; } }
        public object Current { get { return entries[index].Value; } }
    }

    public partial class BindingMap
    {
        readonly Document document;
        internal List<KeyValuePair<Definition, Binding>> entries = new List<KeyValuePair<Definition, Binding>>();

        internal BindingMap(Document document) { this.document = document; }

        public int Size { get { return entries.Count; } }
        public bool IsEmpty { get { return entries.Count == 0; } }

        public bool Contains(Definition key) { return entries.Any(p => p.Key.Name == key.Name); }
        public Binding get_Item(Definition key) { return entries.Where(p => p.Key.Name == key.Name).Select(p => p.Value).FirstOrDefault(); }

        public bool Insert(Definition key, Binding item) { return Insert(key, item, key.ParameterGroup); }

        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            if (Contains(key)) return false;
            document.RequireTransaction();
            key.ParameterGroup = parameterGroup;
            if (key.Id == null) key.Id = document.NewId();
            entries.Add(new KeyValuePair<Definition, Binding>(key, item));
            return true;
        }

        public DefinitionBindingMapIterator ForwardIterator() { return new DefinitionBindingMapIterator(entries); }
    }
}
