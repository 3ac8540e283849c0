/*
 * Lets the user pick one type of a family. The constructor fills a list with the family's symbols
 * taken from the command's document, and the OK handler hands the chosen one back through
 * SelectedSymbol with an OK dialog result.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace FamilyDownloaderPlugin
{
  using RaldeRio;
  using RaldeRio.Revit;

  /// <summary>
  /// Výběr typu (FamilySymbol) vložené rodiny. OK vrací vybraný typ v SelectedSymbol.
  /// </summary>
  public class AddSymbolForm : System.Windows.Forms.Form
  {
    private ListBox lb_Symbols;
    private Button btn_OK;
    private Button btn_Cancel;
    private Label LabelSymbols;

    public FamilySymbol SelectedSymbol { get; private set; }

    public AddSymbolForm(CommandFamilyDownloaderPlugin cmd, Family family)
    {
      InitializeComponent();
      Text = RevitApplication.ApplicationTitle;
      LabelSymbols.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("LabelSymbolsText");
      btn_OK.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("ButtonOkTitle");
      btn_Cancel.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("ButtonCancelTitle");
      lb_Symbols.DisplayMember = "Name";
      // Symbols are listed in ascending element id order. Ids that do not resolve to a
      // FamilySymbol are skipped, so the list can be shorter than the id set, or empty.
      foreach (ElementId id in family.GetFamilySymbolIds().OrderBy(p => p.IntegerValue))
      {
        FamilySymbol symbol = cmd.Document.GetElement(id) as FamilySymbol;
        if (symbol.NotNull())
        {
          lb_Symbols.Items.Add(symbol);
        }
      }
      // Preselecting the first symbol lets OK, or Enter through AcceptButton, succeed at once.
      // With no symbols nothing is selected.
      if (lb_Symbols.Items.Count > 0) { lb_Symbols.SelectedIndex = 0; }
    }

    private void InitializeComponent()
    {
      this.LabelSymbols = new System.Windows.Forms.Label();
      this.lb_Symbols = new System.Windows.Forms.ListBox();
      this.btn_OK = new System.Windows.Forms.Button();
      this.btn_Cancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // LabelSymbols
      // 
      this.LabelSymbols.Location = new System.Drawing.Point(12, 9);
      this.LabelSymbols.Name = "LabelSymbols";
      this.LabelSymbols.Size = new System.Drawing.Size(300, 20);
      // 
      // lb_Symbols
      // 
      this.lb_Symbols.Location = new System.Drawing.Point(12, 32);
      this.lb_Symbols.Name = "lb_Symbols";
      this.lb_Symbols.Size = new System.Drawing.Size(300, 160);
      // 
      // btn_OK
      // 
      this.btn_OK.Location = new System.Drawing.Point(156, 200);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(75, 28);
      this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(237, 200);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(75, 28);
      // 
      // AddSymbolForm
      // 
      this.AcceptButton = this.btn_OK;
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(324, 240);
      this.Controls.Add(this.LabelSymbols);
      this.Controls.Add(this.lb_Symbols);
      this.Controls.Add(this.btn_OK);
      this.Controls.Add(this.btn_Cancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AddSymbolForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.ResumeLayout(false);
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
      // Bez vybraného typu se dialog nezavře.
      if (lb_Symbols.SelectedItem.NotNull())
      {
        SelectedSymbol = lb_Symbols.SelectedItem as FamilySymbol;
        DialogResult = DialogResult.OK;
        Close();
      }
    }
  }
}
