namespace FamilyDownloaderPlugin
{
  partial class FamilyManagerForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilyManagerForm));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.StatusLayout = new System.Windows.Forms.TableLayoutPanel();
      this.pb_Progress = new System.Windows.Forms.ProgressBar();
      this.LabelStatus = new System.Windows.Forms.Label();
      this.btn_Insert = new System.Windows.Forms.Button();
      this.btn_Close = new System.Windows.Forms.Button();
      this.btn_GetFamiliesFromWeb = new System.Windows.Forms.Button();
      this.btn_DeleteFamily = new System.Windows.Forms.Button();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.gb_Categories = new System.Windows.Forms.GroupBox();
      this.CategoryTreeView = new System.Windows.Forms.TreeView();
      this.gb_Families = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.LabelSearch = new System.Windows.Forms.Label();
      this.dg_Families = new System.Windows.Forms.DataGridView();
      this.iDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DatagridFamiliesColumnPreview = new System.Windows.Forms.DataGridViewImageColumn();
      this.DatagridFamiliesColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.descriptionCZDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.descriptionENDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.is3DDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.DatagridFamiliesColumnDynamic = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.DatagridFamiliesColumnAttachment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.DatagridFamiliesColumnKeywords = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DatagridFamiliesColumnManufacturer = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.DatagridFamiliesColumnUploader = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.FamilyBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.CheckBoxOnlyCurrentCategory = new System.Windows.Forms.CheckBox();
      this.tb_Search = new System.Windows.Forms.TextBox();
      this.KeyboardTimer = new System.Windows.Forms.Timer(this.components);
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.StatusLayout.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.gb_Categories.SuspendLayout();
      this.gb_Families.SuspendLayout();
      this.tableLayoutPanel4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dg_Families)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.FamilyBindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 974F));
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(974, 481);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 5;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 132F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
      this.tableLayoutPanel2.Controls.Add(this.StatusLayout, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.btn_Insert, 3, 0);
      this.tableLayoutPanel2.Controls.Add(this.btn_Close, 4, 0);
      this.tableLayoutPanel2.Controls.Add(this.btn_GetFamiliesFromWeb, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.btn_DeleteFamily, 2, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 444);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(968, 34);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // StatusLayout
      // 
      this.StatusLayout.ColumnCount = 2;
      this.StatusLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.StatusLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.StatusLayout.Controls.Add(this.pb_Progress, 1, 0);
      this.StatusLayout.Controls.Add(this.LabelStatus, 0, 0);
      this.StatusLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.StatusLayout.Location = new System.Drawing.Point(183, 3);
      this.StatusLayout.Name = "StatusLayout";
      this.StatusLayout.RowCount = 1;
      this.StatusLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.StatusLayout.Size = new System.Drawing.Size(443, 28);
      this.StatusLayout.TabIndex = 1;
      // 
      // pb_Progress
      // 
      this.pb_Progress.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pb_Progress.Location = new System.Drawing.Point(44, 6);
      this.pb_Progress.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
      this.pb_Progress.Name = "pb_Progress";
      this.pb_Progress.Size = new System.Drawing.Size(396, 16);
      this.pb_Progress.TabIndex = 4;
      // 
      // LabelStatus
      // 
      this.LabelStatus.AutoSize = true;
      this.LabelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      this.LabelStatus.Location = new System.Drawing.Point(3, 0);
      this.LabelStatus.Name = "LabelStatus";
      this.LabelStatus.Size = new System.Drawing.Size(35, 28);
      this.LabelStatus.TabIndex = 5;
      this.LabelStatus.Text = "status";
      this.LabelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // btn_Insert
      // 
      this.btn_Insert.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btn_Insert.Location = new System.Drawing.Point(764, 3);
      this.btn_Insert.Name = "btn_Insert";
      this.btn_Insert.Size = new System.Drawing.Size(117, 28);
      this.btn_Insert.TabIndex = 0;
      this.btn_Insert.Text = "Vložit";
      this.btn_Insert.UseVisualStyleBackColor = true;
      this.btn_Insert.Click += new System.EventHandler(this.btn_Insert_Click);
      // 
      // btn_Close
      // 
      this.btn_Close.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btn_Close.Location = new System.Drawing.Point(887, 3);
      this.btn_Close.Name = "btn_Close";
      this.btn_Close.Size = new System.Drawing.Size(78, 28);
      this.btn_Close.TabIndex = 1;
      this.btn_Close.Text = "Zavřít";
      this.btn_Close.UseVisualStyleBackColor = true;
      this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
      // 
      // btn_GetFamiliesFromWeb
      // 
      this.btn_GetFamiliesFromWeb.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btn_GetFamiliesFromWeb.Location = new System.Drawing.Point(3, 3);
      this.btn_GetFamiliesFromWeb.Name = "btn_GetFamiliesFromWeb";
      this.btn_GetFamiliesFromWeb.Size = new System.Drawing.Size(174, 28);
      this.btn_GetFamiliesFromWeb.TabIndex = 2;
      this.btn_GetFamiliesFromWeb.Text = "Získat rodiny z webu";
      this.btn_GetFamiliesFromWeb.UseVisualStyleBackColor = true;
      this.btn_GetFamiliesFromWeb.Click += new System.EventHandler(this.btn_GetFamiliesFromWeb_Click);
      // 
      // btn_DeleteFamily
      // 
      this.btn_DeleteFamily.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btn_DeleteFamily.Location = new System.Drawing.Point(632, 3);
      this.btn_DeleteFamily.Name = "btn_DeleteFamily";
      this.btn_DeleteFamily.Size = new System.Drawing.Size(126, 28);
      this.btn_DeleteFamily.TabIndex = 3;
      this.btn_DeleteFamily.Text = "Smazat";
      this.btn_DeleteFamily.UseVisualStyleBackColor = true;
      this.btn_DeleteFamily.Click += new System.EventHandler(this.btn_DeleteFamily_Click);
      // 
      // tableLayoutPanel3
      // 
      this.tableLayoutPanel3.ColumnCount = 2;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.55775F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.44225F));
      this.tableLayoutPanel3.Controls.Add(this.gb_Categories, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.gb_Families, 1, 0);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 1;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel3.Size = new System.Drawing.Size(968, 435);
      this.tableLayoutPanel3.TabIndex = 1;
      // 
      // gb_Categories
      // 
      this.gb_Categories.Controls.Add(this.CategoryTreeView);
      this.gb_Categories.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gb_Categories.Location = new System.Drawing.Point(3, 3);
      this.gb_Categories.Name = "gb_Categories";
      this.gb_Categories.Padding = new System.Windows.Forms.Padding(6);
      this.gb_Categories.Size = new System.Drawing.Size(231, 429);
      this.gb_Categories.TabIndex = 1;
      this.gb_Categories.TabStop = false;
      this.gb_Categories.Text = "Kategorie";
      // 
      // CategoryTreeView
      // 
      this.CategoryTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CategoryTreeView.Location = new System.Drawing.Point(6, 19);
      this.CategoryTreeView.Name = "CategoryTreeView";
      this.CategoryTreeView.Size = new System.Drawing.Size(219, 404);
      this.CategoryTreeView.TabIndex = 0;
      this.CategoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CategoryTreeView_AfterSelect);
      // 
      // gb_Families
      // 
      this.gb_Families.Controls.Add(this.tableLayoutPanel4);
      this.gb_Families.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gb_Families.Location = new System.Drawing.Point(240, 3);
      this.gb_Families.Name = "gb_Families";
      this.gb_Families.Padding = new System.Windows.Forms.Padding(6);
      this.gb_Families.Size = new System.Drawing.Size(725, 429);
      this.gb_Families.TabIndex = 1;
      this.gb_Families.TabStop = false;
      this.gb_Families.Text = "Rodiny";
      // 
      // tableLayoutPanel4
      // 
      this.tableLayoutPanel4.ColumnCount = 3;
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 481F));
      this.tableLayoutPanel4.Controls.Add(this.LabelSearch, 0, 1);
      this.tableLayoutPanel4.Controls.Add(this.dg_Families, 0, 0);
      this.tableLayoutPanel4.Controls.Add(this.CheckBoxOnlyCurrentCategory, 2, 1);
      this.tableLayoutPanel4.Controls.Add(this.tb_Search, 1, 1);
      this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 19);
      this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      this.tableLayoutPanel4.RowCount = 2;
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
      this.tableLayoutPanel4.Size = new System.Drawing.Size(713, 404);
      this.tableLayoutPanel4.TabIndex = 4;
      // 
      // LabelSearch
      // 
      this.LabelSearch.AutoSize = true;
      this.LabelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
      this.LabelSearch.Location = new System.Drawing.Point(3, 377);
      this.LabelSearch.Name = "LabelSearch";
      this.LabelSearch.Size = new System.Drawing.Size(38, 27);
      this.LabelSearch.TabIndex = 1;
      this.LabelSearch.Text = "Hledat";
      this.LabelSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // dg_Families
      // 
      this.dg_Families.AllowUserToAddRows = false;
      this.dg_Families.AllowUserToDeleteRows = false;
      this.dg_Families.AllowUserToResizeRows = false;
      this.dg_Families.AutoGenerateColumns = false;
      this.dg_Families.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dg_Families.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.iDDataGridViewTextBoxColumn,
            this.DatagridFamiliesColumnPreview,
            this.DatagridFamiliesColumnName,
            this.descriptionCZDataGridViewTextBoxColumn,
            this.descriptionENDataGridViewTextBoxColumn,
            this.is3DDataGridViewCheckBoxColumn,
            this.DatagridFamiliesColumnDynamic,
            this.DatagridFamiliesColumnAttachment,
            this.DatagridFamiliesColumnKeywords,
            this.DatagridFamiliesColumnManufacturer,
            this.DatagridFamiliesColumnUploader});
      this.tableLayoutPanel4.SetColumnSpan(this.dg_Families, 3);
      this.dg_Families.DataSource = this.FamilyBindingSource;
      this.dg_Families.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dg_Families.Location = new System.Drawing.Point(3, 3);
      this.dg_Families.MultiSelect = false;
      this.dg_Families.Name = "dg_Families";
      this.dg_Families.RowHeadersVisible = false;
      dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(3);
      this.dg_Families.RowsDefaultCellStyle = dataGridViewCellStyle1;
      this.dg_Families.RowTemplate.Height = 50;
      this.dg_Families.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dg_Families.Size = new System.Drawing.Size(707, 371);
      this.dg_Families.TabIndex = 0;
      this.dg_Families.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dg_Families_CellBeginEdit);
      this.dg_Families.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dg_Families_CellEndEdit);
      this.dg_Families.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_Families_ColumnHeaderMouseClick);
      // 
      // iDDataGridViewTextBoxColumn
      // 
      this.iDDataGridViewTextBoxColumn.DataPropertyName = "ID";
      this.iDDataGridViewTextBoxColumn.HeaderText = "ID";
      this.iDDataGridViewTextBoxColumn.Name = "iDDataGridViewTextBoxColumn";
      this.iDDataGridViewTextBoxColumn.ReadOnly = true;
      this.iDDataGridViewTextBoxColumn.Visible = false;
      // 
      // DatagridFamiliesColumnPreview
      // 
      this.DatagridFamiliesColumnPreview.DataPropertyName = "PreviewImage";
      this.DatagridFamiliesColumnPreview.HeaderText = "Náhled";
      this.DatagridFamiliesColumnPreview.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
      this.DatagridFamiliesColumnPreview.Name = "DatagridFamiliesColumnPreview";
      this.DatagridFamiliesColumnPreview.ReadOnly = true;
      // 
      // DatagridFamiliesColumnName
      // 
      this.DatagridFamiliesColumnName.DataPropertyName = "Name";
      this.DatagridFamiliesColumnName.HeaderText = "Název";
      this.DatagridFamiliesColumnName.Name = "DatagridFamiliesColumnName";
      // 
      // descriptionCZDataGridViewTextBoxColumn
      // 
      this.descriptionCZDataGridViewTextBoxColumn.DataPropertyName = "DescriptionCZ";
      this.descriptionCZDataGridViewTextBoxColumn.HeaderText = "Popis";
      this.descriptionCZDataGridViewTextBoxColumn.Name = "descriptionCZDataGridViewTextBoxColumn";
      // 
      // descriptionENDataGridViewTextBoxColumn
      // 
      this.descriptionENDataGridViewTextBoxColumn.DataPropertyName = "DescriptionEN";
      this.descriptionENDataGridViewTextBoxColumn.HeaderText = "Description";
      this.descriptionENDataGridViewTextBoxColumn.Name = "descriptionENDataGridViewTextBoxColumn";
      // 
      // is3DDataGridViewCheckBoxColumn
      // 
      this.is3DDataGridViewCheckBoxColumn.DataPropertyName = "Is3D";
      this.is3DDataGridViewCheckBoxColumn.HeaderText = "3D";
      this.is3DDataGridViewCheckBoxColumn.Name = "is3DDataGridViewCheckBoxColumn";
      this.is3DDataGridViewCheckBoxColumn.ReadOnly = true;
      // 
      // DatagridFamiliesColumnDynamic
      // 
      this.DatagridFamiliesColumnDynamic.DataPropertyName = "IsDynamic";
      this.DatagridFamiliesColumnDynamic.HeaderText = "Dynamický";
      this.DatagridFamiliesColumnDynamic.Name = "DatagridFamiliesColumnDynamic";
      this.DatagridFamiliesColumnDynamic.ReadOnly = true;
      // 
      // DatagridFamiliesColumnAttachment
      // 
      this.DatagridFamiliesColumnAttachment.DataPropertyName = "HasAttachment";
      this.DatagridFamiliesColumnAttachment.HeaderText = "Příloha";
      this.DatagridFamiliesColumnAttachment.Name = "DatagridFamiliesColumnAttachment";
      this.DatagridFamiliesColumnAttachment.ReadOnly = true;
      // 
      // DatagridFamiliesColumnKeywords
      // 
      this.DatagridFamiliesColumnKeywords.DataPropertyName = "Keywords";
      this.DatagridFamiliesColumnKeywords.HeaderText = "Klíč. slova";
      this.DatagridFamiliesColumnKeywords.Name = "DatagridFamiliesColumnKeywords";
      // 
      // DatagridFamiliesColumnManufacturer
      // 
      this.DatagridFamiliesColumnManufacturer.DataPropertyName = "Manufacturer";
      this.DatagridFamiliesColumnManufacturer.HeaderText = "Výrobce";
      this.DatagridFamiliesColumnManufacturer.Name = "DatagridFamiliesColumnManufacturer";
      this.DatagridFamiliesColumnManufacturer.ReadOnly = true;
      // 
      // DatagridFamiliesColumnUploader
      // 
      this.DatagridFamiliesColumnUploader.DataPropertyName = "Uploader";
      this.DatagridFamiliesColumnUploader.HeaderText = "Nahrál";
      this.DatagridFamiliesColumnUploader.Name = "DatagridFamiliesColumnUploader";
      this.DatagridFamiliesColumnUploader.ReadOnly = true;
      // 
      // FamilyBindingSource
      // 
      this.FamilyBindingSource.DataSource = typeof(RfaFamily);
      // 
      // CheckBoxOnlyCurrentCategory
      // 
      this.CheckBoxOnlyCurrentCategory.AutoSize = true;
      this.CheckBoxOnlyCurrentCategory.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CheckBoxOnlyCurrentCategory.Location = new System.Drawing.Point(235, 380);
      this.CheckBoxOnlyCurrentCategory.Name = "CheckBoxOnlyCurrentCategory";
      this.CheckBoxOnlyCurrentCategory.Size = new System.Drawing.Size(475, 21);
      this.CheckBoxOnlyCurrentCategory.TabIndex = 3;
      this.CheckBoxOnlyCurrentCategory.Text = "Pouze v aktuální kategorii";
      this.CheckBoxOnlyCurrentCategory.UseVisualStyleBackColor = true;
      // 
      // tb_Search
      // 
      this.tb_Search.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tb_Search.Location = new System.Drawing.Point(47, 380);
      this.tb_Search.Name = "tb_Search";
      this.tb_Search.Size = new System.Drawing.Size(182, 20);
      this.tb_Search.TabIndex = 2;
      // 
      // KeyboardTimer
      // 
      this.KeyboardTimer.Interval = 800;
      this.KeyboardTimer.Tick += new System.EventHandler(this.KeyboardTimer_Tick);
      // 
      // FamilyManagerForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(974, 481);
      this.Controls.Add(this.tableLayoutPanel1);
      this.HelpButton = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(990, 520);
      this.Name = "FamilyManagerForm";
      this.Text = "FamilyManagerForm";
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FamilyManagerForm_HelpButtonClicked);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FamilyManagerForm_FormClosed);
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FamilyManagerForm_KeyPress);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.StatusLayout.ResumeLayout(false);
      this.StatusLayout.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.gb_Categories.ResumeLayout(false);
      this.gb_Families.ResumeLayout(false);
      this.tableLayoutPanel4.ResumeLayout(false);
      this.tableLayoutPanel4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dg_Families)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.FamilyBindingSource)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
