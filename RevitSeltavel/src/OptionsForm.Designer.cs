namespace RevitSeltavel
{
    partial class OptionsForm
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_SheetTableOffsetX = new System.Windows.Forms.Label();
            this.tb_SheetTableOffsetX = new System.Windows.Forms.TextBox();
            this.lbl_SheetTableOffsetY = new System.Windows.Forms.Label();
            this.tb_SheetTableOffsetY = new System.Windows.Forms.TextBox();
            this.lbl_ScheduleTitleFontSize = new System.Windows.Forms.Label();
            this.tb_ScheduleTitleFontSize = new System.Windows.Forms.TextBox();
            this.lbl_ScheduleColumnFontSize = new System.Windows.Forms.Label();
            this.tb_ScheduleColumnFontSize = new System.Windows.Forms.TextBox();
            this.lbl_ScheduleCellFontSize = new System.Windows.Forms.Label();
            this.tb_ScheduleCellFontSize = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.Controls.Add(this.lbl_SheetTableOffsetX, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_SheetTableOffsetX, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_SheetTableOffsetY, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_SheetTableOffsetY, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_ScheduleTitleFontSize, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_ScheduleTitleFontSize, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbl_ScheduleColumnFontSize, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_ScheduleColumnFontSize, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_ScheduleCellFontSize, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_ScheduleCellFontSize, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.btn_OK, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.btn_Cancel, 1, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(8);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(384, 211);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lbl_SheetTableOffsetX
            // 
            this.lbl_SheetTableOffsetX.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_SheetTableOffsetX.AutoSize = true;
            this.lbl_SheetTableOffsetX.Name = "lbl_SheetTableOffsetX";
            this.lbl_SheetTableOffsetX.Text = "Odsazení tabulky X [mm]";
            // 
            // tb_SheetTableOffsetX
            // 
            this.tb_SheetTableOffsetX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_SheetTableOffsetX.Name = "tb_SheetTableOffsetX";
            this.tb_SheetTableOffsetX.TabIndex = 1;
            // 
            // lbl_SheetTableOffsetY
            // 
            this.lbl_SheetTableOffsetY.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_SheetTableOffsetY.AutoSize = true;
            this.lbl_SheetTableOffsetY.Name = "lbl_SheetTableOffsetY";
            this.lbl_SheetTableOffsetY.Text = "Odsazení tabulky Y [mm]";
            // 
            // tb_SheetTableOffsetY
            // 
            this.tb_SheetTableOffsetY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_SheetTableOffsetY.Name = "tb_SheetTableOffsetY";
            this.tb_SheetTableOffsetY.TabIndex = 2;
            // 
            // lbl_ScheduleTitleFontSize
            // 
            this.lbl_ScheduleTitleFontSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_ScheduleTitleFontSize.AutoSize = true;
            this.lbl_ScheduleTitleFontSize.Name = "lbl_ScheduleTitleFontSize";
            this.lbl_ScheduleTitleFontSize.Text = "Velikost písma nadpisu [mm]";
            // 
            // tb_ScheduleTitleFontSize
            // 
            this.tb_ScheduleTitleFontSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ScheduleTitleFontSize.Name = "tb_ScheduleTitleFontSize";
            this.tb_ScheduleTitleFontSize.TabIndex = 3;
            // 
            // lbl_ScheduleColumnFontSize
            // 
            this.lbl_ScheduleColumnFontSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_ScheduleColumnFontSize.AutoSize = true;
            this.lbl_ScheduleColumnFontSize.Name = "lbl_ScheduleColumnFontSize";
            this.lbl_ScheduleColumnFontSize.Text = "Velikost písma záhlaví [mm]";
            // 
            // tb_ScheduleColumnFontSize
            // 
            this.tb_ScheduleColumnFontSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ScheduleColumnFontSize.Name = "tb_ScheduleColumnFontSize";
            this.tb_ScheduleColumnFontSize.TabIndex = 4;
            // 
            // lbl_ScheduleCellFontSize
            // 
            this.lbl_ScheduleCellFontSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_ScheduleCellFontSize.AutoSize = true;
            this.lbl_ScheduleCellFontSize.Name = "lbl_ScheduleCellFontSize";
            this.lbl_ScheduleCellFontSize.Text = "Velikost písma buněk [mm]";
            // 
            // tb_ScheduleCellFontSize
            // 
            this.tb_ScheduleCellFontSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ScheduleCellFontSize.Name = "tb_ScheduleCellFontSize";
            this.tb_ScheduleCellFontSize.TabIndex = 5;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(90, 25);
            this.btn_OK.TabIndex = 6;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(90, 25);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "Zrušit";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 211);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nastavení";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbl_SheetTableOffsetX;
        private System.Windows.Forms.TextBox tb_SheetTableOffsetX;
        private System.Windows.Forms.Label lbl_SheetTableOffsetY;
        private System.Windows.Forms.TextBox tb_SheetTableOffsetY;
        private System.Windows.Forms.Label lbl_ScheduleTitleFontSize;
        private System.Windows.Forms.TextBox tb_ScheduleTitleFontSize;
        private System.Windows.Forms.Label lbl_ScheduleColumnFontSize;
        private System.Windows.Forms.TextBox tb_ScheduleColumnFontSize;
        private System.Windows.Forms.Label lbl_ScheduleCellFontSize;
        private System.Windows.Forms.TextBox tb_ScheduleCellFontSize;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
