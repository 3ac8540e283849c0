// Stand-in for Autodesk Revit's UI API: the user placing an instance of a family type in the active view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        /// <summary>
        /// Places one instance of the type in the active view, in its own transaction (so none may be open).
        /// A view that shows no model (sheet, schedule, legend, drafting view) disables the placement command.
        /// </summary>
        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            if (familySymbol == null) throw new System.ArgumentNullException("familySymbol");
            if (familySymbol.Document != Document || Document.GetElement(familySymbol.Id) != familySymbol)
                throw new Exceptions.ArgumentException("The family symbol is not in this document.");
            if (Document.IsModifiable) throw new Exceptions.InvalidOperationException("A transaction is open in the document.");
            if (Document.ActiveView == null || !Document.ActiveView.ShowsModel)
                throw new Exceptions.InvalidOperationException("The command to place an instance of this family is disabled.");

            using (var transaction = new Transaction(Document, "Place " + familySymbol.Name))
            {
                transaction.Start();
                var instance = new FamilyInstance();
                instance.typeId = familySymbol.Id;
                instance.category = familySymbol.Category;
                Document.Add(instance);
                instance.Name = familySymbol.Name;
                transaction.Commit();
            }
        }
    }
}
