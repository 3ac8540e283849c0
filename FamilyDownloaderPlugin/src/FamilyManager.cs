/*
 * Keeps the plugin's XML settings file in memory as a list of categories and a list of families.
 * With blank set, the constructor writes an empty skeleton (a Plugin root holding Header,
 * Settings, Categories and Families) and saves it; otherwise it reads the existing Categories and
 * Families children into the lists. Category entries that fail to parse are dropped, while failed
 * family entries are kept as raw nodes. AddFamily reads a separate family XML file and either
 * appends the family or updates the one with the same ID. Save rebuilds both sections from the
 * lists plus the kept nodes and writes the document to OperationFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RaldeRio.Revit;
using RaldeRio;

namespace FamilyDownloaderPlugin
{
    public class FamilyManager
    {
        private FamilyManagerForm managerForm;

        public FamilyManagerForm ManagerForm
        {
            get { return managerForm; }
        }

        public String Language { get; private set; }

        /// <summary>
        /// File with families
        /// </summary>
        public String OperationFile { get; private set; }

        public XmlDocument Xml { get; private set; }

        public List<Category> Categories { get; private set; }

        public String OperatingFolder { get; private set; }

        public List<RfaFamily> Families { get; private set; }

        /// <summary>
        /// Family entries of the file that failed to load; Save writes them back unchanged.
        /// </summary>
        private List<XmlNode> unreadFamilies = new List<XmlNode>();

        /// <summary>
        /// When blank is true the document should hold no root yet, because Create appends a
        /// declaration and a root element to it. Otherwise it must already contain
        /// Plugin/Categories and Plugin/Families, or Load fails.
        /// </summary>
        public FamilyManager(FamilyManagerForm form, XmlDocument doc, String operatingfolder, String file, String language, bool blank)
        {
            this.managerForm = form;
            this.Language = language;
            this.Categories = new List<Category>();
            this.Families = new List<RfaFamily>();
            this.Xml = doc;
            this.OperationFile = file;
            this.OperatingFolder = operatingfolder;
            if (blank)
            {
                Create();
            }
            else
            {
                Load();
            }
        }

        public void Create()
        {
            Categories = new List<Category>();

            XmlNode declaration = Xml.CreateXmlDeclaration("1.0", "UTF-8", null);
            Xml.AppendChild(declaration);

            XmlNode header = Xml.CreateElement("Header");
            XmlAttribute versionAttr = Xml.CreateAttribute("Version");
            versionAttr.Value = "1.0";
            XmlAttribute pluginAttr = Xml.CreateAttribute("Plugin");
            pluginAttr.Value = "Family Downloader";
            header.Attributes.Append(pluginAttr);
            header.Attributes.Append(versionAttr);

            XmlNode setting = Xml.CreateElement("Settings");
            XmlAttribute operationAttr = Xml.CreateAttribute("OperatingFolder");
            operationAttr.Value = "";
            setting.Attributes.Append(operationAttr);

            XmlNode categories = Xml.CreateElement("Categories");

            XmlNode families = Xml.CreateElement("Families");

            XmlNode plugin = Xml.CreateElement("Plugin");
            plugin.AppendChild(header);
            plugin.AppendChild(setting);
            plugin.AppendChild(categories);
            plugin.AppendChild(families);

            Xml.AppendChild(plugin);

            // The skeleton is written at once, so OperationFile exists and holds both sections
            // before any Save runs.
            Xml.Save(OperationFile);
        }

        public void Load()
        {
            // If either section is missing, SelectSingleNode returns null and the matching loop
            // below throws a NullReferenceException.
            XmlNode categories = Xml.SelectSingleNode("Plugin/Categories");
            XmlNode familiesNode = Xml.SelectSingleNode("Plugin/Families");

            foreach (XmlNode node in categories.ChildNodes)
            {
                // A category node that its constructor rejects is skipped. Because Save rebuilds
                // the section from the list alone, that entry is gone from the file after the next
                // Save.
                try
                {
                    Category category = new Category(node);
                    Categories.Add(category);
                }
                catch
                {
                }
            }

            foreach(XmlNode node in familiesNode.ChildNodes)
            {
                try
                {
                    RfaFamily family = new RfaFamily(node, this, true);
                    Families.Add(family);
                }
                catch
                {
                    // The raw node stays part of Xml, so Save can append it again without
                    // importing it.
                    unreadFamilies.Add(node);
                }
            }

            // Categories are ordered by Czech name only for exactly "cs". Any other value,
            // including null, orders them by English name.
            if (Language == "cs")
            {
                Categories = Categories.OrderBy(p => p.NameCZ).ToList();
            }
            else
            {
                Categories = Categories.OrderBy(p => p.NameEN).ToList();
            }
        }

        /// <summary>
        /// The file is rebuilt from the lists, so the lists are the source of truth and their order
        /// becomes the file order; the family entries that failed to load follow, unless their
        /// family has been downloaded again.
        /// </summary>
        public void Save()
        {
            XmlNode categories = Xml.SelectSingleNode("Plugin/Categories");
            XmlNode familiesNode = Xml.SelectSingleNode("Plugin/Families");

            // XmlNode.RemoveAll clears the attributes of both section elements as well as their
            // children.
            categories.RemoveAll();
            familiesNode.RemoveAll();

            foreach (var c in Categories)
            {
                XmlNode node = c.GetXml(Xml);
                categories.AppendChild(node);
            }

            foreach(var f in Families)
            {
                XmlNode node = f.GetXml(Xml);
                familiesNode.AppendChild(node);
            }

            foreach (XmlNode node in unreadFamilies)
            {
                // An unread node with ID="12" is dropped only when a family whose ID.ToString()
                // gives exactly "12" is in Families, for example one re-added through AddFamily. A
                // node that is not an element, such as a comment, is always appended again.
                if (!(node is XmlElement) || !Families.Any(p => p.ID.ToString() == ((XmlElement)node).GetAttribute("ID")))
                {
                    familiesNode.AppendChild(node);
                }
            }

            Xml.Save(OperationFile);
        }

        public void CheckFolders(RfaFamily family)
        {
        }

        /// <summary>
        /// Reads a standalone file whose root element is one family. Returns the new family, or the
        /// existing family with the same ID after updating it in place, or null after showing an
        /// error. Only the in-memory list changes; Save must be called to persist it.
        /// </summary>
        public RfaFamily AddFamily(String file)
        {
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.Load(file);

                RfaFamily family = new RfaFamily(xml.DocumentElement, this, false);

                if (!Families.Any(p => p.ID == family.ID))
                {
                    Families.Add(family);
                    return family;
                }
                else
                {
                    RfaFamily rfa = Families.Where(p => p.ID == family.ID).FirstOrDefault();
                    if (rfa.NotNull())
                    {
                        rfa.Update(family, this, xml.DocumentElement);
                    }
                    return rfa;
                }
            }
            catch (XmlException)
            {
                // Malformed XML is reported with its own message. Any other failure, including one
                // thrown by the RfaFamily constructor, goes to the general handler below.
                RevitApplication.ShowMessage("ErrorReadingXml", true);
                return null;
            }
            catch (Exception e)
            {
                // The exception message is passed as a resource key, and its looked-up text is
                // shown with the error.
                RevitApplication.ShowMessage("ErrorReadingFamily", true, ApplicationFamilyDownloaderPlugin.GetResourceString(e.Message));
                return null;
            }
        }

        /// <summary>
        /// Uses the same ordering as the end of Load. Save writes categories in list order, so call
        /// this after changing Categories if the file should stay sorted.
        /// </summary>
        public void SortCategories()
        {
            if (Language == "cs")
            {
                Categories = Categories.OrderBy(p => p.NameCZ).ToList();
            }
            else
            {
                Categories = Categories.OrderBy(p => p.NameEN).ToList();
            }
        }
    }
}
