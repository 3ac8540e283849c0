// Stand-in for Autodesk Revit's API (RevitAPI.dll / RevitAPIUI.dll): the enumerations the add-ins name.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Doors = -2000023,
        OST_Windows = -2000014,
        OST_Furniture = -2000080,
        OST_GenericModel = -2000151,
        OST_PlumbingFixtures = -2001160,
        OST_LightingFixtures = -2001120,
        OST_ElectricalFixtures = -2001060,
        OST_ElectricalEquipment = -2001040,
        OST_MechanicalEquipment = -2001140,
        OST_Levels = -2000240,
        OST_Views = -2000279,
        OST_TitleBlocks = -2000280,
        OST_Sheets = -2003100,
        OST_Schedules = -2000573,
        OST_Viewports = -2000510,
        OST_ScheduleGraphics = -2000570,
        OST_LegendComponents = -2000575,
        OST_TextNotes = -2000300,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        TEXT_SIZE = -1005001,
        TEXT_FONT = -1005002,
        LINE_SPACING_RULE = -1005003,
        LINE_SPACE = -1005004,
        LEADER_OFFSET_SHEET = -1005005,
        LEGEND_COMPONENT = -1005101,
        LEGEND_COMPONENT_VIEW = -1005102,
    }

    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_TEXT = -5000174,
        PG_DATA = -5000100,
        PG_IDENTITY_DATA = -5000101,
        PG_GENERAL = -5000102,
        PG_GRAPHICS = -5000103,
        PG_DIMENSIONS = -5000104,
        PG_CONSTRAINTS = -5000105,
    }

    /// <summary>
    /// Only some of Revit's parameter types are listed here; Revit's enumeration has many more,
    /// such as further units of measure.
    /// </summary>
    public enum ParameterType
    {
        Invalid, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, Currency, FamilyType
    }

    public enum StorageType
    {
        None, Integer, Double, String, ElementId
    }

    /// <summary>
    /// Only some of Revit's view types are listed here (Revit also has walkthrough and rendering
    /// views, among others), so the integer values of later members need not match Revit's.
    /// </summary>
    public enum ViewType
    {
        Undefined, FloorPlan, CeilingPlan, Elevation, ThreeD, Schedule, DrawingSheet, Report, DraftingView, Legend, EngineeringPlan, AreaPlan, Section, Detail, Internal
    }

    public enum ChangePriority
    {
        Annotations, DetailComponents, Views, Viewports, FloorsRoofsStructuralWalls, GridsLevelsReferencePlanes, InteriorWalls, MEPAccessoriesFittingsSegmentsWires, MEPFixtures, MEPSystems, Rooms, RoomsSpacesZones, Structure
    }

    public enum TransactionStatus
    {
        Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic, Manual, ReadOnly }

    public enum RegenerationOption { Automatic, Manual }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public partial class TransactionAttribute : System.Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; private set; }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public partial class RegenerationAttribute : System.Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; private set; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public partial class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message) { }
    }

    public partial class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    public partial class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException() : base("Attempt to modify the model outside of transaction.") { }
    }

    public partial class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }
}
