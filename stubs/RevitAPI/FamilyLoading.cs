// Stand-in for Autodesk Revit's API: loading a family file (.rfa) into the project.
// A family file is an XML file in the project file format (see the header of Document.cs) holding one Family
// element and its FamilySymbol types, e.g.
//   <RevitProject>
//     <Element id="1" class="Family" name="A42" category="OST_Furniture" />
//     <Element id="2" class="FamilySymbol" name="A42" family="1" />
//   </RevitProject>
// As in Revit, the loaded family is named after the file (A42.rfa gives the family A42).
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>
        /// Loads the family and its types into the document (inside a transaction). Returns false, with no family,
        /// when a family of that name is already in the document; throws FileNotFoundException for a missing file.
        /// </summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            RequireTransaction();
            if (!File.Exists(filename)) throw new Exceptions.FileNotFoundException("The file " + filename + " does not exist.");
            var name = Path.GetFileNameWithoutExtension(filename);
            if (elements.OfType<Family>().Any(f => f.Name == name)) return false;

            var source = Read(Application, filename);
            var loaded = source.elements.OfType<Family>().Single();
            var symbols = source.elements.OfType<FamilySymbol>().Where(s => s.familyId == loaded.Id).ToList();
            family = Add(loaded);
            family.Name = name;
            foreach (var symbol in symbols)
            {
                Add(symbol);
                symbol.familyId = family.Id;
            }
            return true;
        }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public partial class FileNotFoundException : ApplicationException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
