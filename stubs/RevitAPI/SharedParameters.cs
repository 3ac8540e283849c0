// Stand-in for Autodesk Revit's API: the shared parameter file (Application.SharedParametersFilename), in
// Revit's tab-separated text format; creating a group or a definition writes the file, as Revit does:
//   *GROUP	ID	NAME
//   GROUP	1	RaldeRio
//   *PARAM	GUID	NAME	DATATYPE	DATACATEGORY	GROUP	VISIBLE	DESCRIPTION	USERMODIFIABLE
//   PARAM	<guid>	LegendInstanceTypeName	TEXT		1	1		1
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file named by SharedParametersFilename; null when none is named or it does not exist.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename)) return null;
            return DefinitionFile.Read(SharedParametersFilename);
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class DefinitionFile
    {
        internal readonly List<DefinitionGroup> groups = new List<DefinitionGroup>();

        DefinitionFile(string filename) { Filename = filename; }

        public string Filename { get; private set; }
        public DefinitionGroups Groups { get { return new DefinitionGroups(this); } }

        internal static DefinitionFile Read(string filename)
        {
            var file = new DefinitionFile(filename);
            var ids = new Dictionary<string, DefinitionGroup>();
            foreach (var line in File.ReadAllLines(filename).Select(l => l.Split('\t')))
            {
                if (line[0] == "GROUP" && line.Length >= 3)
                {
                    var group = new DefinitionGroup(line[2]) { file = file };
                    ids[line[1]] = group;
                    file.groups.Add(group);
                }
                else if (line[0] == "PARAM" && line.Length >= 7 && ids.ContainsKey(line[5]))
                {
                    ParameterType type;
                    if (!Enum.TryParse(line[3], true, out type)) type = ParameterType.Text;
                    var group = ids[line[5]];
                    group.definitions.Add(new ExternalDefinition { GUID = new Guid(line[1]), Name = line[2], ParameterType = type, ParameterGroup = BuiltInParameterGroup.INVALID, OwnerGroup = group, Visible = line[6] != "0", Description = line.Length > 7 ? line[7] : "" });
                }
            }
            return file;
        }

        internal void Write()
        {
            var text = new StringBuilder();
            text.Append("# This is a Revit shared parameter file.\r\n# Do not edit manually.\r\n*META\tVERSION\tMINVERSION\r\nMETA\t2\t1\r\n*GROUP\tID\tNAME\r\n");
            for (int i = 0; i < groups.Count; i++) text.Append("GROUP\t" + (i + 1) + "\t" + groups[i].Name + "\r\n");
            text.Append("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\r\n");
            for (int i = 0; i < groups.Count; i++)
                foreach (var definition in groups[i].definitions)
                    text.Append("PARAM\t" + definition.GUID + "\t" + definition.Name + "\t" + definition.ParameterType.ToString().ToUpperInvariant() + "\t\t" + (i + 1) + "\t" + (definition.Visible ? "1" : "0") + "\t" + definition.Description + "\t1\r\n");
            File.WriteAllText(Filename, text.ToString());
        }
    }

    public partial class DefinitionGroups : IEnumerable
    {
        readonly DefinitionFile file;

        internal DefinitionGroups(DefinitionFile file) { this.file = file; }

        public int Size { get { return file.groups.Count; } }
        public DefinitionGroup get_Item(string name) { return file.groups.FirstOrDefault(g => g.Name == name); }
        public IEnumerator GetEnumerator() { return file.groups.GetEnumerator(); }

        public DefinitionGroup Create(string name)
        {
            if (get_Item(name) != null) throw new Exceptions.ArgumentException("A group with this name already exists.");
            var group = new DefinitionGroup(name) { file = file };
            file.groups.Add(group);
            file.Write();
            return group;
        }
    }

    public partial class DefinitionGroup
    {
        internal DefinitionFile file;
        internal List<ExternalDefinition> definitions = new List<ExternalDefinition>();

        public Definitions Definitions { get { return new Definitions(this); } }
    }

    public partial class Definitions : IEnumerable
    {
        readonly DefinitionGroup group;

        internal Definitions(DefinitionGroup group) { this.group = group; }

        public int Size { get { return group.definitions.Count; } }
        public Definition get_Item(string name) { return group.definitions.FirstOrDefault(d => d.Name == name); }
        public IEnumerator GetEnumerator() { return group.definitions.GetEnumerator(); }

        /// <summary>A new shared parameter of the group, written to the file.</summary>
        public Definition Create(string name, ParameterType type) { return Create(name, type, true); }

        public Definition Create(string name, ParameterType type, bool visible)
        {
            if (group.file == null) throw new Exceptions.InvalidOperationException("The group is not in a shared parameter file.");
            if (group.file.groups.Any(g => g.definitions.Any(d => d.Name == name))) throw new Exceptions.ArgumentException("A parameter with this name already exists in the file.");
            var definition = new ExternalDefinition { GUID = Guid.NewGuid(), Name = name, ParameterType = type, ParameterGroup = BuiltInParameterGroup.INVALID, OwnerGroup = group, Visible = visible, Description = "" };
            group.definitions.Add(definition);
            group.file.Write();
            return definition;
        }
    }
}
