namespace RevitSeltavel
{
    partial class LegendCommandForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegendCommandForm));
            this.dg_Parameters = new System.Windows.Forms.DataGridView();
            this.dg_Parameters_CheckedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgColumnOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_Parameters_NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_Parameters_TextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_Parameters_WidthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_Parameters_GroupColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_Parameters_IDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.listbox_SubCategory = new System.Windows.Forms.ListBox();
            this.btn_Create = new System.Windows.Forms.Button();
            this.cb_TypeCategory = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_Parameters = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_Up = new System.Windows.Forms.Button();
            this.btn_Down = new System.Windows.Forms.Button();
            this.dg_SchedulableFields = new System.Windows.Forms.DataGridView();
            this.dg_Schedulable_IDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_Schedulables_NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SchedulableParameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btn_AddColumn = new System.Windows.Forms.Button();
            this.btn_RemoveColumn = new System.Windows.Forms.Button();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_Category = new System.Windows.Forms.GroupBox();
            this.gb_TitleBlocks = new System.Windows.Forms.GroupBox();
            this.cb_TitleBlocks = new System.Windows.Forms.ComboBox();
            this.gb_Subcategory = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.cb_GroupBy = new System.Windows.Forms.ComboBox();
            this.GroupByBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbx_GroupBy = new System.Windows.Forms.CheckBox();
            this.cb_FilterBy = new System.Windows.Forms.ComboBox();
            this.FilterByBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbx_UseFiltering = new System.Windows.Forms.CheckBox();
            this.cb_FilterOperator = new System.Windows.Forms.ComboBox();
            this.tb_FilterValue = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_Close = new System.Windows.Forms.Button();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.mi_Settings = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_LoadProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_SaveProfil = new System.Windows.Forms.ToolStripMenuItem();
            this.OFD = new System.Windows.Forms.OpenFileDialog();
            this.SFD = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dg_Parameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ParameterBindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.gb_Parameters.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_SchedulableFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulableParameterBindingSource)).BeginInit();
            this.tableLayoutPanel6.SuspendLayout();
            this.gb_Category.SuspendLayout();
            this.gb_TitleBlocks.SuspendLayout();
            this.gb_Subcategory.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupByBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterByBindingSource)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dg_Parameters
            // 
            this.dg_Parameters.AllowUserToAddRows = false;
            this.dg_Parameters.AllowUserToDeleteRows = false;
            this.dg_Parameters.AllowUserToResizeRows = false;
            this.dg_Parameters.AutoGenerateColumns = false;
            this.dg_Parameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_Parameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dg_Parameters_CheckedColumn,
            this.dgColumnOrder,
            this.dg_Parameters_NameColumn,
            this.dg_Parameters_TextColumn,
            this.dg_Parameters_WidthColumn,
            this.dg_Parameters_GroupColumn,
            this.dg_Parameters_IDColumn});
            this.dg_Parameters.DataSource = this.ParameterBindingSource;
            this.dg_Parameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_Parameters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dg_Parameters.Location = new System.Drawing.Point(225, 5);
            this.dg_Parameters.Margin = new System.Windows.Forms.Padding(5);
            this.dg_Parameters.MultiSelect = false;
            this.dg_Parameters.Name = "dg_Parameters";
            this.dg_Parameters.RowHeadersVisible = false;
            this.dg_Parameters.RowHeadersWidth = 20;
            this.dg_Parameters.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.tableLayoutPanel4.SetRowSpan(this.dg_Parameters, 4);
            this.dg_Parameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dg_Parameters.Size = new System.Drawing.Size(433, 206);
            this.dg_Parameters.TabIndex = 1;
            this.dg_Parameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dg_Parameters_CellEndEdit);
            this.dg_Parameters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dg_Parameters_CellValidating);
            // 
            // dg_Parameters_CheckedColumn
            // 
            this.dg_Parameters_CheckedColumn.DataPropertyName = "Checked";
            this.dg_Parameters_CheckedColumn.HeaderText = "Gen.";
            this.dg_Parameters_CheckedColumn.Name = "dg_Parameters_CheckedColumn";
            this.dg_Parameters_CheckedColumn.Visible = false;
            this.dg_Parameters_CheckedColumn.Width = 35;
            // 
            // dgColumnOrder
            // 
            this.dgColumnOrder.DataPropertyName = "Order";
            this.dgColumnOrder.FillWeight = 50F;
            this.dgColumnOrder.HeaderText = "Poř.";
            this.dgColumnOrder.Name = "dgColumnOrder";
            this.dgColumnOrder.ReadOnly = true;
            this.dgColumnOrder.Visible = false;
            this.dgColumnOrder.Width = 35;
            // 
            // dg_Parameters_NameColumn
            // 
            this.dg_Parameters_NameColumn.DataPropertyName = "Name";
            this.dg_Parameters_NameColumn.HeaderText = "Parametr";
            this.dg_Parameters_NameColumn.Name = "dg_Parameters_NameColumn";
            this.dg_Parameters_NameColumn.ReadOnly = true;
            this.dg_Parameters_NameColumn.Width = 160;
            // 
            // dg_Parameters_TextColumn
            // 
            this.dg_Parameters_TextColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dg_Parameters_TextColumn.DataPropertyName = "HeaderText";
            this.dg_Parameters_TextColumn.HeaderText = "Text";
            this.dg_Parameters_TextColumn.Name = "dg_Parameters_TextColumn";
            // 
            // dg_Parameters_WidthColumn
            // 
            this.dg_Parameters_WidthColumn.DataPropertyName = "Width";
            this.dg_Parameters_WidthColumn.HeaderText = "Šířka";
            this.dg_Parameters_WidthColumn.Name = "dg_Parameters_WidthColumn";
            this.dg_Parameters_WidthColumn.Width = 45;
            // 
            // dg_Parameters_GroupColumn
            // 
            this.dg_Parameters_GroupColumn.DataPropertyName = "GroupText";
            this.dg_Parameters_GroupColumn.HeaderText = "Skupina";
            this.dg_Parameters_GroupColumn.Name = "dg_Parameters_GroupColumn";
            this.dg_Parameters_GroupColumn.Width = 130;
            // 
            // dg_Parameters_IDColumn
            // 
            this.dg_Parameters_IDColumn.DataPropertyName = "ID";
            this.dg_Parameters_IDColumn.HeaderText = "ID";
            this.dg_Parameters_IDColumn.Name = "dg_Parameters_IDColumn";
            this.dg_Parameters_IDColumn.ReadOnly = true;
            this.dg_Parameters_IDColumn.Visible = false;
            // 
            // ParameterBindingSource
            // 
            this.ParameterBindingSource.DataSource = typeof(TypeParameter);
            this.ParameterBindingSource.Sort = "";
            // 
            // listbox_SubCategory
            // 
            this.listbox_SubCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listbox_SubCategory.FormattingEnabled = true;
            this.listbox_SubCategory.Location = new System.Drawing.Point(5, 18);
            this.listbox_SubCategory.Name = "listbox_SubCategory";
            this.listbox_SubCategory.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listbox_SubCategory.Size = new System.Drawing.Size(340, 88);
            this.listbox_SubCategory.TabIndex = 3;
            // 
            // btn_Create
            // 
            this.btn_Create.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Create.Location = new System.Drawing.Point(9, 3);
            this.btn_Create.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(193, 27);
            this.btn_Create.TabIndex = 4;
            this.btn_Create.Text = "Generovat";
            this.btn_Create.UseVisualStyleBackColor = true;
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
            // 
            // cb_TypeCategory
            // 
            this.cb_TypeCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_TypeCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_TypeCategory.DropDownWidth = 400;
            this.cb_TypeCategory.FormattingEnabled = true;
            this.cb_TypeCategory.Location = new System.Drawing.Point(6, 19);
            this.cb_TypeCategory.Margin = new System.Windows.Forms.Padding(6);
            this.cb_TypeCategory.Name = "cb_TypeCategory";
            this.cb_TypeCategory.Size = new System.Drawing.Size(338, 21);
            this.cb_TypeCategory.TabIndex = 6;
            this.cb_TypeCategory.SelectedIndexChanged += new System.EventHandler(this.cb_TypeCategory_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gb_Parameters, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel7, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 8, 8, 2);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66667F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(730, 437);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // gb_Parameters
            // 
            this.gb_Parameters.Controls.Add(this.tableLayoutPanel4);
            this.gb_Parameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Parameters.Location = new System.Drawing.Point(10, 131);
            this.gb_Parameters.Margin = new System.Windows.Forms.Padding(2);
            this.gb_Parameters.Name = "gb_Parameters";
            this.gb_Parameters.Padding = new System.Windows.Forms.Padding(5);
            this.gb_Parameters.Size = new System.Drawing.Size(710, 239);
            this.gb_Parameters.TabIndex = 2;
            this.gb_Parameters.TabStop = false;
            this.gb_Parameters.Text = "Parametry";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 183F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel4.Controls.Add(this.dg_Parameters, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.btn_Up, 3, 1);
            this.tableLayoutPanel4.Controls.Add(this.btn_Down, 3, 2);
            this.tableLayoutPanel4.Controls.Add(this.dg_SchedulableFields, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btn_AddColumn, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.btn_RemoveColumn, 1, 2);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(5, 18);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(700, 216);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // btn_Up
            // 
            this.btn_Up.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Up.BackgroundImage")));
            this.btn_Up.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_Up.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Up.Location = new System.Drawing.Point(666, 69);
            this.btn_Up.Name = "btn_Up";
            this.btn_Up.Size = new System.Drawing.Size(31, 37);
            this.btn_Up.TabIndex = 2;
            this.btn_Up.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Up.UseVisualStyleBackColor = true;
            this.btn_Up.Click += new System.EventHandler(this.btn_Up_Click);
            // 
            // btn_Down
            // 
            this.btn_Down.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Down.BackgroundImage")));
            this.btn_Down.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_Down.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Down.Location = new System.Drawing.Point(666, 112);
            this.btn_Down.Name = "btn_Down";
            this.btn_Down.Size = new System.Drawing.Size(31, 35);
            this.btn_Down.TabIndex = 3;
            this.btn_Down.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.btn_Down.UseVisualStyleBackColor = true;
            this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
            // 
            // dg_SchedulableFields
            // 
            this.dg_SchedulableFields.AllowUserToAddRows = false;
            this.dg_SchedulableFields.AllowUserToDeleteRows = false;
            this.dg_SchedulableFields.AllowUserToResizeRows = false;
            this.dg_SchedulableFields.AutoGenerateColumns = false;
            this.dg_SchedulableFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_SchedulableFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dg_Schedulable_IDColumn,
            this.dg_Schedulables_NameColumn});
            this.dg_SchedulableFields.DataSource = this.SchedulableParameterBindingSource;
            this.dg_SchedulableFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_SchedulableFields.Location = new System.Drawing.Point(3, 3);
            this.dg_SchedulableFields.MultiSelect = false;
            this.dg_SchedulableFields.Name = "dg_SchedulableFields";
            this.dg_SchedulableFields.ReadOnly = true;
            this.dg_SchedulableFields.RowHeadersVisible = false;
            this.dg_SchedulableFields.RowHeadersWidth = 21;
            this.dg_SchedulableFields.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.tableLayoutPanel4.SetRowSpan(this.dg_SchedulableFields, 4);
            this.dg_SchedulableFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dg_SchedulableFields.Size = new System.Drawing.Size(177, 210);
            this.dg_SchedulableFields.TabIndex = 4;
            // 
            // dg_Schedulable_IDColumn
            // 
            this.dg_Schedulable_IDColumn.DataPropertyName = "ID";
            this.dg_Schedulable_IDColumn.HeaderText = "ID";
            this.dg_Schedulable_IDColumn.Name = "dg_Schedulable_IDColumn";
            this.dg_Schedulable_IDColumn.ReadOnly = true;
            this.dg_Schedulable_IDColumn.Visible = false;
            // 
            // dg_Schedulables_NameColumn
            // 
            this.dg_Schedulables_NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dg_Schedulables_NameColumn.DataPropertyName = "Name";
            this.dg_Schedulables_NameColumn.HeaderText = "Name";
            this.dg_Schedulables_NameColumn.Name = "dg_Schedulables_NameColumn";
            this.dg_Schedulables_NameColumn.ReadOnly = true;
            // 
            // SchedulableParameterBindingSource
            // 
            this.SchedulableParameterBindingSource.DataSource = typeof(TypeParameter);
            // 
            // btn_AddColumn
            // 
            this.btn_AddColumn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_AddColumn.BackgroundImage")));
            this.btn_AddColumn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_AddColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_AddColumn.Location = new System.Drawing.Point(186, 69);
            this.btn_AddColumn.Name = "btn_AddColumn";
            this.btn_AddColumn.Size = new System.Drawing.Size(31, 37);
            this.btn_AddColumn.TabIndex = 5;
            this.btn_AddColumn.UseVisualStyleBackColor = true;
            this.btn_AddColumn.Click += new System.EventHandler(this.btn_AddColumn_Click);
            // 
            // btn_RemoveColumn
            // 
            this.btn_RemoveColumn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_RemoveColumn.BackgroundImage")));
            this.btn_RemoveColumn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_RemoveColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_RemoveColumn.Location = new System.Drawing.Point(186, 112);
            this.btn_RemoveColumn.Name = "btn_RemoveColumn";
            this.btn_RemoveColumn.Size = new System.Drawing.Size(31, 35);
            this.btn_RemoveColumn.TabIndex = 6;
            this.btn_RemoveColumn.UseVisualStyleBackColor = true;
            this.btn_RemoveColumn.Click += new System.EventHandler(this.btn_RemoveColumn_Click);
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.gb_Category, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.gb_TitleBlocks, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.gb_Subcategory, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(11, 11);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(708, 115);
            this.tableLayoutPanel6.TabIndex = 5;
            // 
            // gb_Category
            // 
            this.gb_Category.Controls.Add(this.cb_TypeCategory);
            this.gb_Category.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Category.Location = new System.Drawing.Point(2, 2);
            this.gb_Category.Margin = new System.Windows.Forms.Padding(2);
            this.gb_Category.Name = "gb_Category";
            this.gb_Category.Padding = new System.Windows.Forms.Padding(6);
            this.gb_Category.Size = new System.Drawing.Size(350, 48);
            this.gb_Category.TabIndex = 0;
            this.gb_Category.TabStop = false;
            this.gb_Category.Text = "Kategorie";
            // 
            // gb_TitleBlocks
            // 
            this.gb_TitleBlocks.Controls.Add(this.cb_TitleBlocks);
            this.gb_TitleBlocks.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_TitleBlocks.Location = new System.Drawing.Point(2, 54);
            this.gb_TitleBlocks.Margin = new System.Windows.Forms.Padding(2);
            this.gb_TitleBlocks.Name = "gb_TitleBlocks";
            this.gb_TitleBlocks.Padding = new System.Windows.Forms.Padding(6);
            this.gb_TitleBlocks.Size = new System.Drawing.Size(350, 44);
            this.gb_TitleBlocks.TabIndex = 1;
            this.gb_TitleBlocks.TabStop = false;
            this.gb_TitleBlocks.Text = "Razítka";
            // 
            // cb_TitleBlocks
            // 
            this.cb_TitleBlocks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_TitleBlocks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_TitleBlocks.DropDownWidth = 400;
            this.cb_TitleBlocks.FormattingEnabled = true;
            this.cb_TitleBlocks.Location = new System.Drawing.Point(6, 19);
            this.cb_TitleBlocks.Margin = new System.Windows.Forms.Padding(6);
            this.cb_TitleBlocks.Name = "cb_TitleBlocks";
            this.cb_TitleBlocks.Size = new System.Drawing.Size(338, 21);
            this.cb_TitleBlocks.TabIndex = 6;
            this.cb_TitleBlocks.SelectedIndexChanged += new System.EventHandler(this.cb_TitleBlocks_SelectedIndexChanged);
            // 
            // gb_Subcategory
            // 
            this.gb_Subcategory.Controls.Add(this.listbox_SubCategory);
            this.gb_Subcategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Subcategory.Location = new System.Drawing.Point(356, 2);
            this.gb_Subcategory.Margin = new System.Windows.Forms.Padding(2);
            this.gb_Subcategory.Name = "gb_Subcategory";
            this.gb_Subcategory.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel6.SetRowSpan(this.gb_Subcategory, 2);
            this.gb_Subcategory.Size = new System.Drawing.Size(350, 111);
            this.gb_Subcategory.TabIndex = 1;
            this.gb_Subcategory.TabStop = false;
            this.gb_Subcategory.Text = "Typ";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 4;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 139F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Controls.Add(this.cb_GroupBy, 1, 1);
            this.tableLayoutPanel7.Controls.Add(this.cbx_GroupBy, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.cb_FilterBy, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.cbx_UseFiltering, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.cb_FilterOperator, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.tb_FilterValue, 3, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(8, 372);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(714, 63);
            this.tableLayoutPanel7.TabIndex = 6;
            // 
            // cb_GroupBy
            // 
            this.tableLayoutPanel7.SetColumnSpan(this.cb_GroupBy, 3);
            this.cb_GroupBy.DataSource = this.GroupByBindingSource;
            this.cb_GroupBy.DisplayMember = "Name";
            this.cb_GroupBy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_GroupBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_GroupBy.FormattingEnabled = true;
            this.cb_GroupBy.Location = new System.Drawing.Point(89, 30);
            this.cb_GroupBy.Name = "cb_GroupBy";
            this.cb_GroupBy.Size = new System.Drawing.Size(622, 21);
            this.cb_GroupBy.TabIndex = 1;
            this.cb_GroupBy.ValueMember = "ID";
            this.cb_GroupBy.SelectedValueChanged += new System.EventHandler(this.cb_GroupBy_SelectedValueChanged);
            // 
            // GroupByBindingSource
            // 
            this.GroupByBindingSource.DataSource = typeof(TypeParameter);
            // 
            // cbx_GroupBy
            // 
            this.cbx_GroupBy.AutoSize = true;
            this.cbx_GroupBy.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbx_GroupBy.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbx_GroupBy.Location = new System.Drawing.Point(0, 32);
            this.cbx_GroupBy.Margin = new System.Windows.Forms.Padding(0, 5, 3, 0);
            this.cbx_GroupBy.Name = "cbx_GroupBy";
            this.cbx_GroupBy.Size = new System.Drawing.Size(83, 17);
            this.cbx_GroupBy.TabIndex = 6;
            this.cbx_GroupBy.Text = "Seskupovat";
            this.cbx_GroupBy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbx_GroupBy.UseVisualStyleBackColor = true;
            this.cbx_GroupBy.CheckedChanged += new System.EventHandler(this.cbx_GroupBy_CheckedChanged);
            // 
            // cb_FilterBy
            // 
            this.cb_FilterBy.DataSource = this.FilterByBindingSource;
            this.cb_FilterBy.DisplayMember = "Name";
            this.cb_FilterBy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_FilterBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_FilterBy.FormattingEnabled = true;
            this.cb_FilterBy.Location = new System.Drawing.Point(89, 3);
            this.cb_FilterBy.Name = "cb_FilterBy";
            this.cb_FilterBy.Size = new System.Drawing.Size(238, 21);
            this.cb_FilterBy.TabIndex = 0;
            this.cb_FilterBy.ValueMember = "ID";
            this.cb_FilterBy.SelectedValueChanged += new System.EventHandler(this.cb_FilterBy_SelectedValueChanged);
            // 
            // FilterByBindingSource
            // 
            this.FilterByBindingSource.DataSource = typeof(TypeParameter);
            // 
            // cbx_UseFiltering
            // 
            this.cbx_UseFiltering.AutoSize = true;
            this.cbx_UseFiltering.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbx_UseFiltering.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbx_UseFiltering.Location = new System.Drawing.Point(3, 3);
            this.cbx_UseFiltering.Name = "cbx_UseFiltering";
            this.cbx_UseFiltering.Size = new System.Drawing.Size(80, 21);
            this.cbx_UseFiltering.TabIndex = 1;
            this.cbx_UseFiltering.Text = "Filtrovat";
            this.cbx_UseFiltering.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbx_UseFiltering.UseVisualStyleBackColor = true;
            this.cbx_UseFiltering.CheckedChanged += new System.EventHandler(this.cbx_UseFiltering_CheckedChanged);
            // 
            // cb_FilterOperator
            // 
            this.cb_FilterOperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_FilterOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_FilterOperator.FormattingEnabled = true;
            this.cb_FilterOperator.Location = new System.Drawing.Point(333, 3);
            this.cb_FilterOperator.Name = "cb_FilterOperator";
            this.cb_FilterOperator.Size = new System.Drawing.Size(133, 21);
            this.cb_FilterOperator.TabIndex = 7;
            this.cb_FilterOperator.SelectionChangeCommitted += new System.EventHandler(this.cb_FilterOperator_SelectionChangeCommitted);
            // 
            // tb_FilterValue
            // 
            this.tb_FilterValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_FilterValue.Location = new System.Drawing.Point(472, 3);
            this.tb_FilterValue.Name = "tb_FilterValue";
            this.tb_FilterValue.Size = new System.Drawing.Size(239, 20);
            this.tb_FilterValue.TabIndex = 8;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(734, 478);
            this.tableLayoutPanel2.TabIndex = 9;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.71622F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.28378F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 136F));
            this.tableLayoutPanel3.Controls.Add(this.btn_Create, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btn_Close, 3, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(2, 443);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(730, 33);
            this.tableLayoutPanel3.TabIndex = 9;
            // 
            // btn_Close
            // 
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Close.Location = new System.Drawing.Point(596, 3);
            this.btn_Close.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(125, 27);
            this.btn_Close.TabIndex = 5;
            this.btn_Close.Text = "Zavřít";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // MainMenu
            // 
            this.MainMenu.BackColor = System.Drawing.Color.Silver;
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_Settings});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(734, 24);
            this.MainMenu.TabIndex = 10;
            this.MainMenu.Text = "menuStrip1";
            // 
            // mi_Settings
            // 
            this.mi_Settings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_Options,
            this.mi_LoadProfile,
            this.mi_SaveProfil});
            this.mi_Settings.Name = "mi_Settings";
            this.mi_Settings.Size = new System.Drawing.Size(71, 20);
            this.mi_Settings.Text = "Nastavení";
            // 
            // mi_Options
            // 
            this.mi_Options.Name = "mi_Options";
            this.mi_Options.Size = new System.Drawing.Size(166, 22);
            this.mi_Options.Text = "Předvolby";
            this.mi_Options.Click += new System.EventHandler(this.mi_Options_Click);
            // 
            // mi_LoadProfile
            // 
            this.mi_LoadProfile.Name = "mi_LoadProfile";
            this.mi_LoadProfile.Size = new System.Drawing.Size(166, 22);
            this.mi_LoadProfile.Text = "Načíst profil";
            this.mi_LoadProfile.Click += new System.EventHandler(this.mi_LoadProfile_Click);
            // 
            // mi_SaveProfil
            // 
            this.mi_SaveProfil.Name = "mi_SaveProfil";
            this.mi_SaveProfil.Size = new System.Drawing.Size(166, 22);
            this.mi_SaveProfil.Text = "Uložit profil jako..";
            this.mi_SaveProfil.Click += new System.EventHandler(this.mi_SaveProfil_Click);
            // 
            // OFD
            // 
            this.OFD.DefaultExt = "csxml";
            this.OFD.Filter = "RaldeRio config file | *.csxml";
            this.OFD.RestoreDirectory = true;
            // 
            // SFD
            // 
            this.SFD.DefaultExt = "csxml";
            this.SFD.FileName = "LegendGenerationPreferences";
            this.SFD.Filter = "RaldeRio config file | *.csxml";
            // 
            // LegendCommandForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(734, 502);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.MainMenu);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MainMenu;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(750, 540);
            this.Name = "LegendCommandForm";
            this.Text = "RaldeRio: Generování legendy";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnLegendCommandFormHelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LegendCommandForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dg_Parameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ParameterBindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gb_Parameters.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg_SchedulableFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulableParameterBindingSource)).EndInit();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.gb_Category.ResumeLayout(false);
            this.gb_TitleBlocks.ResumeLayout(false);
            this.gb_Subcategory.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupByBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterByBindingSource)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView dg_Parameters;
        private System.Windows.Forms.ListBox listbox_SubCategory;
        private System.Windows.Forms.Button btn_Create;
        private System.Windows.Forms.ComboBox cb_TypeCategory;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gb_Parameters;
        private System.Windows.Forms.GroupBox gb_Subcategory;
        private System.Windows.Forms.GroupBox gb_Category;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.BindingSource ParameterBindingSource;
        private System.Windows.Forms.ComboBox cb_GroupBy;
        private System.Windows.Forms.ComboBox cb_FilterBy;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.BindingSource GroupByBindingSource;
        private System.Windows.Forms.BindingSource FilterByBindingSource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button btn_Up;
        private System.Windows.Forms.Button btn_Down;
        private System.Windows.Forms.DataGridView dg_SchedulableFields;
        private System.Windows.Forms.Button btn_AddColumn;
        private System.Windows.Forms.Button btn_RemoveColumn;
        private System.Windows.Forms.BindingSource SchedulableParameterBindingSource;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dg_Parameters_CheckedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgColumnOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_Parameters_NameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_Parameters_TextColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_Parameters_WidthColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_Parameters_GroupColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_Parameters_IDColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_Schedulable_IDColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_Schedulables_NameColumn;
        private System.Windows.Forms.CheckBox cbx_GroupBy;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.ToolStripMenuItem mi_Settings;
        private System.Windows.Forms.ToolStripMenuItem mi_LoadProfile;
        private System.Windows.Forms.ToolStripMenuItem mi_SaveProfil;
        private System.Windows.Forms.OpenFileDialog OFD;
        private System.Windows.Forms.SaveFileDialog SFD;
        private System.Windows.Forms.ToolStripMenuItem mi_Options;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.GroupBox gb_TitleBlocks;
        private System.Windows.Forms.ComboBox cb_TitleBlocks;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.CheckBox cbx_UseFiltering;
        private System.Windows.Forms.ComboBox cb_FilterOperator;
        private System.Windows.Forms.TextBox tb_FilterValue;   
    }
}
