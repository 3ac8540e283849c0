/*
 * Records the outcome of creating a Revit view: the view, its cached name, type and element id, a
 * status, and any error details. Setting ViewObject refreshes the cached fields, and
 * RemoveViewIfExists deletes the view by its stored id inside its own transaction.
 */
using System;
using Autodesk.Revit.DB;

namespace RaldeRio.Revit
{
    public class ViewCreationResult
    {
        View viewObject;
        public ElementId ElementID { get; private set; }
        public string Name { get; private set; }
        public ViewType Type { get; private set; }

        public View ViewObject
        {
            get
            {
                return viewObject;
            }
            set
            {
                viewObject = value;
                if (value.NotNull())
                {
                    Name = value.Name;
                    Type = value.ViewType;
                    ElementID = viewObject.Id;
                }
                else
                {
                    // Clearing the view resets the cached fields, and Type falls back to the
                    // enum's default value.
                    Name = null;
                    Type = new ViewType();
                    ElementID = null;
                }
            }
        }
        public CreationStatus Status { get; set; }
        public string ErrorMessage { get; set; }
        public Exception Exception { get; set; }

        public ViewCreationResult(View view, CreationStatus status)
        {
            // A null view leaves the cached fields unset.
            if (view.NotNull())
            {
                ElementID = view.Id;
                Name = view.Name;
                Type = view.ViewType;
                ViewObject = view;
            }
            Status = status;
        }
        public ViewCreationResult()
        {
            // Without a view, the result starts as not proceeded.
            Status = CreationStatus.NotProceeded;
        }
        public bool RemoveViewIfExists(Document doc)
        {
            bool result = false;
            try
            {
                
                using (Transaction t = new Transaction(doc))
                {
                    t.Start("Removing View From Document");
                    // With no id, the transaction still commits and the method returns true
                    // although nothing was deleted.
                    if (ElementID.NotNull())
                    {
                        doc.Delete(ElementID);
                    }
                    t.Commit();
                }
                // Any exception from the transaction or deletion is swallowed, leaving result
                // false.
                result = true;
            }
            catch
            {
            }

            return result;
        }

    }
}
