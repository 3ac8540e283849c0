// Stand-in for Autodesk Revit's API: namespaces the add-ins import, with the types they name.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum ElectricalSystemType { UndefinedSystemType, Data, PowerCircuit, Telephone, Security, FireAlarm }
}

namespace Autodesk.Revit.UI.Selection
{
    /// <summary>The user's selection in the active document.</summary>
    public partial class Selection
    {
    }
}
