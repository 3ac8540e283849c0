/*
 * Holds a title block type's Revit element id, its integer form, its name and a display label.
 * Instances are filled by hand, from an element id and name, or from a FamilySymbol, which also
 * builds the label.
 */
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
// Supporting References
using Autodesk.Revit.UI;
using System.Windows.Forms;
using System.Xml.Serialization;

using RaldeRio;

namespace RevitSeltavel
{
        public class TitleBlock
        {
                #region Attributes
                private string name;
                private int id;
                private ElementId elementId;
                /// <summary>
                /// Only the FamilySymbol constructor sets this, so the other constructors leave it
                /// null.
                /// </summary>
                private string displayName;
                #endregion // Atributes

                #region Accessors & Mutators
                public string Name
                {
                        get { return name; }
                        set { name = value; }
                }

                public int ID
                {
                        get { return id; }
                        set { id = value; }
                }

                public ElementId ElementID
                {
                        get { return elementId; }
                        set { elementId = value; }
                }

                public string DisplayName
                {
                        get { return displayName; }
                        set { displayName = value; }
                }
                #endregion // Accessors & Mutators

                #region Constructors
                /// <summary>
                /// Leaves every field at its default: ElementID and the strings are null and ID is
                /// 0.
                /// </summary>
                public TitleBlock()
                {
                }

                public TitleBlock( ElementId eid,
                        string name )
                {
                        this.ElementID = eid;
                        this.Name = name;
                        // ID is taken from eid.IntegerValue, so eid must not be null. DisplayName
                        // stays unset.
                        this.ID = eid.IntegerValue;
                }

                public TitleBlock( FamilySymbol symbol )
                {
                        this.ElementID = symbol.Id;
                        this.ID = symbol.Id.IntegerValue;
                        this.Name = symbol.Name;

                        // For family "Sheet A1" and symbol "Standard", the label becomes "Sheet A1
                        // : Standard". When the family name fails NotEmpty, the label is just the
                        // symbol name.
                        if( symbol.FamilyName.NotEmpty() )
                                this.DisplayName = symbol.FamilyName + " : " + symbol.Name;
                        else
                                this.DisplayName = symbol.Name;
                }
                #endregion // Constructors
        }
}
