// Stand-in for Autodesk Revit's API: families, their types and instances, levels, walls and text types.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Autodesk.Revit.DB
{
    public partial class Family : Element
    {
        public ISet<ElementId> GetFamilySymbolIds()
        {
            return new HashSet<ElementId>(Document.elements.OfType<FamilySymbol>().Where(s => s.familyId == Id).Select(s => s.Id));
        }
    }

    public partial class FamilySymbol : ElementType
    {
        internal ElementId familyId = ElementId.InvalidElementId;

        public Family Family { get { return Document.GetElement(familyId) as Family; } }
        public override string FamilyName { get { return Family == null ? "" : Family.Name; } }

        internal override bool DependsOn(ElementId id) { return id == familyId || base.DependsOn(id); }

        internal override void ReadXml(XmlElement node)
        {
            familyId = Document.ParseId(node, "family");
            var family = Family;
            if (family != null && category == null) category = family.category;
        }

        internal override void WriteXml(XmlElement node) { node.SetAttribute("family", familyId.ToString()); }
    }

    public partial class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get { return Document.GetElement(typeId) as FamilySymbol; } }
    }

    public partial class Level : Element
    {
        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_Levels; } }
    }

    public partial class Wall : Element
    {
        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_Walls; } }
    }

    public partial class TextNoteType : ElementType
    {
        internal override BuiltInCategory DefaultCategory { get { return BuiltInCategory.OST_TextNotes; } }
    }
}
