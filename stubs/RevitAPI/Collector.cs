// Stand-in for Autodesk Revit's API: element filters and the collector, which narrows itself in place as Revit's does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract partial class ElementFilter
    {
        protected ElementFilter(bool inverted) { Inverted = inverted; }

        public bool Inverted { get; private set; }

        public bool PassesFilter(Element element) { return Passes(element) != Inverted; }
        public bool PassesFilter(Document document, ElementId id) { var element = document.GetElement(id); return element != null && PassesFilter(element); }

        internal abstract bool Passes(Element element);
    }

    public partial class ElementCategoryFilter : ElementFilter
    {
        readonly ElementId categoryId;

        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId(category), false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) : base(inverted) { this.categoryId = categoryId; }

        internal override bool Passes(Element element) { return element.Category != null && element.Category.Id == categoryId; }
    }

    public partial class ElementClassFilter : ElementFilter
    {
        readonly Type type;

        public ElementClassFilter(Type type) : base(false) { this.type = type; }

        internal override bool Passes(Element element) { return type.IsInstanceOfType(element); }
    }

    public partial class FilteredElementCollector : IEnumerable<Element>
    {
        readonly Document document;
        List<Element> elements;

        public FilteredElementCollector(Document document) { this.document = document; elements = document.elements.ToList(); }

        /// <summary>Elements that the view shows: those it owns, and in model views the model elements.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            this.document = document;
            var view = (View)document.GetElement(viewId);
            // Unlike Revit, which tests each element's actual visibility in the view, this stub
            // looks only at ownership: every categorized model element counts as shown in any view
            // whose ShowsModel is true.
            elements = document.elements.Where(e => e.OwnerViewId == viewId || (view.ShowsModel && e.OwnerViewId == ElementId.InvalidElementId && !(e is ElementType) && !(e is View) && e.Category != null)).ToList();
        }

        public FilteredElementCollector WherePasses(ElementFilter filter) { elements = elements.Where(filter.PassesFilter).ToList(); return this; }
        public FilteredElementCollector OfClass(Type type) { return WherePasses(new ElementClassFilter(type)); }
        public FilteredElementCollector OfCategory(BuiltInCategory category) { return WherePasses(new ElementCategoryFilter(category)); }
        public FilteredElementCollector OfCategoryId(ElementId categoryId) { return WherePasses(new ElementCategoryFilter(categoryId)); }
        public FilteredElementCollector Excluding(ICollection<ElementId> ids) { elements = elements.Where(e => !ids.Contains(e.Id)).ToList(); return this; }

        public IList<Element> ToElements() { return elements.ToList(); }

        /// <summary>As in Revit, the iteration cannot go on once elements were created or deleted in the document.</summary>
        public IEnumerator<Element> GetEnumerator()
        {
            int changes = document.changes;
            foreach (var element in elements)
            {
                if (document.changes != changes) throw new Exceptions.InvalidOperationException("The document's elements changed during the iteration.");
                yield return element;
            }
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
