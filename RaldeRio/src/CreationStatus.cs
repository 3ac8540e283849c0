/*
 * Declares a three-valued status enum whose default (zero) value is NotProceeded.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Exceptions;

namespace RaldeRio
{
    public enum CreationStatus
    {
        NotProceeded,
        Success,
        Error
    }
}
