/*
 * Edits five numbers held by a LegendCommandForm. The constructor localises the labels and copies
 * the form's current offsets and font sizes into text boxes. OK parses them back, writes all five
 * to the legend form and asks it to store its preferences. Cancel, or any invalid input, leaves
 * the legend form untouched.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using RaldeRio;

namespace RevitSeltavel
{
    /// <summary>
    /// Options of the legend generator: placement of the schedule on the sheet and font sizes of the schedule,
    /// kept in the preferences of the legend form
    /// </summary>
    public partial class OptionsForm : Form
    {
        public LegendCommandForm LegendForm { get; private set; }

        public OptionsForm(LegendCommandForm legendForm)
        {
            InitializeComponent();
            LegendForm = legendForm;

            this.Text = SeltavelApplication.GetResourceString("OptionsFormTitle");
            lbl_SheetTableOffsetX.Text = SeltavelApplication.GetResourceString("OptionsSheetTableOffsetX");
            lbl_SheetTableOffsetY.Text = SeltavelApplication.GetResourceString("OptionsSheetTableOffsetY");
            lbl_ScheduleTitleFontSize.Text = SeltavelApplication.GetResourceString("OptionsScheduleTitleFontSize");
            lbl_ScheduleColumnFontSize.Text = SeltavelApplication.GetResourceString("OptionsScheduleColumnFontSize");
            lbl_ScheduleCellFontSize.Text = SeltavelApplication.GetResourceString("OptionsScheduleCellFontSize");
            btn_OK.Text = SeltavelApplication.GetResourceString("OkButtonTitle");
            btn_Cancel.Text = SeltavelApplication.GetResourceString("CancelButtonTitle");

            tb_SheetTableOffsetX.Text = LegendForm.SheetTableOffsetX.ToString();
            tb_SheetTableOffsetY.Text = LegendForm.SheetTableOffsetY.ToString();
            tb_ScheduleTitleFontSize.Text = LegendForm.ScheduleTitleFontSize.ToString();
            tb_ScheduleColumnFontSize.Text = LegendForm.ScheduleColumnFontSize.ToString();
            tb_ScheduleCellFontSize.Text = LegendForm.ScheduleCellFontSize.ToString();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Each box parses to a nullable double, and a null result marks that box as invalid.
            double? offsetX = tb_SheetTableOffsetX.Text.ConvertToDouble();
            double? offsetY = tb_SheetTableOffsetY.Text.ConvertToDouble();
            double? titleFontSize = tb_ScheduleTitleFontSize.Text.ConvertToDouble();
            double? columnFontSize = tb_ScheduleColumnFontSize.Text.ConvertToDouble();
            double? cellFontSize = tb_ScheduleCellFontSize.Text.ConvertToDouble();

            // Offsets only need to parse, so zero or negative values pass, while font sizes must
            // be above zero. For example, a title font size of 0 or -2 shows the error, but an X
            // offset of -10 is accepted.
            if (!offsetX.HasValue || !offsetY.HasValue || !titleFontSize.HasValue || !columnFontSize.HasValue || !cellFontSize.HasValue
                || titleFontSize.Value <= 0 || columnFontSize.Value <= 0 || cellFontSize.Value <= 0)
            {
                TaskDialog.Show(SeltavelApplication.GetResourceString("OptionsFormError"), SeltavelApplication.GetResourceString("Error_OptionsValue"));
                // Returning keeps the dialog open with the typed text, so the user can correct it.
                // Nothing has been written to the legend form at this point.
                return;
            }

            LegendForm.SheetTableOffsetX = offsetX.Value;
            LegendForm.SheetTableOffsetY = offsetY.Value;
            LegendForm.ScheduleTitleFontSize = titleFontSize.Value;
            LegendForm.ScheduleColumnFontSize = columnFontSize.Value;
            LegendForm.ScheduleCellFontSize = cellFontSize.Value;
            // UpdatePreferences is called only after all five values are assigned, so it sees the
            // complete new set.
            LegendForm.UpdatePreferences();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form without setting DialogResult makes ShowDialog return Cancel,
            // and the legend form keeps its previous values.
            Close();
        }
    }
}
