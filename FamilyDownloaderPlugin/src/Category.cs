/*
 * Holds one node of the family catalogue's three-level category tree and moves it between XML and
 * the tree view. The XmlNode constructor and GetXml use the same seven attribute names of a
 * Category element, so a category written to the disk cache can be read back the same way.
 * GetTreeNode turns the category into a labelled TreeNode that counts the matching families and
 * keeps the object in its Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using RaldeRio;

namespace FamilyDownloaderPlugin
{
    /// <summary>
    /// Kategorie katalogu rodin: úroveň 1 (skupina), 2 (nadřazená) a 3 (kategorie).
    /// </summary>
    public class Category
    {
        /// <summary>
        /// ID and Level are required. GroupID, ParentID and CategoryID may be null and together
        /// place the category: level 1 matches on GroupID, level 2 adds ParentID, and level 3 adds
        /// CategoryID.
        /// </summary>
        public int ID { get; set; }
        public int? GroupID { get; set; }
        public int? ParentID { get; set; }
        public int? CategoryID { get; set; }
        public string NameCZ { get; set; }
        public string NameEN { get; set; }
        public int Level { get; set; }

        public Category()
        {
        }

        /// <summary>
        /// Načte kategorii z uzlu Category souboru katalogu.
        /// </summary>
        public Category(XmlNode node)
        {
            // Every attribute must exist, because the indexer gives null for a missing one and
            // reading .Value of it throws. ID and Level also unwrap the converted number with
            // .Value, which throws InvalidOperationException when the conversion yields null; the
            // three ids below keep a null result.
            this.ID = node.Attributes["ID"].Value.ConvertToInt32().Value;
            this.GroupID = node.Attributes["GroupID"].Value.ConvertToInt32();
            this.ParentID = node.Attributes["ParentID"].Value.ConvertToInt32();
            this.CategoryID = node.Attributes["CategoryID"].Value.ConvertToInt32();
            this.NameCZ = node.Attributes["NameCZ"].Value;
            this.NameEN = node.Attributes["NameEN"].Value;
            this.Level = node.Attributes["Level"].Value.ConvertToInt32().Value;
        }

        /// <summary>
        /// Vrací Xml strukturu kategorie pro cache na disku.
        /// </summary>
        public XmlNode GetXml(XmlDocument Xml)
        {
            // The element and attribute names here are the ones the XmlNode constructor reads.
            XmlNode result = Xml.CreateElement("Category");
            XmlAttribute id = Xml.CreateAttribute("ID");
            XmlAttribute groupid = Xml.CreateAttribute("GroupID");
            XmlAttribute parentid = Xml.CreateAttribute("ParentID");
            XmlAttribute categoryid = Xml.CreateAttribute("CategoryID");
            XmlAttribute namecz = Xml.CreateAttribute("NameCZ");
            XmlAttribute nameen = Xml.CreateAttribute("NameEN");
            XmlAttribute level = Xml.CreateAttribute("Level");

            id.Value = this.ID.ToString();
            groupid.Value = GroupID.ConvertToString(true);
            parentid.Value = ParentID.ConvertToString(true);
            categoryid.Value = CategoryID.ConvertToString(true);
            namecz.Value = this.NameCZ;
            nameen.Value = this.NameEN;
            level.Value = this.Level.ToString();

            result.Attributes.Append(id);
            result.Attributes.Append(groupid);
            result.Attributes.Append(parentid);
            result.Attributes.Append(categoryid);
            result.Attributes.Append(namecz);
            result.Attributes.Append(nameen);
            result.Attributes.Append(level);

            return result;
        }

        /// <summary>
        /// Uzel stromu s názvem v daném jazyce a počtem rodin kategorie; Tag je kategorie.
        /// </summary>
        public TreeNode GetTreeNode(string language, List<RfaFamily> families)
        {
            // The count stays 0 for a Level outside 1 to 3.
            int count = 0;
            switch (Level)
            {
                // Stejné filtry jako při výběru uzlu ve stromu.
                case 1: count = families.Count(p => p.GroupID == GroupID);
                    break;
                // For example, a level 2 category with GroupID 4 and ParentID 9 counts only
                // families whose GroupID is 4 and ParentID is 9, whatever their CategoryID.
                case 2: count = families.Count(p => p.GroupID == GroupID && p.ParentID == ParentID);
                    break;
                case 3: count = families.Count(p => p.GroupID == GroupID && p.ParentID == ParentID && p.CategoryID == CategoryID);
                    break;
            }
            // Any language other than "cs" gets the English name. For NameEN "Doors" and 12
            // matching families, the label reads "Doors (12)".
            TreeNode result = new TreeNode((language == "cs" ? NameCZ : NameEN) + string.Format(" ({0})", count));
            // Tag holds this object, so code handling the node can read its level and ids.
            result.Tag = this;
            return result;
        }
    }
}
