using System.Xml;
using RaldeRio;

namespace RevitSeltavel
{
    /// <summary>
    /// Schedulable parameter of the chosen type: a column of the legend schedule when Checked.
    /// UniqueID is the parameter id and name ("id_name"); kept in the preferences as
    /// Plugin/Categories/Category/Parameters/Parameter.
    /// </summary>
    public class TypeParameter
    {
        public string Name { get; set; }
        public string UniqueID { get; set; }
        public int ID { get; set; }
        public bool Checked { get; set; }
        public int Order { get; set; }
        public string HeaderText { get; set; }
        /// <summary>
        /// Column width in mm
        /// </summary>
        public int Width { get; set; }
        public string GroupText { get; set; }
        public bool IsComputed { get; set; }
        public bool IsModel { get; set; }
        /// <summary>
        /// Storage type of the parameter (String, Integer, Double, ElementId)
        /// </summary>
        public string DataType { get; set; }
        /// <summary>
        /// Field of the schedule being created
        /// </summary>
        public int FieldID { get; set; }

        public int DefaultWidth { get { return 30; } }

        /// <summary>
        /// Computed fields (Count) cannot filter or group a schedule
        /// </summary>
        public bool IsFilterable { get { return !IsComputed; } }

        public TypeParameter(string name, string uniqueId, int id)
        {
            Name = name;
            UniqueID = uniqueId;
            ID = id;
            Order = -1;
            HeaderText = string.Empty;
            Width = DefaultWidth;
            GroupText = string.Empty;
        }

        public XmlNode GetXmlNode(XmlDocument xml)
        {
            XmlElement node = xml.CreateElement("Parameter");
            node.SetAttribute("UniqueID", UniqueID);
            node.SetAttribute("ID", ID.ToString());
            node.SetAttribute("Name", Name);
            WriteValues(node);
            return node;
        }

        private XmlElement FindXmlNode(XmlDocument xml, TypeCategory category, bool create)
        {
            XmlNode xmlCategory = category.FindXmlNode(xml, null);
            if (xmlCategory.IsNull()) return null;
            XmlNode xmlParameters = xmlCategory.SelectSingleNode("Parameters");
            if (xmlParameters.IsNull())
            {
                if (!create) return null;
                xmlParameters = xmlCategory.AppendChild(xml.CreateElement("Parameters"));
            }
            foreach (XmlElement node in xmlParameters.ChildNodes)
            {
                if (node.GetAttribute("UniqueID") == UniqueID) return node;
            }
            if (!create) return null;
            return (XmlElement)xmlParameters.AppendChild(GetXmlNode(xml));
        }

        /// <summary>
        /// Reads the column settings stored for the category; false when none are stored
        /// </summary>
        public bool SetFromPreferences(XmlDocument xml, TypeCategory category)
        {
            XmlElement node = FindXmlNode(xml, category, false);
            if (node.IsNull()) return false;
            Checked = node.GetAttribute("Checked") == "True";
            Order = node.GetAttribute("Order").ConvertToInt32() ?? Order;
            HeaderText = node.GetAttribute("HeaderText");
            Width = node.GetAttribute("Width").ConvertToInt32() ?? Width;
            GroupText = node.GetAttribute("GroupText");
            return true;
        }

        /// <summary>
        /// Keeps the column settings in the preferences of the category
        /// </summary>
        public void Update(XmlDocument xml, TypeCategory category)
        {
            XmlElement node = FindXmlNode(xml, category, true);
            if (node.IsNull()) return;
            WriteValues(node);
        }

        private void WriteValues(XmlElement node)
        {
            node.SetAttribute("Checked", Checked.ToString());
            node.SetAttribute("Order", Order.ToString());
            node.SetAttribute("HeaderText", HeaderText.ConvertToString(true));
            node.SetAttribute("Width", Width.ToString());
            node.SetAttribute("GroupText", GroupText.ConvertToString(true));
        }
    }
}
