/*
 * Keeps the legend settings of one Revit category and mirrors them in a preferences XmlDocument
 * under Plugin/Categories. FindXmlNode is the lookup behind every read and write here. It matches
 * a node by its ID attribute, and when none matches it appends a new Category node with an empty
 * Parameters child, so even reading can add to the document. SetFromPreferences loads the stored
 * settings into the object. Update takes the form's choices, stores them in the object and the
 * node, and has each TypeParameter write its own Parameter node below that node.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using RaldeRio;

namespace RevitSeltavel
{
    /// <summary>
    /// Category with types and its legend settings, kept in the preferences as Plugin/Categories/Category.
    /// The first three attributes are Name, ID and Selected: the form reads them by position.
    /// </summary>
    public class TypeCategory
    {
        public string Name { get; set; }
        public int ID { get; set; }
        public int TitleBlockID { get; set; }
        public bool UseGrouping { get; set; }
        public bool UseFiltering { get; set; }
        public string FilterByParameterID { get; set; }
        public string GroupByParameterID { get; set; }
        public ScheduleFilterType FilterOperator { get; set; }
        public string FilterValue { get; set; }

        /// <summary>
        /// These defaults keep the string settings non-null and the operator at Equal until
        /// preferences or the form change them.
        /// </summary>
        public TypeCategory()
        {
            FilterByParameterID = string.Empty;
            GroupByParameterID = string.Empty;
            FilterOperator = ScheduleFilterType.Equal;
            FilterValue = string.Empty;
        }

        /// <summary>
        /// A null selection never matches, so passing null marks this category as not selected.
        /// </summary>
        public bool IsSelected(TypeCategory selected)
        {
            return selected.NotNull() && selected.ID == ID;
        }

        /// <summary>
        /// New node of the category (without its parameters)
        /// </summary>
        public XmlNode GetXmlNode(XmlDocument xml, TypeCategory selected)
        {
            XmlElement node = xml.CreateElement("Category");
            // Name, ID and Selected are set first so that they take positions 0, 1 and 2 on a new
            // node, which is the order FindXmlNode and UpdateXml read.
            node.SetAttribute("Name", Name);
            node.SetAttribute("ID", ID.ToString());
            node.SetAttribute("Selected", IsSelected(selected).ToString());
            WriteSettings(node);
            return node;
        }

        /// <summary>
        /// Node of the category in the preferences; a category missing there is added
        /// </summary>
        public XmlNode FindXmlNode(XmlDocument xml, TypeCategory selected)
        {
            // Null is returned when the document or its Plugin/Categories node is missing; that
            // root is never created here.
            if (xml.IsNull()) return null;
            XmlNode xmlCategories = xml.SelectSingleNode("Plugin/Categories");
            if (xmlCategories.IsNull()) return null;
            foreach (XmlNode node in xmlCategories.ChildNodes)
            {
                // The ID is compared as decimal text, so for ID 42 a node matches only if its
                // second attribute holds "42".
                if (node.Attributes[1].Value == ID.ToString()) return node;
            }
            // The new node gets an empty Parameters child, so TypeParameter lookups find that
            // container straight away.
            XmlNode xmlCategory = GetXmlNode(xml, selected);
            xmlCategory.AppendChild(xml.CreateElement("Parameters"));
            xmlCategories.AppendChild(xmlCategory);
            return xmlCategory;
        }

        public int GetTitleBlockID(XmlDocument xml)
        {
            // Passing null as the selection means a node created here is marked Selected "False".
            // The stored title block id wins when it converts to a number; otherwise the property
            // value is returned.
            XmlElement node = FindXmlNode(xml, null) as XmlElement;
            if (node.IsNull()) return TitleBlockID;
            return node.GetAttribute("TitleBlockID").ConvertToInt32() ?? TitleBlockID;
        }

        /// <summary>
        /// Reads the settings of the category from the preferences
        /// </summary>
        public void SetFromPreferences(XmlDocument xml, TypeCategory selected)
        {
            XmlElement node = FindXmlNode(xml, selected) as XmlElement;
            if (node.IsNull()) return;
            // When the stored title block id does not convert, the current TitleBlockID stays.
            TitleBlockID = node.GetAttribute("TitleBlockID").ConvertToInt32() ?? TitleBlockID;
            // A flag is true only for the exact text "True", which is what bool.ToString writes in
            // WriteSettings; a missing attribute reads as false.
            UseGrouping = node.GetAttribute("UseGrouping") == "True";
            UseFiltering = node.GetAttribute("UseFiltering") == "True";
            // GetAttribute returns an empty string for a missing attribute, the same value the
            // constructor starts with.
            FilterByParameterID = node.GetAttribute("FilterByParameterID");
            GroupByParameterID = node.GetAttribute("GroupByParameterID");
            ScheduleFilterType filterOperator;
            // An operator name that Enum.TryParse does not recognise keeps the previous
            // FilterOperator.
            if (Enum.TryParse(node.GetAttribute("FilterOperator"), out filterOperator)) FilterOperator = filterOperator;
            FilterValue = node.GetAttribute("FilterValue");
        }

        /// <summary>
        /// Marks in the preferences whether the category is the selected one
        /// </summary>
        public void UpdateXml(XmlDocument xml, TypeCategory selected)
        {
            XmlNode node = FindXmlNode(xml, selected);
            if (node.IsNull()) return;
            // On nodes built by GetXmlNode, position 2 is the Selected attribute. It becomes
            // "True" or "False".
            node.Attributes[2].Value = IsSelected(selected).ToString();
        }

        /// <summary>
        /// Keeps the form's choices in the category and its preferences; only the selected category takes them,
        /// the others are only marked as not selected. With keepTitleBlock the stored title block stays.
        /// </summary>
        public void Update(XmlDocument xml, TypeCategory selected, TitleBlock titleBlock, List<TypeParameter> parameters,
            TypeParameter filterBy, TypeParameter groupBy, bool useGrouping, bool useFiltering, ScheduleOperatorInfo filterOperator,
            string filterValue, bool keepTitleBlock)
        {
            // UpdateXml runs before the selection check, so even a category that returns here has
            // its node created if it was missing.
            UpdateXml(xml, selected);
            if (!IsSelected(selected)) return;

            // With keepTitleBlock set, or with no title block given, TitleBlockID keeps its
            // previous value.
            if (!keepTitleBlock && titleBlock.NotNull()) TitleBlockID = titleBlock.ID;
            UseGrouping = useGrouping;
            UseFiltering = useFiltering;
            // Parameter choices are stored by UniqueID, and a null choice is stored as an empty
            // string.
            FilterByParameterID = filterBy.NotNull() ? filterBy.UniqueID : string.Empty;
            GroupByParameterID = groupBy.NotNull() ? groupBy.UniqueID : string.Empty;
            // A null operator keeps the previous FilterOperator.
            if (filterOperator.NotNull()) FilterOperator = filterOperator.Type;
            FilterValue = filterValue;

            // The node is looked up again after the properties change. It already exists whenever
            // Plugin/Categories exists, because UpdateXml found or created it.
            XmlElement node = FindXmlNode(xml, selected) as XmlElement;
            if (node.IsNull()) return;
            WriteSettings(node);
            if (parameters.NotNull())
            {
                foreach (TypeParameter parameter in parameters)
                {
                    // Each parameter finds or creates its own Parameter node by UniqueID under
                    // this category and writes its column values there.
                    parameter.Update(xml, this);
                }
            }
        }

        private void WriteSettings(XmlElement node)
        {
            node.SetAttribute("TitleBlockID", TitleBlockID.ToString());
            node.SetAttribute("UseGrouping", UseGrouping.ToString());
            node.SetAttribute("UseFiltering", UseFiltering.ToString());
            node.SetAttribute("FilterByParameterID", FilterByParameterID.ConvertToString(true));
            node.SetAttribute("GroupByParameterID", GroupByParameterID.ConvertToString(true));
            // The operator is stored by its enum name, the form Enum.TryParse reads back in
            // SetFromPreferences.
            node.SetAttribute("FilterOperator", FilterOperator.ToString());
            node.SetAttribute("FilterValue", FilterValue.ConvertToString(true));
        }
    }
}
