using System.Collections.Generic;

using System.Diagnostics;

namespace RaldeRio.Revit
{
  using Autodesk.Revit.DB;
  /// <summary>
  /// Represents a Revit Project Parameter.
  /// </summary>
  [DebuggerDisplay("Name = {Name}, IsShared = {IsShared}, IsInstance = {IsInstance}, ElementId = {ID} ")]
  public class ProjectParameterInfo
  {
    #region Properties
    /// <summary>
    /// Gets or sets the name of the Project Parameter.
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Gets or sets the Built-in Parameter Group of the Project Parameter.
    /// </summary>
    public BuiltInParameterGroup Group { get; set; }
    /// <summary>
    /// Gets or sets the Parameter Type of the Project Parameter.
    /// </summary>
    public ParameterType Type { get; set; }
    /// <summary>
    /// Gets or sets the property that indicates whether the Project Parameter is read only.
    /// </summary>
    public bool IsReadOnly { get; set; }
    /// <summary>
    /// Gets or sets the property that indicates whether the Project Parameter is an instance.
    /// </summary>
    public bool IsInstance { get; set; }
    /// <summary>
    /// Gets or sets the list of Categories associated with the Project Parameter.
    /// </summary>
    public List<Category> Categories { get; set; }
    /// <summary>
    /// Gets or sets the property that indicates whether the Project Parameter is shared.
    /// </summary>
    public bool IsShared { get; set; }
    /// <summary>
    /// Gets or sets the Global Unique Identifier of the Project Parameter.
    /// </summary>
    public string GUID { get; set; }
    /// <summary>
    /// Gets or sets the owner of the Project Parameter.
    /// </summary>
    public string Owner { get; set; }
    /// <summary>
    /// Gets or sets the property that indicates whether the Project Parameter is visible.
    /// </summary>
    public bool Visible { get; set; }
    /// <summary>
    /// Gets or sets the Element ID of the Project Parameter.
    /// </summary>
    public ElementId ID { get; set; }
    #endregion
    /// <summary>
    /// ProjectParameterInfo class constructor.
    /// </summary>
    public ProjectParameterInfo() { }
  }
}
