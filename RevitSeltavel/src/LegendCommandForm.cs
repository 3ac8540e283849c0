using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using RaldeRio;
using RaldeRio.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Diagnostics;
using Autodesk.Revit.UI;
using View = Autodesk.Revit.DB.View;

namespace RevitSeltavel
{
    public partial class LegendCommandForm : Form
    {
        public bool Loading { get; set; }
        public Document Document { get { return Command.Document; } }

        #region Properties

        private const string StampFamilyName = "RaldeRio - Legenda typu - razítko";
        private const string LegendPreferencesFileName = "LegendGenerationPreferences.csxml";
        private const string PluginXmlVersion = "1.0";
        private const string PluginXmlName = "RaldeRio - legend generator";
        private const string LegendInstanceTypeNameParameter = "LegendInstanceTypeName";
        private const double DefaultSheetTableOffsetX = 27.0;
        private const double DefaultSheetTableOffsetY = 22.0;
        private const double DefaultScheduleCellFontSize = 1.4;
        private const double DefaultScheduleColumnFontSize = 1.4;
        private const double DefaultScheduleTitleFontSize = 3.0;

        private string HelpUrl = string.Empty;

        public RevitCommand Command { get; set; }
        public string OperatingFolder { get; private set; }
        public Dictionary<int, string> DocumentCategories { get; set; }
        public Dictionary<int, string> SubCategories { get; set; }
        public List<TypeCategory> TypeCategories { get; set; }
        public List<TitleBlock> TitleBlocks { get; set; }
        public List<TypeSubCategory> TypeSubCategories { get; set; }
        public List<TypeParameter> TypeParameters { get; set; }
        public List<TypeParameter> SelectedParameters
        {
            get
            {
                if (TypeParameters.NotNull())
                {
                    return TypeParameters
                        .Where(p => p.Checked == true)
                        .OrderBy(p => p.Order)
                        .ToList();
                }
                else
                {
                    return null;
                }
            }
        }
        public List<TypeParameter> UnselectedParameters
        {
            get
            {
                if (TypeParameters.NotNull())
                {
                    return TypeParameters
                        .Where(p => p.Checked == false)
                        .OrderBy(p => p.Name)
                        .ToList();
                }
                else
                {
                    return null;
                }
            }
        }
        public TypeCategory SelectedTypeCategory { get { return cb_TypeCategory.SelectedItem as TypeCategory; } }
        public TypeSubCategory SelectedTypeSubCategory { get { return listbox_SubCategory.SelectedItem as TypeSubCategory; } }
        public TitleBlock SelectedTitleBlock { get { return cb_TitleBlocks.SelectedItem as TitleBlock; } }
        public View SourceView { get; private set; }
        public XmlDocument PreferencesXml { get; private set; }
        public string PreferencesFileName { get { return OperatingFolder + "\\" + LegendPreferencesFileName; } }
        public TypeParameter SelectedFilterByParameter { get { return cb_FilterBy.SelectedItem as TypeParameter; } }
        public TypeParameter SelectedGroupByParameter { get { return cb_GroupBy.SelectedItem as TypeParameter; } }
        public List<ScheduleOperatorInfo> Operators { get; private set; }
        public bool UseFiltering
        {
            get
            {
                return cbx_UseFiltering.Checked;
            }
            set
            {
                cbx_UseFiltering.Checked = value;
                cb_FilterBy.Enabled = value;
                cb_FilterOperator.Enabled = value;
                tb_FilterValue.Enabled = value;
            }
        }
        public bool UseGrouping
        {
            get
            {
                return cbx_GroupBy.Checked;
            }
            set
            {
                cbx_GroupBy.Checked = value;
                cb_GroupBy.Enabled = value;
            }
        }
        public ScheduleOperatorInfo SelectedFilterOperator
        {
            get
            {
                return cb_FilterOperator.SelectedItem as ScheduleOperatorInfo;
            }
        }
        public string FilterValue { get { return tb_FilterValue.Text; } set { tb_FilterValue.Text = value; } }
        public double SheetTableOffsetX { get; set; }
        public double SheetTableOffsetY { get; set; }
        public double ScheduleCellFontSize { get; set; }
        public double ScheduleColumnFontSize { get; set; }
        public double ScheduleTitleFontSize { get; set; }

        #endregion

        #region Constructor

        public LegendCommandForm(RevitCommand command, View source, Dictionary<int, string> categories, Dictionary<int, string> subcategories, string helpURL)
        {
            if (DesignMode) return;
            InitializeComponent();
            Command = command;
            SourceView = source;
            DocumentCategories = categories;
            SubCategories = subcategories;
            HelpUrl = helpURL;

            this.Text = SeltavelApplication.GetResourceString("GenerateLegendFormTitle");
            gb_Category.Text = SeltavelApplication.GetResourceString("CategoryGroupBoxText");
            gb_Subcategory.Text = SeltavelApplication.GetResourceString("SubcategoryGrouBoxText");
            gb_Parameters.Text = SeltavelApplication.GetResourceString("ParametersGroupBoxText");
            gb_TitleBlocks.Text = SeltavelApplication.GetResourceString("TitleBlocksGroupBoxText");
            btn_Create.Text = SeltavelApplication.GetResourceString("GenerateButtonTitle");
            btn_Close.Text = SeltavelApplication.GetResourceString("CloseButtonTitle");
            cbx_GroupBy.Text = SeltavelApplication.GetResourceString("CheckBoxUseGrouping");
            cbx_UseFiltering.Text = SeltavelApplication.GetResourceString("CheckBoxUseFiltering");

            dg_Schedulables_NameColumn.HeaderText = SeltavelApplication.GetResourceString("DataGridSchedulables_NameColumn");
            dg_Parameters_GroupColumn.HeaderText = SeltavelApplication.GetResourceString("DataGridParameters_GroupColumn");
            dg_Parameters_NameColumn.HeaderText = SeltavelApplication.GetResourceString("DataGridParameters_ParameterColumn");
            dg_Parameters_TextColumn.HeaderText = SeltavelApplication.GetResourceString("DataGridParameters_TextColumn");
            dg_Parameters_WidthColumn.HeaderText = SeltavelApplication.GetResourceString("DataGridParameters_WidthColumn");


            mi_Settings.Text = SeltavelApplication.GetResourceString("MenuItemSettings");
            mi_LoadProfile.Text = SeltavelApplication.GetResourceString("MenuItemLoadProfile");
            mi_SaveProfil.Text = SeltavelApplication.GetResourceString("MenuItemSaveProfile");
            mi_Options.Text = SeltavelApplication.GetResourceString("MenuItemOptions");

            dg_Parameters.AutoGenerateColumns = false;
            dg_SchedulableFields.AutoGenerateColumns = false;

            SheetTableOffsetX = DefaultSheetTableOffsetX;
            SheetTableOffsetY = DefaultSheetTableOffsetY;

            ScheduleColumnFontSize = DefaultScheduleColumnFontSize;
            ScheduleCellFontSize = DefaultScheduleCellFontSize;
            ScheduleTitleFontSize = DefaultScheduleTitleFontSize;

            Operators = new List<ScheduleOperatorInfo>();
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.HasParameter, SeltavelApplication.GetResourceString("OperatorNameParameterExists"))); //obsahuje parametr
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.Equal, SeltavelApplication.GetResourceString("OperatorNameEquals"))); //rovná se
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotEqual, SeltavelApplication.GetResourceString("OperatorNameNotEqual"))); //nerovná se
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.BeginsWith, SeltavelApplication.GetResourceString("OperatorNameBeginsWith"))); //začíná textem
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotBeginsWith, SeltavelApplication.GetResourceString("OperatorNameBeginsWithNot"))); //***začíná textem
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.Contains, SeltavelApplication.GetResourceString("OperatorNameContains"))); // obsahuje
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotContains, SeltavelApplication.GetResourceString("OperatorNameContainsNot"))); // neobsahuje
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.EndsWith, SeltavelApplication.GetResourceString("OperatorNameEndsWith"))); //končí textem
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotEndsWith, SeltavelApplication.GetResourceString("OperatorNameEndsWithNot"))); //***končí textem
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.GreaterThan, SeltavelApplication.GetResourceString("OperatorNameIsGreater"))); //je větší
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.GreaterThanOrEqual, SeltavelApplication.GetResourceString("OperatorNameIsGreaterOrEqual"))); // je větši nebo rovno
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.LessThan, SeltavelApplication.GetResourceString("OperatorNameIsLess"))); // je menší
            Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.LessThanOrEqual, SeltavelApplication.GetResourceString("OperatorNameIsLessOrEqual"))); //je menší nebo rovno


            cb_FilterOperator.DataSource = Operators;
            cb_FilterOperator.ValueMember = "Type";
            cb_FilterOperator.DisplayMember = "Text";

            AssignTooltipEventToAllControls();
            PrepareEnvironment();
            LoadDataFromProject();
        }

        #endregion

        #region Events

        private void cb_TypeCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            Loading = true;
            LoadSubcategories(true);
        }

        private void lb_SubCategory_SelectedValueChanged(object sender, EventArgs e)
        {
            if (listbox_SubCategory.SelectedValue == null)
            {
                dg_Parameters.DataSource = null;
                return;
            }

            if (SelectedTypeSubCategory.IsNull()) return;

            LoadParameters();
        }

        private void cb_TitleBlocks_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreferences();
        }

        private void btn_Create_Click(object sender, EventArgs e)
        {
            GenerateTypeLegend();
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_Up_Click(object sender, EventArgs e)
        {
            if (dg_Parameters.SelectedRows.Count == 1 && SelectedTypeCategory.NotNull())
            {
                if (dg_Parameters.SelectedRows[0].Index > 0)
                {
                    var row_current = dg_Parameters.SelectedRows[0];
                    var row_upper = dg_Parameters.Rows[dg_Parameters.SelectedRows[0].Index - 1];
                    var par_current = row_current.DataBoundItem as TypeParameter;
                    var par_upper = row_upper.DataBoundItem as TypeParameter;

                    var tmpOrder = par_current.Order;
                    par_current.Order = par_upper.Order;
                    par_upper.Order = tmpOrder;
                    TypeParameters = TypeParameters.OrderBy(p => p.Order).ToList();

                    ParameterBindingSource.DataSource = SelectedParameters; //setting bindings to grid

                    ParameterBindingSource.Position = row_upper.Index; //setting focus to list

                    UpdatePreferences();
                }
            }
        }

        private void btn_Down_Click(object sender, EventArgs e)
        {
            if (dg_Parameters.SelectedRows.Count == 1 && SelectedTypeCategory.NotNull())
            {
                if (dg_Parameters.SelectedRows[0].Index != dg_Parameters.Rows.Count - 1)
                {
                    var row_current = dg_Parameters.SelectedRows[0];
                    var row_downer = dg_Parameters.Rows[dg_Parameters.SelectedRows[0].Index + 1];
                    var par_current = row_current.DataBoundItem as TypeParameter;
                    var par_downer = row_downer.DataBoundItem as TypeParameter;

                    int tmpOrder = par_current.Order;
                    par_current.Order = par_downer.Order;
                    par_downer.Order = tmpOrder;
                    TypeParameters = TypeParameters.OrderBy(p => p.Order).ToList();

                    SelectedTypeCategory.Update(PreferencesXml, SelectedTypeCategory, SelectedTitleBlock, TypeParameters, SelectedFilterByParameter, SelectedGroupByParameter, UseGrouping, UseFiltering, SelectedFilterOperator, FilterValue, false);

                    ParameterBindingSource.DataSource = SelectedParameters; //setting bindings to grid

                    ParameterBindingSource.Position = row_downer.Index; //setting focus to list
                    UpdatePreferences();
                }
            }
        }

        private void btn_AddColumn_Click(object sender, EventArgs e)
        {
            if (dg_SchedulableFields.SelectedRows.Count == 1)
            {
                TypeParameter currentPar = (TypeParameter)SchedulableParameterBindingSource.Current;
                currentPar.Checked = true;
                currentPar.Width = currentPar.DefaultWidth;

                var ct = TypeParameters.Where(p => p.Checked == true).Count();
                currentPar.Order = ct;

                UpdatePreferences();

                SchedulableParameterBindingSource.DataSource = UnselectedParameters; //setting bindings to grid
                ParameterBindingSource.DataSource = SelectedParameters; //setting bindings to grid

                string filterbyparid = "*";
                string groupbyparid = "*";

                if (UseFiltering)
                {
                    filterbyparid = SelectedTypeCategory.FilterByParameterID;
                }
                if (UseGrouping)
                {
                    groupbyparid = SelectedTypeCategory.GroupByParameterID;
                }

                FilterByBindingSource.DataSource = SelectedParameters.Where(p => p.IsFilterable == true).OrderBy(p => p.Name).ToList();
                GroupByBindingSource.DataSource = SelectedParameters.Where(p => p.IsFilterable == true).OrderBy(p => p.Name).ToList();


                if (UseFiltering)
                {
                    SetDatasourcePositionByParameter(FilterByBindingSource, filterbyparid);
                }

                if (UseGrouping)
                {
                    SetDatasourcePositionByParameter(GroupByBindingSource, groupbyparid);

                }


                UpdatePreferences();
            }
        }

        private void btn_RemoveColumn_Click(object sender, EventArgs e)
        {
            if (dg_Parameters.SelectedRows.Count == 1)
            {
                TypeParameter currentPar = (TypeParameter)ParameterBindingSource.Current;
                currentPar.Checked = false;
                currentPar.Order = -1;

                UpdatePreferences();

                ParameterBindingSource.DataSource = SelectedParameters; //setting bindings to grid
                SchedulableParameterBindingSource.DataSource = UnselectedParameters; //setting bindings to grid

                string filterbyparid = "*";
                string groupbyparid = "*";

                if (UseFiltering)
                {
                    filterbyparid = SelectedTypeCategory.FilterByParameterID;
                }
                if (UseGrouping)
                {
                    groupbyparid = SelectedTypeCategory.GroupByParameterID;
                }

                FilterByBindingSource.DataSource = SelectedParameters.Where(p => p.IsFilterable == true).OrderBy(p => p.Name).ToList();
                GroupByBindingSource.DataSource = SelectedParameters.Where(p => p.IsFilterable == true).OrderBy(p => p.Name).ToList();

                if (UseFiltering)
                {
                    SetDatasourcePositionByParameter(FilterByBindingSource, filterbyparid);
                }

                if (UseGrouping)
                {
                    SetDatasourcePositionByParameter(GroupByBindingSource, groupbyparid);
                }


                UpdatePreferences();

            }
        }

        private void dg_Parameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            UpdatePreferences();
        }

        private void LegendCommandForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SavePreferences();
        }

        private void cbx_GroupBy_CheckedChanged(object sender, EventArgs e)
        {
            cb_GroupBy.Enabled = UseGrouping;
            UpdatePreferences();
        }

        private void cbx_UseFiltering_CheckedChanged(object sender, EventArgs e)
        {
            cb_FilterBy.Enabled = UseFiltering;
            cb_FilterOperator.Enabled = UseFiltering;
            tb_FilterValue.Enabled = UseFiltering;
            UpdatePreferences();
        }

        private void cb_FilterBy_SelectedValueChanged(object sender, EventArgs e)
        {

            UpdatePreferences();
            UpdateOperatorDatasource(SelectedFilterByParameter, SelectedFilterOperator);

        }

        private void cb_GroupBy_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdatePreferences();
        }

        private void mi_LoadProfile_Click(object sender, EventArgs e)
        {
            if (OFD.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    TypeCategories.Clear();
                    TypeSubCategories.Clear();
                    TypeParameters.Clear();
                    SelectedParameters.Clear();
                    UnselectedParameters.Clear();
                    SchedulableParameterBindingSource.DataSource = null;
                    ParameterBindingSource.DataSource = null;
                    FilterByBindingSource.DataSource = null;
                    GroupByBindingSource.DataSource = null;
                    PreferencesXml.Load(OFD.FileName);

                    Loading = true;
                    
                    LoadTitleBlocks();
                    LoadCategories(false);
                    Loading = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void mi_SaveProfil_Click(object sender, EventArgs e)
        {
            if (SFD.ShowDialog() == DialogResult.OK)
            {
                PreferencesXml.Save(SFD.FileName);
            }
        }

        private void mi_Options_Click(object sender, EventArgs e)
        {
            OptionsForm frmOptions = new OptionsForm(this);
            frmOptions.ShowDialog();
        }

        private void dg_Parameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 4)
            {
                string formattedvalue = e.FormattedValue.ToString();

                if (!formattedvalue.ConvertToInt32().HasValue || formattedvalue.ConvertToInt32().Value <= 0)
                {
                    e.Cancel = true;
                    TaskDialog.Show(SeltavelApplication.GetResourceString("Error_ColumnWidthCaption"), SeltavelApplication.GetResourceString("Error_ColumnWidthValue", e.FormattedValue.ConvertToString(false)));
                }
            }

        }

        private void OnLegendCommandFormHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Process.Start(HelpUrl + @"#LegendGenerator");
        }

        #endregion

        private void cb_FilterOperator_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdatePreferences();
        }

        #region Public Methods

        public void PrepareEnvironment()
        {
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            path += "\\RaldeRio\\";
            var di = new DirectoryInfo(path);
            if (!di.Exists) { di.Create(); }

            path += "Legend Generator\\";
            di = new DirectoryInfo(path);
            if (!di.Exists) { di.Create(); }

            OperatingFolder = di.FullName;
        }

        public void LoadDataFromProject()
        {
            bool useprefs;

            Loading = true;
            useprefs = LoadPreferences(false, true);
            LoadTitleBlocks();
            LoadCategories(!useprefs);
            if (!useprefs) LoadPreferences(true, false);
            Loading = false;
        }

        public void UpdatePreferences()
        {
            if (!Loading)
            {
                if (SelectedTypeCategory.NotNull())
                {
                    SelectedTypeCategory.Update(PreferencesXml, SelectedTypeCategory, null,
                    TypeParameters, SelectedFilterByParameter, SelectedGroupByParameter, UseGrouping, UseFiltering,
                    SelectedFilterOperator, FilterValue, true);
                }

                if (PreferencesXml.NotNull())
                {
                    var xmlSettings = PreferencesXml.SelectSingleNode("Plugin/Settings");
                    if (xmlSettings.NotNull())
                    {
                        xmlSettings.Attributes[0].Value = SheetTableOffsetX.ToString();
                        xmlSettings.Attributes[1].Value = SheetTableOffsetY.ToString();
                        xmlSettings.Attributes[2].Value = ScheduleTitleFontSize.ToString();
                        xmlSettings.Attributes[3].Value = ScheduleColumnFontSize.ToString();
                        xmlSettings.Attributes[4].Value = ScheduleCellFontSize.ToString();
                    }


                    foreach (var category in TypeCategories)
                    {
                        category.UpdateXml(PreferencesXml, SelectedTypeCategory);
                    }
                }
            }
        }

        public void CreatePreferences()
        {
            var pref = new FileInfo(PreferencesFileName);
            if (!pref.Directory.Exists)
            {
                pref.Directory.Create();
            }


            PreferencesXml = new XmlDocument();

            XmlNode docNode = PreferencesXml.CreateXmlDeclaration(PluginXmlVersion, "UTF-8", null);
            PreferencesXml.AppendChild(docNode);

            XmlNode xmlHeader = PreferencesXml.CreateElement("Header");
            XmlAttribute attributeVersion = PreferencesXml.CreateAttribute("Version");
            attributeVersion.Value = PluginXmlVersion;
            XmlAttribute attributePlugin = PreferencesXml.CreateAttribute("Plugin");
            attributePlugin.Value = PluginXmlName;

            xmlHeader.Attributes.Append(attributePlugin);
            xmlHeader.Attributes.Append(attributeVersion);



            XmlNode xmlSettings = PreferencesXml.CreateElement("Settings");
            XmlAttribute attributeOffsetX = PreferencesXml.CreateAttribute("SheetTableOffsetX");
            XmlAttribute attributeOffsetY = PreferencesXml.CreateAttribute("SheetTableOffsetY");
            XmlAttribute attributeCellFS = PreferencesXml.CreateAttribute("ScheduleCellFontSize");
            XmlAttribute attributeColumnFS = PreferencesXml.CreateAttribute("ScheduleColumnFontSize");
            XmlAttribute attributeTitleFS = PreferencesXml.CreateAttribute("ScheduleTitleFontSize");
            attributeOffsetX.Value = DefaultSheetTableOffsetX.ToString();
            attributeOffsetY.Value = DefaultSheetTableOffsetY.ToString();
            attributeCellFS.Value = DefaultScheduleCellFontSize.ToString();
            attributeColumnFS.Value = DefaultScheduleColumnFontSize.ToString();
            attributeTitleFS.Value = DefaultScheduleTitleFontSize.ToString();
            xmlSettings.Attributes.Append(attributeOffsetX);
            xmlSettings.Attributes.Append(attributeOffsetY);
            xmlSettings.Attributes.Append(attributeTitleFS);
            xmlSettings.Attributes.Append(attributeColumnFS);
            xmlSettings.Attributes.Append(attributeCellFS);

            XmlNode xmlCategories = PreferencesXml.CreateElement("Categories");

            XmlNode root = PreferencesXml.CreateElement("Plugin");

            XmlNode xmlCategory;

            XmlNode xmlParameters;
            XmlNode xmlParameter;
            foreach (TypeCategory category in TypeCategories)
            {
                xmlCategory = category.GetXmlNode(PreferencesXml, SelectedTypeCategory);
                xmlParameters = PreferencesXml.CreateElement("Parameters");
                if (TypeParameters.NotNull())
                {
                    foreach (TypeParameter parameter in TypeParameters)
                    {
                        xmlParameter = parameter.GetXmlNode(PreferencesXml);
                        xmlParameters.AppendChild(xmlParameter);
                    }
                }
                xmlCategory.AppendChild(xmlParameters);
                xmlCategories.AppendChild(xmlCategory);
            }

            root.AppendChild(xmlHeader);
            root.AppendChild(xmlSettings);
            root.AppendChild(xmlCategories);
            PreferencesXml.AppendChild(root);
            PreferencesXml.Save(PreferencesFileName);
        }

        public void LoadCategories(bool setfirst)
        {
            XmlNode xmlCategories;

            int? idtoselect = null;

            FilteredElementCollector cat;

            TypeCategory category;

            TypeCategories = new List<TypeCategory>();

            if (PreferencesXml.NotNull())
            {
                xmlCategories = PreferencesXml.SelectSingleNode("Plugin/Categories");
                foreach (XmlNode node in xmlCategories.ChildNodes)
                {
                    if (node.Attributes[2].Value == "True")
                    {
                        idtoselect = node.Attributes[1].Value.ConvertToInt32().Value;
                    }
                }
            }

            foreach (KeyValuePair<int, string> item in DocumentCategories.OrderBy(p => p.Value))
            {
                cat = new FilteredElementCollector(Document);
                if (cat.OfCategoryId(new ElementId(item.Key)).ToElements().Where(p => p.GetTypeId().IntegerValue != ElementId.InvalidElementId.IntegerValue).Count() > 0)
                {
                    category = new TypeCategory
                    {
                        Name = item.Value,
                        ID = item.Key
                    };
                    if (!setfirst) category.TitleBlockID = category.GetTitleBlockID(PreferencesXml);
                    TypeCategories.Add(category);
                }
            }

            cb_TypeCategory.DataSource = TypeCategories;
            cb_TypeCategory.DisplayMember = "Name";
            cb_TypeCategory.ValueMember = "ID";

            if (setfirst)
            {
                try
                {
                    cb_TypeCategory.SelectedIndex = 0;
                }
                catch { }
            }
            else
            {
                if (idtoselect.HasValue)
                {
                    TypeCategory toselect = TypeCategories
                                            .Where(p => p.ID == idtoselect.Value)
                                            .FirstOrDefault();

                    cb_TypeCategory.SelectedItem = toselect;
                }
            }
        }

        public void LoadTitleBlocks()
        {
            TitleBlocks = new List<TitleBlock>();

            GetStampSymbol();

            var collector = new FilteredElementCollector(Document);

            var collection = collector.OfCategory(BuiltInCategory.OST_TitleBlocks).OfType<FamilySymbol>().ToList();

            foreach (var titleBlock in collection)
            {
                var box = new TitleBlock(titleBlock);
                TitleBlocks.Add(box);
            }

            TitleBlocks = TitleBlocks.OrderBy(p => p.Name).ToList();

            cb_TitleBlocks.DataSource = TitleBlocks;
            cb_TitleBlocks.DisplayMember = "DisplayName";
            cb_TitleBlocks.ValueMember = "ID";

            try
            {
                TitleBlock tobeloaded = TitleBlocks
                .Where(p => p.Name == StampFamilyName)
                .FirstOrDefault();
                if (tobeloaded.NotNull())
                {
                    cb_TitleBlocks.SelectedItem = tobeloaded;
                }
            }
            catch
            { }

            cb_TitleBlocks.Update();
        }

        public void LoadSubcategories(bool setfirst)
        {
            TypeSubCategories = new List<TypeSubCategory>();
            if (SelectedTypeCategory.IsNull()) return;

            ElementCategoryFilter filter = new ElementCategoryFilter(new ElementId(SelectedTypeCategory.ID));
            FilteredElementCollector collector = new FilteredElementCollector(Document);
            collector.WherePasses(filter);
            SubCategories.Clear();

            foreach (Element elem in collector)
            {
                int id = elem.GetTypeId().IntegerValue;
                if (id == ElementId.InvalidElementId.IntegerValue)
                {
                    continue;
                }
                if (!SubCategories.Keys.Contains(id))
                {
                    SubCategories.Add(id, elem.Name);
                }
            }

            foreach (KeyValuePair<int, string> item in SubCategories.OrderBy(p => p.Value))
            {
                TypeSubCategory typesubcategory = new TypeSubCategory
                {
                    Name = item.Value,
                    TypeID = item.Key
                };
                TypeSubCategories.Add(typesubcategory);
            }

            listbox_SubCategory.DataSource = TypeSubCategories;
            listbox_SubCategory.DisplayMember = "Name";
            listbox_SubCategory.ValueMember = "TypeID";
            listbox_SubCategory.SelectedValueChanged -= new EventHandler(lb_SubCategory_SelectedValueChanged);
            listbox_SubCategory.SelectedValueChanged += new EventHandler(lb_SubCategory_SelectedValueChanged);
            lb_SubCategory_SelectedValueChanged(listbox_SubCategory, null);

            if (setfirst)
            {
                try
                {
                    listbox_SubCategory.SelectedIndex = 0;
                }
                catch { }
            }

            if (SelectedTypeCategory.NotNull() && TitleBlocks.NotNull())
            {
                var titleblock = TitleBlocks
                    .Where(p => p.ID == SelectedTypeCategory.TitleBlockID)
                    .FirstOrDefault();

                cb_TitleBlocks.SelectedItem = titleblock;

            }
        }

        public void LoadParameters()
        {
            Loading = true;
            ParameterBindingSource.DataSource = null;
            FilterByBindingSource.DataSource = null;
            GroupByBindingSource.DataSource = null;

            TypeParameters = new List<TypeParameter>();
            if (SelectedTypeSubCategory.IsNull()) return;
            RefreshInstanceParameter(SelectedTypeCategory.ID);

            string fieldName;
            List<SchedulableField> schedulableFields;
            using (Transaction trans = new Transaction(Document, "PreCreating Schedule - getting schedulable fields"))
            {
                trans.Start();

                ElementCategoryFilter scheduleCategoryFilter = new ElementCategoryFilter(new ElementId(SelectedTypeCategory.ID));
                FilteredElementCollector elementCollector = new FilteredElementCollector(Document);
                elementCollector.WherePasses(scheduleCategoryFilter);
                int scheduleCount = 0;
                foreach (Element element in elementCollector.ToElements())
                {
                    FamilySymbol symbol = element as FamilySymbol;
                    if (symbol.IsNull() || symbol.Id.IntegerValue != SelectedTypeSubCategory.TypeID)
                    {
                        continue;
                    }
                    scheduleCount++;

                    Line line = Line.CreateBound(new XYZ(10, 0, 0), new XYZ(25, 0, 0));
                    ElementCategoryFilter levelFilter = new ElementCategoryFilter(BuiltInCategory.OST_Levels);
                    FilteredElementCollector levelElements = new FilteredElementCollector(Document);
                    levelElements.WherePasses(levelFilter);
                    Level level = levelElements.OfType<Level>().First();
                    Element wall = Wall.Create(Document, line, level.Id, false);
                    FamilyInstance instance = Document.Create.NewFamilyInstance(new XYZ(15, 0, 0), symbol, wall, level, StructuralType.NonStructural);

                    var parameters = instance.Parameters.OfType<Parameter>().ToList();

                    ViewSchedule schedule = ViewSchedule.CreateSchedule(Document, new ElementId(SelectedTypeCategory.ID), ElementId.InvalidElementId);
                    schedule.Name = "Temp - tabulka - " + SelectedTypeSubCategory.Name + " - " + scheduleCount;
                    schedulableFields = schedule.Definition.GetSchedulableFields().ToList();

                    List<string> fieldsids = new List<string>();
                    List<string> addedparameterids = new List<string>();


                    foreach (SchedulableField field in schedulableFields)
                    {
                        fieldName = field.GetName(Document);

                        if (field.FieldType == ScheduleFieldType.Count)
                        {
                            TypeParameter tp = new TypeParameter(fieldName, field.ParameterId.IntegerValue.ToString() + "_" + fieldName, field.ParameterId.IntegerValue);
                            tp.IsComputed = true;

                            if (!TypeParameters.Any(u => u.UniqueID == tp.UniqueID))
                            {
                                TypeParameters.Add(tp);
                                if (!tp.SetFromPreferences(PreferencesXml, SelectedTypeCategory))
                                {
                                    tp.Order = TypeParameters.Count;
                                }
                            }
                        }
                        if (symbol.Parameters.OfType<Parameter>().Where(p => p.Id.IntegerValue == field.ParameterId.IntegerValue).ToList().Count > 0)
                        {
                            TypeParameter tp = new TypeParameter(fieldName, field.ParameterId.IntegerValue.ToString() + "_" + fieldName, field.ParameterId.IntegerValue);
                            tp.IsModel = true;
                            var par = symbol.get_Parameter(fieldName);
                            if (par.NotNull())
                            {
                                tp.DataType = par.StorageType.ToString();
                            }


                            if (!TypeParameters.Any(u => u.UniqueID == tp.UniqueID))
                            {
                                TypeParameters.Add(tp);
                                if (!tp.SetFromPreferences(PreferencesXml, SelectedTypeCategory))
                                {
                                    tp.Order = TypeParameters.Count;
                                }
                            }

                        }

                        foreach (Parameter par in parameters)
                        {
                            if (par.Id.IntegerValue == field.ParameterId.IntegerValue)
                            {
                                TypeParameter tp = new TypeParameter(fieldName, field.ParameterId.IntegerValue.ToString() + "_" + fieldName, field.ParameterId.IntegerValue);
                                tp.IsModel = true;

                                if (!TypeParameters.Any(u => u.UniqueID == tp.UniqueID))
                                {
                                    tp.DataType = par.StorageType.ToString();
                                    TypeParameters.Add(tp);
                                    if (!tp.SetFromPreferences(PreferencesXml, SelectedTypeCategory))
                                    {
                                        tp.Order = TypeParameters.Count;
                                    }
                                }



                            }
                        }
                    }
                }
                trans.RollBack();
            }
            TypeParameters = TypeParameters.OrderBy(p => p.Order).ToList();
            int counter = 1;
            foreach (TypeParameter tp in TypeParameters)
            {
                if (tp.Checked)
                {
                    tp.Order = counter;
                    counter++;
                }
                else
                {
                    tp.Order = -1;
                }
                tp.Update(PreferencesXml, SelectedTypeCategory);
            }
            SelectedTypeCategory.SetFromPreferences(PreferencesXml, SelectedTypeCategory);
            UseGrouping = SelectedTypeCategory.UseGrouping;
            UseFiltering = SelectedTypeCategory.UseFiltering;
            FilterValue = SelectedTypeCategory.FilterValue;
            SetSelectedOperator(SelectedTypeCategory.FilterOperator);
            SchedulableParameterBindingSource.DataSource = UnselectedParameters;
            ParameterBindingSource.DataSource = SelectedParameters;

            FilterByBindingSource.DataSource = SelectedParameters.Where(p => p.IsFilterable == true).OrderBy(p => p.Name).ToList();
            GroupByBindingSource.DataSource = SelectedParameters.Where(p => p.IsFilterable == true).OrderBy(p => p.Name).ToList();
            SetDatasourcePositionByParameter(FilterByBindingSource, SelectedTypeCategory.FilterByParameterID);
            if (UseGrouping)
            {
                SetDatasourcePositionByParameter(GroupByBindingSource, SelectedTypeCategory.GroupByParameterID);
            }

            dg_Schedulable_IDColumn.Visible = false;
            dg_Parameters_CheckedColumn.Visible = false;
            dg_Parameters_IDColumn.Visible = false;

            Loading = false;
        }

        public bool LoadPreferences(bool create, bool errordlg)
        {
            if (File.Exists(PreferencesFileName))
            {
                PreferencesXml = new XmlDocument();
                PreferencesXml.Load(PreferencesFileName);
                XmlNode header = PreferencesXml.SelectSingleNode("Plugin/Header");
                if (header.IsNull() || header.Attributes.Count == 0 || header.Attributes[0].Value != PluginXmlName)
                {
                    if (errordlg) TaskDialog.Show(RevitApplication.GetResourceString("PreferencesErrorCaption"), RevitApplication.GetResourceString("PreferencesErrorPluginName"));
                    if (create) CreatePreferences(); else PreferencesXml = null;
                    return false;
                }
                if (header.IsNull() || header.Attributes.Count < 2 || header.Attributes[1].Value != PluginXmlVersion)
                {
                    if (errordlg) TaskDialog.Show(RevitApplication.GetResourceString("PreferencesErrorCaption"), RevitApplication.GetResourceString("PreferencesErrorPluginVersion"));
                    if (create) CreatePreferences(); else PreferencesXml = null;
                    return false;
                }

                XmlNode xmlSettings = PreferencesXml.SelectSingleNode("Plugin/Settings");
                SheetTableOffsetX = xmlSettings.Attributes[0].Value.ConvertToDouble().Value;
                SheetTableOffsetY = xmlSettings.Attributes[1].Value.ConvertToDouble().Value;
                ScheduleTitleFontSize = xmlSettings.Attributes[2].Value.ConvertToDouble().Value;
                ScheduleColumnFontSize = xmlSettings.Attributes[3].Value.ConvertToDouble().Value;
                ScheduleCellFontSize = xmlSettings.Attributes[4].Value.ConvertToDouble().Value;

                XmlNode xmlCategories = PreferencesXml.SelectSingleNode("Plugin/Categories");

                foreach (XmlNode node in xmlCategories.ChildNodes)
                {
                    if (node.Attributes[2].Value == "True")
                    {
                        if (TypeCategories.NotNull())
                        {
                            foreach (TypeCategory category in TypeCategories)
                            {
                                if (category.ID == node.Attributes[1].Value.ConvertToInt32().Value)
                                {
                                    try
                                    {
                                        cb_TypeCategory.SelectedItem = category;
                                        break;
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                    }
                }
                return true;
            }
            else
            {
                if (create)
                {
                    CreatePreferences();
                }
                return false;
            }
        }

        public void SavePreferences()
        {
            foreach (TypeCategory category in TypeCategories)
            {
                category.Update(PreferencesXml, SelectedTypeCategory, SelectedTitleBlock, TypeParameters,
                    SelectedFilterByParameter, SelectedGroupByParameter, UseGrouping, UseFiltering, SelectedFilterOperator, FilterValue, false);

            }
            try
            {
                PreferencesXml.Save(PreferencesFileName);
            }
            catch (Exception ex)
            {
                TaskDialog.Show(SeltavelApplication.GetResourceString("OptionsFormError"), SeltavelApplication.GetResourceString("Error_SaveSettings", ex.Message));
            }


        }

        public ElementId CreateTextTypeNoteIfNotExists(Document document, string name, double textsizemm)
        {
            ElementId result = null;
            ElementClassFilter filter = new ElementClassFilter(typeof(TextNoteType));
            FilteredElementCollector collector = new FilteredElementCollector(document);

            List<TextNoteType> tts = collector.WherePasses(filter).OfType<TextNoteType>().ToList();

            List<TextNoteType> selectedTTs = tts
                .Where(p => p.Name == name)
                .ToList();

            TextNoteType selectedTT = null;

            if (selectedTTs.Count == 1)
            {
                selectedTT = selectedTTs[0];
                result = selectedTT.Id;
            }
            else
            {
                TextNoteType tnt = collector.WherePasses(filter).OfType<TextNoteType>().First();
                if (tnt != null)
                {
                    selectedTT = tnt.Duplicate(name) as TextNoteType;
                    selectedTT.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(textsizemm / 0.3048 / 1000);
                    selectedTT.get_Parameter(BuiltInParameter.LINE_SPACING_RULE).Set(0);
                    selectedTT.get_Parameter(BuiltInParameter.LINE_SPACE).Set(0);
                    selectedTT.get_Parameter(BuiltInParameter.LEADER_OFFSET_SHEET).Set(0);
                    selectedTT.get_Parameter(BuiltInParameter.TEXT_FONT).Set("Arial");
                    selectedTT.Name = name;
                    result = selectedTT.Id;
                }

            }
            return result;
        }

        public ViewCreationResult CreateViewLegend(int ElementID)
        {
            var viewCreationResult = new ViewCreationResult();

            double maxY = 0;

            using (Transaction trans = new Transaction(Document, "Creating Legend"))
            {
                trans.Start();
                ElementId duplicatedViewId = SourceView.Duplicate(ViewDuplicateOption.WithDetailing);
                View docDuplicateView = Document.GetElement(duplicatedViewId) as View;
                docDuplicateView.DetailLevel = ViewDetailLevel.Fine;
                viewCreationResult.ViewObject = docDuplicateView;
                Element legendElement = RevitExtensions.GetElementByID(Document, ElementID);

                try
                {
                    double rcount = 0;

                    string legendName = cb_TypeCategory.Text + " - " + legendElement.Name;

                    string fromCatText = cb_TypeCategory.Text + " - " + legendElement.Name;
                    double legendCount = 1;
                    do
                    {
                        ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
                        FilteredElementCollector collector = new FilteredElementCollector(Document);
                        rcount = collector.WherePasses(filter).OfType<View>().Where(p => p.Name == legendName).Count();
                        if (rcount > 0) legendName = fromCatText + legendCount.ToString();
                        legendCount++;
                    } while (rcount > 0);
                    // ^^ cycle to create the label of the legend.

                    docDuplicateView.Name = legendName;
                    var elems = docDuplicateView.SelectByBuiltInCategory(Document, BuiltInCategory.OST_LegendComponents);
                    Element labelAtributeElem = null;
                    if (elems.Count() > 0)
                    {
                        labelAtributeElem = elems.First();
                    }
                    if (labelAtributeElem != null)
                    {
                        Parameter par = labelAtributeElem.get_Parameter(BuiltInParameter.LEGEND_COMPONENT);
                        par.Set(new ElementId(ElementID));

                        par = labelAtributeElem.get_Parameter(BuiltInParameter.LEGEND_COMPONENT_VIEW);
                        par.Set(-7);

                        // Calculating the offset. The view should be placed at the origin, otherwise Seltavel crashes with MathException: vector is null (in CurveLoop.GetPlane() method)
                        BoundingBoxXYZ bb = labelAtributeElem.get_BoundingBox(docDuplicateView);
                        XYZ pnt = (bb.Min + bb.Max) / 2;
                        labelAtributeElem.Location.Move(new XYZ(-pnt.X, -pnt.Y, -pnt.Z));
                        bb = labelAtributeElem.get_BoundingBox(docDuplicateView);
                        maxY = bb.Max.Y;
                    }


                    FilteredElementCollector alsoCollector = docDuplicateView.SelectAll(Document);
                    if (labelAtributeElem != null) alsoCollector.Exclude(labelAtributeElem.Id);
                    alsoCollector.DeleteAll(Document);

                    viewCreationResult.ViewObject = docDuplicateView;
                    viewCreationResult.Status = CreationStatus.Success;
                    trans.Commit();
                }
                catch (Exception e)
                {
                    viewCreationResult.Exception = e;
                    viewCreationResult.Status = CreationStatus.Error;
                    trans.RollBack();
                    TaskDialog.Show(SeltavelApplication.GetResourceString("LegendCreationError"), "ViewLegend: " + e.Message);
                }
            }
            return viewCreationResult;
        }

        public ViewCreationResult CreateViewSchedule(ViewCreationResult legendResult, TypeCategory category, TypeSubCategory subcategory)
        {
            ViewCreationResult result = new ViewCreationResult();
            ViewSchedule schedule = null;

            if (legendResult.Name == "") return result;

            using (Transaction trans = new Transaction(Document, "Creating Schedule"))
            {
                try
                {
                    trans.Start();
                    Element selectedType = RevitExtensions.GetElementByID(Document, subcategory.TypeID);
                    var selectedTypeID = selectedType.Id;
                    ScheduleField baseFilterField = null;

                    schedule = ViewSchedule.CreateSchedule(Document, new ElementId(category.ID));
                    schedule.Name = legendResult.Name + " - tabulka";
                    schedule.Definition.IsItemized = !cbx_GroupBy.Checked;
                    schedule.Definition.ShowGrandTotal = true;
                    schedule.Definition.ShowGrandTotalCount = true;
                    schedule.Definition.ShowGrandTotalTitle = true;
                    schedule.Definition.GrandTotalTitle = "Total";
                    var schedulableFields = schedule.Definition.GetSchedulableFields();

                    List<ScheduleField> fields = new List<ScheduleField>();

                    var checkedparameters = TypeParameters.Where(p => p.Checked == true);

                    foreach (SchedulableField field in schedulableFields)
                    {

                        ScheduleField tempfield = null;
                        string fieldname = field.GetName(Document);
                        string fieldidstr = field.ParameterId.IntegerValue.ToString() + "_" + fieldname;
                        bool fieldisinstancetypenameparam = fieldname == LegendInstanceTypeNameParameter;
                        bool fieldisinstancetypenamehasbeenadded = false;
                        if (checkedparameters.Count(p => p.UniqueID == fieldidstr) > 0)
                        {
                            TypeParameter tpar = checkedparameters.Where(p => p.UniqueID == fieldidstr).First();
                            bool fieldalreadyadded = false;

                            IList<ScheduleFieldId> fieldids = schedule.Definition.GetFieldOrder();
                            foreach (ScheduleFieldId scheduleFieldId in fieldids)
                            {
                                if ((schedule.Definition.GetField(scheduleFieldId).GetSchedulableField() == field))
                                {
                                    fieldalreadyadded = true;
                                    break;
                                }
                            }
                            if (!fieldalreadyadded)
                            {
                                tempfield = schedule.Definition.AddField(field);
                                if (tpar.HeaderText.NotEmpty())
                                {
                                    tempfield.ColumnHeading = tpar.HeaderText;
                                }
                                else
                                {
                                    tempfield.ColumnHeading = tpar.Name;
                                }
                                tempfield.GridColumnWidth = tpar.Width / 304.8;

                                tempfield.SheetColumnWidth = tpar.Width / 304.8;
                                tempfield.HeadingOrientation = ScheduleHeadingOrientation.Horizontal;

                                if (fieldisinstancetypenameparam) { fieldisinstancetypenamehasbeenadded = true; }


                            }
                            if (tempfield.NotNull())
                            {
                                fields.Add(tempfield);
                                tpar.FieldID = tempfield.FieldId.IntegerValue;
                            }
                        }
                        else
                        {
                            if (fieldisinstancetypenameparam && !fieldisinstancetypenamehasbeenadded)
                            {
                                tempfield = schedule.Definition.AddField(field);
                                tempfield.IsHidden = true;
                                baseFilterField = tempfield;
                            }
                        }
                        if (fieldisinstancetypenameparam)
                        {
                            Parameter parameter = selectedType.get_Parameter(LegendInstanceTypeNameParameter);

                            ScheduleFilter filter = new ScheduleFilter(tempfield.FieldId, ScheduleFilterType.Equal, parameter.AsString().ConvertToString(true));
                            schedule.Definition.AddFilter(filter);
                            ScheduleSortGroupField scheduleSortGroupField = new ScheduleSortGroupField(tempfield.FieldId);
                            scheduleSortGroupField.SortOrder = ScheduleSortOrder.Ascending;
                            schedule.Definition.AddSortGroupField(scheduleSortGroupField);
                        }
                        if (tempfield.NotNull())
                        fields.Add(tempfield);
                    }

                    if (UseFiltering && SelectedFilterByParameter.NotNull())
                    {
                        var filterfield = fields.Where(p => p.ParameterId.IntegerValue == SelectedFilterByParameter.ID)
                             .FirstOrDefault();
                        if (filterfield.NotNull())
                        {
                            ScheduleFilter filter = GetScheduleFilter(filterfield, SelectedFilterOperator);
                            if (filter.NotNull())
                            {
                                schedule.Definition.AddFilter(filter);
                                ScheduleSortGroupField scheduleSortGroupField = new ScheduleSortGroupField(filterfield.FieldId);
                                scheduleSortGroupField.SortOrder = ScheduleSortOrder.Ascending;
                                schedule.Definition.AddSortGroupField(scheduleSortGroupField);
                            }
                        }
                    }



                    if (UseGrouping && SelectedGroupByParameter.NotNull())
                    {
                        var groupfield = fields.Where(p => p.ParameterId.IntegerValue == SelectedGroupByParameter.ID)
                             .FirstOrDefault();
                        if (groupfield.NotNull())
                        {
                            ScheduleSortGroupField scheduleSortGroupField = new ScheduleSortGroupField(groupfield.FieldId);
                            scheduleSortGroupField.SortOrder = ScheduleSortOrder.Ascending;
                            schedule.Definition.AddSortGroupField(scheduleSortGroupField);
                        }
                    }
                    SetFieldsOrderAndGrouping(fields, schedule, SelectedParameters, baseFilterField);
                    schedule.TitleTextTypeId = CreateTextTypeNoteIfNotExists(Document, "Arial " + ScheduleTitleFontSize.ToString() + " mm", ScheduleTitleFontSize);
                    schedule.HeaderTextTypeId = CreateTextTypeNoteIfNotExists(Document, "Arial " + ScheduleColumnFontSize.ToString() + " mm", ScheduleColumnFontSize);
                    schedule.BodyTextTypeId = CreateTextTypeNoteIfNotExists(Document, "Arial " + ScheduleCellFontSize.ToString() + " mm", ScheduleCellFontSize);


                    result.ViewObject = schedule;
                    result.Status = CreationStatus.Success;

                    Document.Regenerate();
                    trans.Commit();
                }
                catch (Exception e)
                {
                    result.Exception = e;
                    result.Status = CreationStatus.Error;
                    trans.RollBack();
                    TaskDialog.Show(SeltavelApplication.GetResourceString("LegendCreationError"), "Schedule: " + e.Message);
                }
            }

            return result;
        }

        public ViewCreationResult CreateViewSheet(ViewCreationResult legendResult, ViewCreationResult scheduleResult)
        {
            var viewCreationResult = new ViewCreationResult();

            using (Transaction trans = new Transaction(Document, "Creating Sheet"))
            {
                try
                {
                    trans.Start();
                    ViewSheet sheet = ViewSheet.Create(Document, SelectedTitleBlock.ElementID);
                    sheet.Name = legendResult.Name + " - výkres";

                    if (Viewport.CanAddViewToSheet(Document, sheet.Id, legendResult.ElementID))
                    {
                        BoundingBoxUV bbxuv = sheet.Outline;
                        double vcenter = (bbxuv.Max.V - bbxuv.Min.V) / 2 + bbxuv.Min.V - (bbxuv.Max.V - bbxuv.Min.V) / 4;
                        double ucenter = (bbxuv.Max.U - bbxuv.Min.U) / 2 + bbxuv.Min.U - (bbxuv.Max.U - bbxuv.Min.U) / 4;

                        XYZ xyz = new XYZ(ucenter, vcenter, 0);
                        Viewport viewport = Viewport.Create(Document, sheet.Id, legendResult.ElementID, xyz);

                        double posx = bbxuv.Min.U + SheetTableOffsetX / 304.8;
                        double posy = bbxuv.Max.V - SheetTableOffsetY / 304.8;
                        XYZ temppos = new XYZ(posx, posy, 0);

                        ScheduleSheetInstance ssi = ScheduleSheetInstance.Create(Document, sheet.Id, scheduleResult.ElementID, temppos);
                    }


                    viewCreationResult.ViewObject = sheet;
                    viewCreationResult.Status = CreationStatus.Success;
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    viewCreationResult.Exception = ex;
                    viewCreationResult.Status = CreationStatus.Error;
                    trans.RollBack();
                    TaskDialog.Show(SeltavelApplication.GetResourceString("LegendCreationError"), "ViewvSheet: " + ex.Message);
                }
            }
            return viewCreationResult;
        }

        public Element GetStampSymbol()
        {
            try
            {
                Element stampSymbol = RevitExtensions.GetElementByName(Document, typeof(FamilySymbol), StampFamilyName);
                Family family = null;
                if (stampSymbol.IsNull())
                {
                    using (Transaction transaction = new Transaction(Document))
                    {
                        transaction.Start("Load Family");
                        Document.LoadFamily(RevitApplication.PluginWorkingFolder + "\\Files\\" + StampFamilyName + ".rfa", out family);
                        if (family.NotNull())
                        {
                            ElementId symbolid = family.GetFamilySymbolIds().FirstOrDefault();
                            stampSymbol = Document.GetElement(symbolid);
                            if (stampSymbol.NotNull())
                            {
                                stampSymbol.Name = StampFamilyName;
                            }
                        }
                        transaction.Commit();
                    }
                }
                return stampSymbol;
            }
            catch (Exception e)
            {
                TaskDialog.Show("Import legend stamp template", "Error import family symbol: " + e.Message);
                return null;
            }
        }

        public void RefreshInstanceParameter(int catID)
        {
            AddSharedParameterToCategory(RevitApplication.PluginWorkingFolder, LegendInstanceTypeNameParameter);
            using (Transaction trans = new Transaction(Document, "Instances - refreshing values of parameter LegendInstanceTypeName"))
            {
                trans.Start();
                ElementCategoryFilter filter = new ElementCategoryFilter(new ElementId(catID));
                FilteredElementCollector elementCollector = new FilteredElementCollector(Document);
                elementCollector.WherePasses(filter);
                foreach (Element element in elementCollector)
                {
                    if (element is FamilySymbol)
                    {
                        FamilySymbol symbol = element as FamilySymbol;
                        Parameter par = element.get_Parameter(LegendInstanceTypeNameParameter);
                        par.Set(symbol.FamilyName + "_" + symbol.Name);
                    }
                }
                trans.Commit();
            }
        }

        public void GenerateTypeLegend()
        {
            bool hasselected = false;
            foreach (DataGridViewRow row in dg_Parameters.Rows)
            {
                if (row.Cells[0].Value.ToString() == "True")
                {
                    hasselected = true;
                    break;
                }
            }

            if (!hasselected)
            {
                SeltavelApplication.ShowMessage("Error_NoSelectedParameters", true);
                return;
            }
            if (SelectedTypeSubCategory.IsNull())
            {
                SeltavelApplication.ShowMessage("Error_NoTypeSelected", true);
                return;
            }
            if (SelectedTitleBlock.IsNull())
            {
                SeltavelApplication.ShowMessage("Error_NoTitleBlockSelected", true);
                return;
            }
            if (!ValidateFilter(true)) { return; }

            var failedTypes = new List<string>();

            foreach (var selecteditem in listbox_SubCategory.SelectedItems)
            {
                var selectedtype = selecteditem as TypeSubCategory;
                if (selectedtype.NotNull())
                {
                    ViewCreationResult legendResult = CreateViewLegend(selectedtype.TypeID);
                    if (legendResult.IsSuccesfull())
                    {
                        ViewCreationResult scheduleResult = CreateViewSchedule(legendResult, SelectedTypeCategory, selectedtype);
                        if (scheduleResult.IsSuccesfull())
                        {
                            ViewCreationResult sheetResult = CreateViewSheet(legendResult, scheduleResult);
                            if (sheetResult.IsSuccesfull())
                            {
                                Command.UIApplication.ActiveUIDocument.ActiveView = sheetResult.ViewObject;
                            }
                            else
                            {
                                legendResult.RemoveViewIfExists(Document);
                                scheduleResult.RemoveViewIfExists(Document);
                                failedTypes.Add(selectedtype.Name);
                            }
                        }
                        else
                        {
                            legendResult.RemoveViewIfExists(Document);
                            failedTypes.Add(selectedtype.Name);
                        }
                    }
                    else
                    {
                        failedTypes.Add(selectedtype.Name);
                    }
                }
            }

            if (failedTypes.Count > 0)
            {
                string s = "";
                foreach (string ss in failedTypes)
                {
                    s += (ss + "\r\n");
                }
                SeltavelApplication.ShowMessage("ErrorGeneratingResults", true, failedTypes.Count.ToString(), s);
            }
        }

        public void SetFieldsOrderAndGrouping(List<ScheduleField> fields, ViewSchedule schedule, List<TypeParameter> list, ScheduleField baseFilterField)
        {
            var fieldorder = new List<ScheduleFieldId>();

            foreach (TypeParameter par in list.OrderBy(p => p.Order).ToList())
            {
                ScheduleField field = fields.Where(p => p.FieldId.IntegerValue == par.FieldID)
                    .FirstOrDefault();
                if (field.NotNull()) fieldorder.Add(field.FieldId);
            }

            if (baseFilterField.NotNull() && fieldorder.Where(p => p.IntegerValue == baseFilterField.FieldId.IntegerValue).Any() == false)
            {
                fieldorder.Insert(0, baseFilterField.FieldId);
            }
            if (UseFiltering && fieldorder.Any(p => p.IntegerValue == SelectedFilterByParameter.FieldID) == false)
            {
                fieldorder.Insert(0, new ScheduleFieldId(SelectedFilterByParameter.FieldID));
            }
            if (UseGrouping)
            {
                if (fieldorder.Any(p => p.IntegerValue == SelectedGroupByParameter.FieldID) == false)
                {
                    fieldorder.Insert(1, new ScheduleFieldId(SelectedGroupByParameter.FieldID));
                }

            }

            schedule.Definition.SetFieldOrder(fieldorder);

            List<string> groups = list
                .Where(p => p.GroupText != "" && p.GroupText != null)
                .Select(u => u.GroupText)
                .Distinct()
                .ToList();

            foreach (string grouptext in groups)
            {
                IEnumerable<TypeParameter> params_in_the_group = list
                    .Where(p => p.GroupText == grouptext);

                if (params_in_the_group.Count() > 1)
                {
                    int from = params_in_the_group.First().Order - 1;
                    int to = params_in_the_group.Last().Order - 1;
                    if (schedule.CanGroupHeaders(0, from, 0, to))
                    {
                        schedule.GroupHeaders(0, from, 0, to, grouptext);
                    }
                }
            }

        }

        public void AddSharedParameterToCategory(string paramFileFolder, string parameterName)
        {
            using (Transaction tr = new Transaction(Document))
            {
                string filename = paramFileFolder + "\\" + "RevitToolsSharedParameters.txt";
                FileInfo fi = new FileInfo(filename);
                if (!fi.Exists)
                {
                    fi.Create().Dispose();
                    var header = "# This is a Revit shared parameter file.\r\n" + "# Do not edit manually.\r\n" + "*META\tVERSION\tMINVERSION\r\n" + "META\t2\t1\r\n" + "*GROUP\tID\tNAME\r\n" + "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\r\n";
                    using (StreamWriter sw = fi.AppendText())
                    {
                        sw.Write(header);
                        sw.Close();
                    }
                }
                string userSharedParametersFilename = Document.Application.SharedParametersFilename;
                Document.Application.SharedParametersFilename = filename;
                DefinitionFile defintionFile = Document.Application.OpenSharedParameterFile();
                var groups = defintionFile.Groups;
                var raldeRioDefinitionGroups = groups.OfType<DefinitionGroup>().Where(p => p.Name == "RaldeRio").ToList();
                DefinitionGroup raldeRioDefintionGroup = null;
                if (raldeRioDefinitionGroups.Count == 0)
                {
                    raldeRioDefintionGroup = groups.Create("RaldeRio");
                }
                else
                {
                    raldeRioDefintionGroup = raldeRioDefinitionGroups.First();
                }

                List<Definition> raldeRioSharedParameter = raldeRioDefintionGroup.Definitions.OfType<Definition>().Where(p => p.Name == parameterName).ToList();
                Definition definition = null;
                if (raldeRioSharedParameter.Count == 0)
                {
                    definition = raldeRioDefintionGroup.Definitions.Create(parameterName, ParameterType.Text);
                }
                else
                {
                    definition = raldeRioSharedParameter.First();
                }
                Document.Application.SharedParametersFilename = userSharedParametersFilename;

                var categorySet = Document.Application.Create.NewCategorySet();
                foreach (KeyValuePair<int, string> keyValue in DocumentCategories)
                {
                    BuiltInCategory builtInCategory = (BuiltInCategory)(Enum.Parse(typeof(BuiltInCategory), keyValue.Key.ToString()));
                    Category category = Document.Settings.Categories.get_Item(builtInCategory);
                    categorySet.Insert(category);
                }

                InstanceBinding instanceBinding = Document.Application.Create.NewInstanceBinding(categorySet);
                TypeBinding typeBinding = Document.Application.Create.NewTypeBinding(categorySet);
                BindingMap bindingMap = Document.ParameterBindings;

                try
                {
                    tr.Start("Create parameter for legend generation");
                    bindingMap.Insert(definition, typeBinding, BuiltInParameterGroup.PG_TEXT);
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.RollBack();
                    SeltavelApplication.ShowMessage(ex.Message, false);
                }
            }
        }

        #region Tooltip methods
        public void AssignTooltipEventToAllControls(System.Windows.Forms.Control.ControlCollection ctrls = null)
        {
            if (ctrls.IsNull())
            {
                ctrls = this.Controls;
            }

            foreach (System.Windows.Forms.Control ctrl in ctrls)
            {
                if (ctrl.Controls.Count > 0)
                {
                    AssignTooltipEventToAllControls(ctrl.Controls);
                }
                SetControlTooltip(ctrl);
            }
        }

        public void SetControlTooltip(System.Windows.Forms.Control control)
        {
            if (control.NotNull())
            {
                switch (control.Name)
                {
                    case "listbox_SubCategory":
                        Utils.ShowHelpToolTip(control, "HelpBaloonSubCategoryComboTitle", "HelpBaloonSubCategoryComboContent");
                        break;
                    case "cb_TypeCategory":
                        Utils.ShowHelpToolTip(control, "HelpBaloonCategoryComboTitle", "HelpBaloonCategoryComboContent");
                        break;
                    case "cb_GroupBy":
                        Utils.ShowHelpToolTip(control, "HelpBaloonGroupByComboTitle", "HelpBaloonGroupByComboContent");
                        break;
                    case "cb_FilterBy":
                        Utils.ShowHelpToolTip(control, "HelpBaloonFilterByComboTitle", "HelpBaloonFilterByComboContent");
                        break;
                    case "cb_TitleBlocks":
                        Utils.ShowHelpToolTip(control, "HelpBaloonTitleBlockComboTitle", "HelpBaloonTitleBlockComboContent");
                        break;
                    case "dg_Parameters":
                        dg_Parameters.ShowCellToolTips = false;
                        Utils.ShowHelpToolTip(control, "HelpBaloonParametersGridTitle", "HelpBaloonParametersGridContent");
                        break;
                    case "dg_SchedulableFields":
                        dg_SchedulableFields.ShowCellToolTips = false;
                        Utils.ShowHelpToolTip(control, "HelpBaloonSchedulablesGridTitle", "HelpBaloonSchedulablesGridContent");
                        break;
                    case "cbx_GroupBy":
                        Utils.ShowHelpToolTip(control, "HelpBaloonGroupBySwitchTitle", "HelpBaloonGroupBySwitchContent");
                        break;
                    case "cbx_UseFiltering":
                        Utils.ShowHelpToolTip(control, "HelpBaloonFilterBySwitchTitle", "HelpBaloonFilterBySwitchContent");
                        break;
                    case "btn_Close":
                        Utils.ShowHelpToolTip(control, "HelpBaloonButtonCloseTitle", "HelpBaloonButtonCloseContent");
                        break;
                    case "btn_Create":
                        Utils.ShowHelpToolTip(control, "HelpBaloonButtonGenerateTitle", "HelpBaloonButtonGenerateContent");
                        break;
                    case "cb_FilterOperator":
                        Utils.ShowHelpToolTip(control, "HelpBaloonOperatorComboTitle", "HelpBaloonOperatorComboContent");
                        break;
                    case "tb_FilterValue":
                        Utils.ShowHelpToolTip(control, "HelpBaloonTextBoxFilterValueTitle", "HelpBaloonTextBoxFilterValueContent");
                        break;

                }
            }
        }
        #endregion
        #region Setting filtering and grouping outlook 
        public void SetDatasourcePositionByParameter(BindingSource source, TypeParameter par)
        {
            if (par.NotNull())
            {
                SetDatasourcePositionByParameter(source, par.UniqueID);
            }
            else
            {
                SetDatasourcePositionByParameter(source, "***");
            }
        }

        public void SetDatasourcePositionByParameter(BindingSource source, string uid)
        {
            int ct = 0;
            bool found = false;
            List<TypeParameter> tps = (List<TypeParameter>)source.DataSource;
            foreach (TypeParameter tp in tps)
            {
                if (tp.UniqueID == uid)
                {
                    found = true;
                    break;
                }
                ct++;
            }
            if (found)
            {
                source.Position = (ct);
            }
            else
            {
                if (source.Count > 0)
                {
                    source.Position = 0;
                }
            }
        }

        public void SetSelectedOperator(ScheduleFilterType type)
        {
            foreach (ScheduleOperatorInfo soi in Operators)
            {
                if (soi.Type == type)
                {
                    cb_FilterOperator.SelectedItem = soi;
                }
            }
        }

        public void UpdateOperatorDatasource(TypeParameter param, ScheduleOperatorInfo info = null)
        {
            if (param.NotNull() && param.DataType.NotEmpty())
            {
                if (cbx_UseFiltering.Checked)
                {
                    cb_FilterOperator.Enabled = true;
                    tb_FilterValue.Enabled = true;
                }
                Operators = new List<ScheduleOperatorInfo>();
                switch (param.DataType)
                {
                    case "String":
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.Equal, SeltavelApplication.GetResourceString("OperatorNameEquals"))); //rovná se
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotEqual, SeltavelApplication.GetResourceString("OperatorNameNotEqual"))); //nerovná se
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.BeginsWith, SeltavelApplication.GetResourceString("OperatorNameBeginsWith"))); //začíná textem
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotBeginsWith, SeltavelApplication.GetResourceString("OperatorNameBeginsWithNot"))); //***začíná textem
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.Contains, SeltavelApplication.GetResourceString("OperatorNameContains"))); // obsahuje
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotContains, SeltavelApplication.GetResourceString("OperatorNameContainsNot"))); // neobsahuje
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.EndsWith, SeltavelApplication.GetResourceString("OperatorNameEndsWith"))); //končí textem
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotEndsWith, SeltavelApplication.GetResourceString("OperatorNameEndsWithNot"))); //***končí textem
                        break;
                    case "Integer":
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.Equal, SeltavelApplication.GetResourceString("OperatorNameEquals"))); //rovná se
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotEqual, SeltavelApplication.GetResourceString("OperatorNameNotEqual"))); //nerovná se
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.GreaterThan, SeltavelApplication.GetResourceString("OperatorNameIsGreater"))); //je větší
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.GreaterThanOrEqual, SeltavelApplication.GetResourceString("OperatorNameIsGreaterOrEqual"))); // je větši nebo rovno
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.LessThan, SeltavelApplication.GetResourceString("OperatorNameIsLess"))); // je menší
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.LessThanOrEqual, SeltavelApplication.GetResourceString("OperatorNameIsLessOrEqual"))); //je menší nebo rovno
                        break;
                    case "Double":
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.Equal, SeltavelApplication.GetResourceString("OperatorNameEquals"))); //rovná se
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.NotEqual, SeltavelApplication.GetResourceString("OperatorNameNotEqual"))); //nerovná se
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.GreaterThan, SeltavelApplication.GetResourceString("OperatorNameIsGreater"))); //je větší
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.GreaterThanOrEqual, SeltavelApplication.GetResourceString("OperatorNameIsGreaterOrEqual"))); // je větši nebo rovno
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.LessThan, SeltavelApplication.GetResourceString("OperatorNameIsLess"))); // je menší
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.LessThanOrEqual, SeltavelApplication.GetResourceString("OperatorNameIsLessOrEqual"))); //je menší nebo rovno
                        break;
                    case "ElementId":
                        Operators.Add(new ScheduleOperatorInfo(ScheduleFilterType.HasParameter, SeltavelApplication.GetResourceString("OperatorNameParameterExists"))); //obsahuje parametr
                        break;
                }

                cb_FilterOperator.DataSource = Operators;
                cb_FilterOperator.ValueMember = "Type";
                cb_FilterOperator.DisplayMember = "Text";

                if (info.NotNull())
                {
                    SetSelectedOperator(info.Type);
                }
            }
            else
            {
                cb_FilterOperator.DataSource = null;
                cb_FilterOperator.Enabled = false;
                tb_FilterValue.Enabled = false;
            }
        }

        public bool ValidateFilter(bool showmsg)
        {
            bool valid = true;
            string message = string.Empty;
            if (UseFiltering && SelectedFilterByParameter.IsNull())
            {
                message = "Error_NoFilterParameterSelected";
                valid = false;
            }
            if (UseFiltering && SelectedFilterOperator.IsNull())
            {
                message = "Error_NoFilterOperatorSelected";
                valid = false;
            }
            if (UseGrouping && SelectedGroupByParameter.IsNull())
            {
                message = "Error_NoGroupByParameterSelected";
                valid = false;
            }

            if (valid && UseFiltering)
            {
                string s = null;
                double d;
                int n;
                switch (SelectedFilterByParameter.DataType)
                {
                    case "String":
                        break;
                    case "Integer":
                        s = tb_FilterValue.Text.Replace(",", ".");
                        if (!Int32.TryParse(s, out n))
                        {
                            message = "Error_FilterValueNotInteger";
                            valid = false;
                        }
                        break;
                    case "Double":
                        s = tb_FilterValue.Text.Replace(",", ".");
                        if (!Double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
                        {
                            message = "Error_FilterValueNotDouble";
                            valid = false;
                        }
                        break;
                    default:
                        message = "Error_NoFilterOperatorSelected";
                        valid = false;
                        break;

                }
            }

            if (showmsg && message.NotEmpty())
            {
                SeltavelApplication.ShowMessage(message, true);
            }
            return valid;
        }

        public ScheduleFilter GetScheduleFilter(ScheduleField filterfield, ScheduleOperatorInfo scheduleoperator)
        {
            ScheduleFilter result = null;

            switch (SelectedFilterByParameter.DataType)
            {
                case "String":
                    result = new ScheduleFilter(filterfield.FieldId, SelectedFilterOperator.Type, FilterValue);
                    break;
                case "Integer":
                    int filtervalueinteger;
                    Int32.TryParse(FilterValue, out filtervalueinteger);
                    result = new ScheduleFilter(filterfield.FieldId, SelectedFilterOperator.Type, filtervalueinteger);
                    break;
                case "Double":
                    double filtervaluedouble;
                    Double.TryParse(FilterValue.Replace(",", "."), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out filtervaluedouble);
                    result = new ScheduleFilter(filterfield.FieldId, SelectedFilterOperator.Type, filtervaluedouble);
                    break;
            }

            return result;
        }
        #endregion
        #endregion
    }
}
