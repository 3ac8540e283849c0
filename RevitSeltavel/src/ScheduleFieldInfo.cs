/*
 * Holds one Revit schedule field as a plain mutable record of its name, integer ID, field type and
 * a count, each readable and writable through a public property.
 */
using System;

namespace RevitSeltavel
{
    public class ScheduleFieldInfo
    {
        private int _id;
        private Autodesk.Revit.DB.ScheduleFieldType _fieldType;
        private string _name;
        private int _count;

        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }

        public Autodesk.Revit.DB.ScheduleFieldType Type
        {
            set { _fieldType = value; }
            get { return _fieldType; }
        }

        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        public int Count
        {
            set { _count = value; }
            get { return _count; }
        }

        public ScheduleFieldInfo(string name,int id,Autodesk.Revit.DB.ScheduleFieldType type)
        {
            ID = id;
            Name = name;
            Type = type;
            // Every new instance starts with Count at 1 rather than 0; nothing here increments it,
            // so callers change it through the public setter.
            Count = 1;
        }
    }
}
