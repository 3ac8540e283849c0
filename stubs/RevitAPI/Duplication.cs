// Stand-in for Autodesk Revit's API: duplicating views (optionally with their view-specific elements) and
// element types, and the detail level of views.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewDuplicateOption { Duplicate, AsDependent, WithDetailing }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public partial class Element
    {
        /// <summary>An unsaved copy of the element with its parameters, to be added to the document.</summary>
        internal Element Copy()
        {
            var copy = Snapshot();
            copy.ownDefinitions = ownDefinitions.ToList();
            copy.Id = null;
            return copy;
        }
    }

    public partial class View
    {
        ViewDetailLevel detailLevel = ViewDetailLevel.Coarse;

        public ViewDetailLevel DetailLevel
        {
            get { return detailLevel; }
            set { Touch(); detailLevel = value; }
        }

        public bool CanViewBeDuplicated(ViewDuplicateOption option)
        {
            if (this is ViewSheet) return false;
            if (this is ViewSchedule || viewType == ViewType.Legend || viewType == ViewType.DraftingView) return option != ViewDuplicateOption.AsDependent;
            return true;
        }

        /// <summary>
        /// A copy of the view named "name Copy n"; WithDetailing also copies the elements the view owns
        /// (annotations, detail items, legend components) into the copy.
        /// </summary>
        public ElementId Duplicate(ViewDuplicateOption option)
        {
            if (!CanViewBeDuplicated(option)) throw new Exceptions.InvalidOperationException("The view cannot be duplicated with this option.");
            var copy = (View)Copy();
            Document.Add(copy);
            int n = 1;
            while (Document.elements.OfType<View>().Any(v => v.Name == Name + " Copy " + n)) n++;
            copy.Name = Name + " Copy " + n;
            if (option == ViewDuplicateOption.WithDetailing)
            {
                foreach (var element in Document.elements.Where(e => e.OwnerViewId == Id && !(e is Viewport) && !(e is ScheduleSheetInstance)).ToList())
                {
                    var detail = element.Copy();
                    detail.ownerViewId = copy.Id;
                    Document.Add(detail);
                }
            }
            return copy.Id;
        }
    }

    public partial class ElementType
    {
        /// <summary>A new type of the same kind with the type's parameter values, under a name not yet used.</summary>
        public virtual ElementType Duplicate(string name)
        {
            if (Document.elements.Any(e => e.GetType() == GetType() && e.Name == name)) throw new Exceptions.ArgumentException("The name is already in use for this element type.");
            var copy = (ElementType)Copy();
            Document.Add(copy);
            copy.Name = name;
            return copy;
        }
    }
}
