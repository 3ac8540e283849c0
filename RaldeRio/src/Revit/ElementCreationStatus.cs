/*
 * Records the outcome of creating one Revit element: a status, an optional error message and
 * exception, and the element's id, name and runtime type name. Both the two-argument constructor
 * and the ElementObject setter copy these values from the element. The parameterless constructor
 * starts the status at NotProceeded.
 */
using Autodesk.Revit.DB;

using RaldeRio;

namespace RaldeRio.Revit
{
  public class ElementCreationStatus
  {
    /// <summary>
    /// ElementID and Name can only be set by the constructor or the ElementObject setter.
    /// </summary>
    public ElementId ElementID { get; private set; } = null;
    public string Name { get; private set; } = null;

    public Element ElementObject
    {
      get { return elementObject; }
      set
      {
        elementObject = value;
        // Assigning null clears the element but keeps the earlier ElementID, Name and ElementType
        // values.
        if (value.NotNull())
        {
          this.Name = value.Name;
          this.ElementID = elementObject.Id;
          this.ElementType = value.GetType().Name;
        }
      }
    }
    public CreationStatus Status { get; set; }
    public string ElementType { get; set; }
    public string ErrorMessage { get; set; }
    public System.Exception Exception { get; set; }

    private Element elementObject = null;

    public ElementCreationStatus(Element element, CreationStatus status)
    {
      this.ElementType = null;
      if (element.NotNull())
      {
        this.ElementID = element.Id;
        this.Name = element.Name;
        this.elementObject = element;
        this.ElementType = element.GetType().Name;
      }
      this.Status = status;
    }

    public ElementCreationStatus()
    {
      this.Status = CreationStatus.NotProceeded;
    }
  }
}
