// Stand-in for Autodesk Revit's API: the creation objects (Application.Create, Document.Create) and the
// document's categories (Document.Settings.Categories).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        internal Application() { }

        public CategorySet NewCategorySet() { return new CategorySet(); }
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) { return new InstanceBinding(categorySet); }
        public TypeBinding NewTypeBinding(CategorySet categorySet) { return new TypeBinding(categorySet); }
    }

    public partial class Document
    {
        readonly DB.Document document;

        internal Document(DB.Document document) { this.document = document; }

        /// <summary>
        /// Places an instance of the type at the point, hosted by the host element (deleted with it), on the level.
        /// The instance has the instance parameters of its family (those of the family's other instances), unset.
        /// </summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            // The level and structural type arguments are ignored, and the symbol need not be
            // active. Revit places the instance on the level and throws for a symbol that was not
            // activated.
            if (symbol == null || document.GetElement(symbol.Id) != symbol) throw new Exceptions.ArgumentException("The family symbol is not in the document.");
            var instance = new FamilyInstance();
            instance.typeId = symbol.Id;
            instance.category = symbol.Category;
            instance.hostId = host == null ? ElementId.InvalidElementId : host.Id;
            instance.box = new BoundingBoxXYZ { Min = location, Max = location };
            var sibling = document.elements.OfType<FamilyInstance>().FirstOrDefault(i => i.Symbol != null && i.Symbol.familyId == symbol.familyId);
            if (sibling != null) instance.ownDefinitions = sibling.ownDefinitions.ToList();
            document.Add(instance);
            instance.Name = symbol.Name;
            return instance;
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public Creation.Application Create { get { return new Creation.Application(); } }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public Creation.Document Create { get { return new Creation.Document(this); } }
        public Settings Settings { get { return new Settings(this); } }
    }

    public partial class Settings
    {
        internal Settings(Document document) { Categories = new Categories(); }

        public Categories Categories { get; private set; }
    }

    /// <summary>The categories of the document: each built-in category.</summary>
    public partial class Categories : IEnumerable
    {
        /// <summary>
        /// Every BuiltInCategory value except INVALID is listed, whatever the document holds.
        /// Revit's list has only the document's top-level categories.
        /// </summary>
        readonly List<Category> items = Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Where(c => c != BuiltInCategory.INVALID).Select(c => new Category(c)).ToList();

        public int Size { get { return items.Count; } }
        public Category get_Item(BuiltInCategory category) { return items.FirstOrDefault(c => c.Id.IntegerValue == (int)category); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class FamilyInstance
    {
        internal ElementId hostId = ElementId.InvalidElementId;

        public Element Host { get { return Document.GetElement(hostId); } }

        internal override bool DependsOn(ElementId id) { return id == hostId || base.DependsOn(id); }
    }
}
