/*
 * Holds a document setting's name, path, parameter name and parameter id, and converts them to and
 * from a "DocumentSetting" XML element. GetXml writes four attributes in a fixed order, and
 * SetValuesFromNode reads them back by position, so the two must keep the same order. ProjectTitle
 * is neither written nor read.
 */
using System;
using System.Linq;
using System.Xml;

namespace ScaleMinerPlugin
{
    public class DocumentSettingInfo
    {
        private string name;
        private string path;
        private string parameter;
        private string guid;
        private string projectName;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Backed by the path field and written as the FullPath attribute.
        /// </summary>
        public string FullName
        {
            get { return path; }
            set { path = value; }
        }

        public string ParameterName
        {
            get { return parameter; }
            set { parameter = value; }
        }

        public string ParameterGuid
        {
            get { return guid; }
            set { guid = value; }
        }

        public string ProjectTitle
        {
            get { return projectName; }
            set { projectName = value; }
        }

        /// <summary>
        /// Creates the element in the given document without adding it to the tree; the caller must
        /// insert the returned node.
        /// </summary>
        public XmlNode GetXml(XmlDocument xml)
        {
            XmlNode node = xml.CreateElement("DocumentSetting");
            XmlAttribute aname = xml.CreateAttribute("Name");
            XmlAttribute apath = xml.CreateAttribute("FullPath");
            XmlAttribute aparam = xml.CreateAttribute("ParameterName");
            XmlAttribute aGuid = xml.CreateAttribute("Guid");
            aname.Value = this.Name;
            apath.Value = this.FullName;
            aparam.Value = this.ParameterName;
            aGuid.Value = this.ParameterGuid;
            node.Attributes.Append(aname);
            node.Attributes.Append(apath);
            node.Attributes.Append(aparam);
            node.Attributes.Append(aGuid);
            return node;
        }

        /// <summary>
        /// Reads attributes by index 0 to 3, not by name, so a node with reordered attributes
        /// assigns the wrong values.
        /// </summary>
        public void SetValuesFromNode(XmlNode node)
        {
            this.Name = node.Attributes[0].Value;
            this.FullName = node.Attributes[1].Value;
            this.ParameterName = node.Attributes[2].Value;
            this.ParameterGuid = node.Attributes[3].Value;
        }
    }
}
