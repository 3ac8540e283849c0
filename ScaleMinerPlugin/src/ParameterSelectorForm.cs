/*
 * Shows the project parameters of a Revit document in a list and exposes the one picked as
 * SelectedParameter, which the caller reads after the dialog closes with OK. The constructor takes
 * its texts from resource strings, binds the list to RevitDocument.GetParameterInfos with each
 * item's Name shown, and preselects the parameter named in a given DocumentSettingInfo. OK is
 * enabled only while an item is selected, and the title-bar help button opens helpUrl instead of
 * context help.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using RaldeRio;
using RaldeRio.Revit;

namespace ScaleMinerPlugin
{
    /// <summary>
    /// Lets the user pick the project parameter that receives the sheet scales.
    /// </summary>
    public partial class ParameterSelectorForm : Form
    {
        private string helpUrl;

        public ProjectParameterInfo SelectedParameter
        {
            get { return listBoxParameters.SelectedItem as ProjectParameterInfo; }
        }

        public ParameterSelectorForm(Document document, string helpUrl)
            : this(document, null, helpUrl)
        {
        }

        public ParameterSelectorForm(Document document, DocumentSettingInfo current, string helpUrl)
        {
            InitializeComponent();
            this.helpUrl = helpUrl;
            this.Text = ApplicationScaleMinerPlugin.GetResourceString("ProjectTitle");
            labelParameters.Text = ApplicationScaleMinerPlugin.GetResourceString("ParameterSelectorLabel");
            buttonOk.Text = ApplicationScaleMinerPlugin.GetResourceString("ButtonOk");
            buttonCancel.Text = ApplicationScaleMinerPlugin.GetResourceString("ButtonCancel");

            listBoxParameters.DisplayMember = "Name";
            listBoxParameters.DataSource = new RevitDocument(document).GetParameterInfos();
            // Preselects the parameter stored for the document, if any.
            if (current.NotNull())
            {
                // String == is ordinal and case-sensitive, so only a parameter whose name matches
                // exactly is preselected.
                listBoxParameters.SelectedItem = listBoxParameters.Items.Cast<ProjectParameterInfo>().FirstOrDefault(p => p.Name == current.ParameterName);
            }
        }

        private void listBoxParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = SelectedParameter.NotNull();
        }

        private void ParameterSelectorForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Process.Start(helpUrl);
            // Cancelling keeps the form from entering its context-help mode after the page opens.
            e.Cancel = true;
        }
    }
}
