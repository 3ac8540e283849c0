/*
 * Keeps per-model plugin settings in an XML file. At construction it either loads the file's
 * DocumentSetting entries into DocumentSettings or writes a new skeleton file. Models with a path
 * are matched by full path and kept in DocumentSettings. Unsaved models are held by title in
 * NewProjects, which Save never writes, until SetSettingsForSavedDocument moves the entry over
 * once a save-as path is known. The lookup and prompt methods set CurrentSettings as a side
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

using RaldeRio;
using RaldeRio.Revit;

namespace ScaleMinerPlugin
{
    public class SettingsManager
    {
        /// <summary>
        /// Save edits and rewrites this same tree, so it depends on Load or Create having built the
        /// Plugin/DocumentSettings node, which the constructor ensures.
        /// </summary>
        XmlDocument document = new XmlDocument();

        public XmlDocument Xml
        {
            get { return document; }
        }

        public string FileName { get; private set; }
        public List<DocumentSettingInfo> DocumentSettings { get; private set; }
        public List<DocumentSettingInfo> NewProjects { get; private set; }

        public DocumentSettingInfo CurrentSettings { get; private set; }

        /// <summary>
        /// After construction the settings file exists on disk, either read or newly written;
        /// errors from parsing or saving the file are not caught here.
        /// </summary>
        public SettingsManager(string filename)
        {
            FileName = filename;
            DocumentSettings = new List<DocumentSettingInfo>();
            NewProjects = new List<DocumentSettingInfo>();
            
            if (File.Exists(filename) == true)
            {
                Load();
            }
            else
            {
                Create();
            }
        }

        /// <summary>
        /// Expects an empty document, as the constructor provides. It adds a Plugin root holding a
        /// Header with Plugin and Version attributes and an empty DocumentSettings element, then
        /// saves.
        /// </summary>
        public void Create()
        {
            XmlNode declaration = Xml.CreateXmlDeclaration("1.0", "UTF-8", null);
            Xml.AppendChild(declaration);

            // create header
            XmlNode header = Xml.CreateElement("Header");
            XmlAttribute version = Xml.CreateAttribute("Version");
            version.Value = "1.0";
            XmlAttribute plugin = Xml.CreateAttribute("Plugin");
            plugin.Value = "Scale Miner";
            header.Attributes.Append(plugin);
            header.Attributes.Append(version);

            XmlNode documents = Xml.CreateElement("DocumentSettings");

            XmlNode settings = Xml.CreateElement("Plugin");
            settings.AppendChild(header);
            settings.AppendChild(documents);

            Xml.AppendChild(settings);

            Xml.Save(FileName);
        }

        /// <summary>
        /// Entries are appended to the existing list, which is empty only right after construction.
        /// </summary>
        public void Load()
        {
            Xml.Load(FileName);

            XmlNodeList documentNodes = Xml.SelectNodes("Plugin/DocumentSettings/DocumentSetting");
            foreach (XmlNode project in documentNodes)
            {
                DocumentSettingInfo info = new DocumentSettingInfo();
                info.SetValuesFromNode(project);
                DocumentSettings.Add(info);
            }
        }

        public void Save()
        {
            XmlNode documents = Xml.SelectSingleNode("Plugin/DocumentSettings");
            // The node is emptied and refilled from the list so that the file mirrors
            // DocumentSettings exactly.
            documents.RemoveAll();

            foreach (DocumentSettingInfo document in DocumentSettings)
            {
                // Entries without a full name are left out of the file.
                if (document.FullName.NotEmpty() == true)
                {
                    XmlNode xml = document.GetXml(Xml);
                    documents.AppendChild(xml);
                }
            }
            Xml.Save(FileName);
        }

        /// <summary>
        /// Returns null when the dialog is not confirmed; no settings are changed either way.
        /// </summary>
        public ProjectParameterInfo PromptForParameterSelect(Document document)
        {
            ProjectParameterInfo parameter = null;
            ParameterSelectorForm paramForm = new ParameterSelectorForm(document, ApplicationScaleMinerPlugin.HelpUrl);
            if (paramForm.ShowDialog() == DialogResult.OK)
            {
                parameter = paramForm.SelectedParameter;
            }
            return parameter;
        }

        public ProjectParameterInfo PromptForParameterReselect(Document document)
        {
            ProjectParameterInfo parameter = null;

            // An entry is found by exact path first. Only if none matches and the model's path is
            // empty does the lookup fall back to NewProjects by title, for example an unsaved
            // model titled Project1 matching an entry with that title.
            CurrentSettings = DocumentSettings.Where(p => p.FullName == document.PathName).FirstOrDefault() ?? NewProjects.Where(p => document.PathName.IsEmpty() && p.ProjectTitle == document.Title).FirstOrDefault();
            
            // The matched settings, which may be null, are handed to the form.
            ParameterSelectorForm paramForm = new ParameterSelectorForm(document, CurrentSettings, ApplicationScaleMinerPlugin.HelpUrl);
            if (paramForm.ShowDialog() == DialogResult.OK)
            {
                parameter = paramForm.SelectedParameter;

                DocumentSettingInfo setting = CurrentSettings;
                if (setting.NotNull() == true)
                {
                    // The stored entry is changed in place; it reaches the file only when Save
                    // runs.
                    setting.ParameterName = parameter.Name;
                }
                else
                {
                    // A model with no path gets an entry kept by its title in NewProjects until
                    // it is saved, as SetSettingsForDocument does.
                    DocumentSettingInfo newSetting = new DocumentSettingInfo();
                    newSetting.FullName = document.PathName;
                    newSetting.ProjectTitle = document.Title;
                    newSetting.ParameterName = paramForm.SelectedParameter.Name;
                    CurrentSettings = newSetting;
                    // FullName here is the raw PathName, not normalized through FileInfo as in
                    // SetSettingsForDocument, and Name is not set.
                    if (document.PathName.NotEmpty()) DocumentSettings.Add(newSetting); else NewProjects.Add(newSetting);
                }
            }
            return parameter;
        }

        public DocumentSettingInfo SetSettingsForDocument(Document document, bool prompt)
        {
            DocumentSettingInfo currentInfo = null;
            // Matches by full path when both paths are non-empty, or by title for an entry whose
            // FullName is empty; NewProjects is not searched.
            currentInfo = DocumentSettings.Where(p => (p.FullName == document.PathName && p.FullName.NotEmpty() == true) || (p.FullName.IsEmpty() == true && p.ProjectTitle == document.Title)).FirstOrDefault();
            // With no match and prompt false, CurrentSettings keeps its previous value.
            if (currentInfo.IsNull() == true)
            {
                if (prompt == true)
                {
                    ProjectParameterInfo parameter = PromptForParameterSelect(document);
                    if (parameter.NotNull() == true)
                    {
                        DocumentSettingInfo info = new DocumentSettingInfo();
                        info.ParameterName = parameter.Name;
                        if (document.PathName.NotEmpty() == true)
                        {
                            FileInfo file = new FileInfo(document.PathName);
                            info.Name = file.Name;
                            info.FullName = file.FullName;
                            DocumentSettings.Add(info);
                        }
                        else
                        {
                            info.ProjectTitle = document.Title;
                            NewProjects.Add(info);
                        }
                        CurrentSettings = info;
                    }
                }
            }
            else
            {
                CurrentSettings = currentInfo;
            }
            // Only an already stored match is returned. A newly created entry is reachable through
            // CurrentSettings, while the return value stays null.
            return currentInfo;
        }

        public DocumentSettingInfo SetSettingsForSavedDocument(DocumentSavingAsEventArgs args)
        {
            DocumentSettingInfo info = null;
            // Matches by the title the model had before the save-as.
            info = NewProjects.Where(p => p.ProjectTitle == args.Document.Title).FirstOrDefault();

            if (info.NotNull() == true)
            {
                if (args.PathName.NotEmpty() == true)
                {
                    // FileInfo throws on a malformed path; the catch then leaves the entry in
                    // NewProjects with its names unchanged.
                    try
                    {
                        FileInfo file = new FileInfo(args.PathName);
                        info.Name = file.Name;
                        info.FullName = file.FullName;
                        // The Contains check prevents the entry from being added to
                        // DocumentSettings twice.
                        if (DocumentSettings.Contains(info) == false)
                        {
                            DocumentSettings.Add(info);
                            NewProjects.Remove(info);
                        }
                    }
                    catch
                    {
                    }
                }
                // CurrentSettings is set even when the path is empty or could not be parsed.
                CurrentSettings = info;
            }
            return info;
        }
    }
}
