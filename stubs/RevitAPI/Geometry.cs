// Stand-in for Autodesk Revit's API: points on sheets, bounding boxes, lines, element locations and walls.
// An element's extent is kept as a bounding box in model coordinates (feet); in the project file it is
// given by the attributes min="x y z" max="x y z" of the element.
using System.Globalization;
using System.Xml;

namespace Autodesk.Revit.DB
{
    public partial class UV
    {
        public UV(double u, double v) { U = u; V = v; }

        public double U { get; private set; }
        public double V { get; private set; }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", U, V); }
    }

    public partial class BoundingBoxUV
    {
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV)
        {
            Min = new UV(minU, minV);
            Max = new UV(maxU, maxV);
        }

        public UV Min { get; set; }
        public UV Max { get; set; }
    }

    public partial class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public abstract partial class Curve
    {
        public abstract XYZ GetEndPoint(int index);
    }

    public partial class Line : Curve
    {
        readonly XYZ start, end;

        Line(XYZ start, XYZ end) { this.start = start; this.end = end; }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            if (endpoint1.X == endpoint2.X && endpoint1.Y == endpoint2.Y && endpoint1.Z == endpoint2.Z)
                throw new Exceptions.ArgumentsInconsistentException("The end points are too close to each other.");
            return new Line(endpoint1, endpoint2);
        }

        public override XYZ GetEndPoint(int index) { return index == 0 ? start : end; }
    }

    /// <summary>The location of an element that has an extent; moving it moves the extent.</summary>
    public partial class Location
    {
        readonly Element element;

        internal Location(Element element) { this.element = element; }

        public bool Move(XYZ translation)
        {
            element.Touch();
            element.box = new BoundingBoxXYZ { Min = element.box.Min + translation, Max = element.box.Max + translation };
            return true;
        }
    }

    public partial class Element
    {
        /// <summary>The extent in model coordinates; null for elements without geometry.</summary>
        internal BoundingBoxXYZ box;

        public Location Location { get { return box == null ? null : new Location(this); } }

        /// <summary>The extent of the element as the view shows it; null when it has none.</summary>
        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            return box == null ? null : new BoundingBoxXYZ { Min = box.Min, Max = box.Max };
        }

        internal void ReadGeometry(XmlElement node)
        {
            if (node.HasAttribute("min") && node.HasAttribute("max"))
                box = new BoundingBoxXYZ { Min = XYZ.Parse(node.GetAttribute("min")), Max = XYZ.Parse(node.GetAttribute("max")) };
        }

        internal void WriteGeometry(XmlElement node)
        {
            if (box == null) return;
            node.SetAttribute("min", box.Min.ToString());
            node.SetAttribute("max", box.Max.ToString());
        }
    }

    public partial class Wall
    {
        /// <summary>A straight or curved wall along the curve on the level, of the default wall type.</summary>
        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
        {
            if (!(document.GetElement(levelId) is Level)) throw new Exceptions.ArgumentException("The level does not exist in the document.");
            XYZ a = curve.GetEndPoint(0), b = curve.GetEndPoint(1);
            var wall = document.Add(new Wall());
            wall.box = new BoundingBoxXYZ { Min = new XYZ(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Min(a.Z, b.Z)), Max = new XYZ(System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y), System.Math.Max(a.Z, b.Z)) };
            wall.levelId = levelId;
            return wall;
        }

        internal ElementId levelId = ElementId.InvalidElementId;

        internal override bool DependsOn(ElementId id) { return id == levelId || base.DependsOn(id); }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public partial class ArgumentsInconsistentException : ArgumentException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }
}
