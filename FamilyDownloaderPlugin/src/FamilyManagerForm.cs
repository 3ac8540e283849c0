/*
 * Lets the user browse a local catalog of downloaded families, download more through an embedded
 * browser, load one into the open Revit document and pick a symbol from it. The constructor
 * creates a working folder under the roaming application data folder, loads the XML database into
 * a FamilyManager, and then builds the category tree. That order matters: OperatingFolder must be
 * set before XmlDatabaseFilePath is read, and Manager must exist before the tree is rendered.
 * Selecting a tree node, finishing a search pause and clicking a column header each replace
 * FamilyBindingSource.DataSource with a filtered or sorted list of Manager.Families. Both the
 * insert path and the download path call ImportFamily and then AddSymbolForm; on OK they store
 * SelectedSymbol, set DialogResult.OK and close the form, and FormClosed saves the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using WebBrowserLibrary;

namespace FamilyDownloaderPlugin
{
  using RaldeRio;
  using RaldeRio.Revit;

  public partial class FamilyManagerForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Appended to OperatingFolder to form XmlDatabaseFilePath.
    /// </summary>
    private const string XmlDatabaseFileName = "FamilyDownloader.xml";

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Button btn_Insert;
    private System.Windows.Forms.Button btn_Close;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    private System.Windows.Forms.TreeView CategoryTreeView;
    private Button btn_GetFamiliesFromWeb;
    private System.Windows.Forms.GroupBox gb_Categories;
    private System.Windows.Forms.GroupBox gb_Families;
    private System.Windows.Forms.DataGridView dg_Families;
    private System.Windows.Forms.BindingSource FamilyBindingSource;
    private Button btn_DeleteFamily;
    private ProgressBar pb_Progress;
    private TableLayoutPanel StatusLayout;
    private Label LabelStatus;
    private CheckBox CheckBoxOnlyCurrentCategory;
    private TextBox tb_Search;
    private Label LabelSearch;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    private Timer KeyboardTimer;
    /// <summary>
    /// "cs" when Revit runs in Czech, otherwise "en". It is passed to LoadManager and
    /// Category.GetTreeNode, and it decides which description column gets hidden.
    /// </summary>
    public string Language
    {
      get
      {
        if (RevitApplication.IsCzech) { return "cs"; } else { return "en"; }
      }
    }
    /// <summary>
    /// Plain concatenation with no separator, so this relies on OperatingFolder ending in a
    /// backslash; PrepareEnvironment builds that path with a trailing backslash.
    /// </summary>
    public string XmlDatabaseFilePath
    {
      get { return OperatingFolder + XmlDatabaseFileName; }
    }

    public string OperatingFolder { get; private set; }
    /// <summary>
    /// These auto-properties hide the inherited Form.Width and Form.Height, so the 1024 and 768 set
    /// in the constructor do not resize this form; the values are only handed to ShowWebBrowser as
    /// the browser window size.
    /// </summary>
    public int Width { get; set; }
    public int Height { get; set; }
    public XmlDocument Xml { get; private set; }
    /// <summary>
    /// Holds Families and Categories, which every filter, count and tree node in this form reads;
    /// it is created in LoadManager.
    /// </summary>
    public FamilyManager Manager { get; private set; }
    private DataGridViewTextBoxColumn iDDataGridViewTextBoxColumn;
    private DataGridViewImageColumn DatagridFamiliesColumnPreview;
    private DataGridViewTextBoxColumn DatagridFamiliesColumnName;
    private DataGridViewTextBoxColumn descriptionCZDataGridViewTextBoxColumn;
    private DataGridViewTextBoxColumn descriptionENDataGridViewTextBoxColumn;
    private DataGridViewCheckBoxColumn is3DDataGridViewCheckBoxColumn;
    private DataGridViewCheckBoxColumn DatagridFamiliesColumnDynamic;
    private DataGridViewCheckBoxColumn DatagridFamiliesColumnAttachment;
    private DataGridViewTextBoxColumn DatagridFamiliesColumnKeywords;
    private DataGridViewTextBoxColumn DatagridFamiliesColumnManufacturer;
    private DataGridViewTextBoxColumn DatagridFamiliesColumnUploader;
    public CommandFamilyDownloaderPlugin Command { get; private set; }
    public Document Document { get; private set; }
    /// <summary>
    /// Carried into each new Browser and read back afterwards, so the next download session can
    /// reopen the last visited page.
    /// </summary>
    public string LastUrl { get; set; }
    public string HelpUrl { get; private set; }
    /// <summary>
    /// Result for the caller; it is set only when AddSymbolForm returns OK.
    /// </summary>
    public FamilySymbol SelectedSymbol { get; private set; }
    /// <summary>
    /// Gates the type-to-search behaviour in FamilyManagerForm_KeyPress; it is cleared while a grid
    /// cell is being edited, so keystrokes stay in the cell.
    /// </summary>
    public bool AllowPrefix { get; set; }
    public bool IsSortAscending { get; set; }
    /// <summary>
    /// Null means lists are ordered by Name; otherwise its DataPropertyName and IsSortAscending are
    /// fed to OrderByField.
    /// </summary>
    public DataGridViewColumn SortColumn { get; set; }
    #region VSTUPNI METODY
    /// <summary>
    /// CONSTRUCTOR
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="helpurl"></param>
    public FamilyManagerForm(CommandFamilyDownloaderPlugin cmd, string helpurl)
    {
      // Must run first, because every following line writes to controls that it creates.
      InitializeComponent();
      Command = cmd;
      Document = cmd.Document;
      Width = 1024;
      Height = 768;
      dg_Families.AutoGenerateColumns = false;
      AllowPrefix = true;
      HelpUrl = helpurl;
      // Localized resource texts replace the designer's fixed Czech captions.
      btn_Close.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("ButtonCloseTitle");
      btn_DeleteFamily.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("ButtonDeleteTitle");
      btn_Insert.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("ButtonInsertTitle");
      btn_GetFamiliesFromWeb.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("ButtonGetFamiliesTitle");
      Text = RevitApplication.ApplicationTitle;
      gb_Categories.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("GroupBoxCategoriesText");
      gb_Families.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("GroupBoxFamiliesText");
      LabelSearch.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("LabelSearchText");
      CheckBoxOnlyCurrentCategory.Text = ApplicationFamilyDownloaderPlugin.GetResourceString("CheckBoxOnlyCurrentCategoryText");
      DatagridFamiliesColumnAttachment.HeaderText = ApplicationFamilyDownloaderPlugin.GetResourceString("DatagridFamiliesColumnAttachment");
      DatagridFamiliesColumnDynamic.HeaderText = ApplicationFamilyDownloaderPlugin.GetResourceString("DatagridFamiliesColumnDynamic");
      DatagridFamiliesColumnKeywords.HeaderText = ApplicationFamilyDownloaderPlugin.GetResourceString("DatagridFamiliesColumnKeywords");
      DatagridFamiliesColumnManufacturer.HeaderText = ApplicationFamilyDownloaderPlugin.GetResourceString("DatagridFamiliesColumnManufacturer");
      DatagridFamiliesColumnName.HeaderText = ApplicationFamilyDownloaderPlugin.GetResourceString("DatagridFamiliesColumnName");
      DatagridFamiliesColumnPreview.HeaderText = ApplicationFamilyDownloaderPlugin.GetResourceString("DatagridFamiliesColumnPreview");
      DatagridFamiliesColumnUploader.HeaderText = ApplicationFamilyDownloaderPlugin.GetResourceString("DatagridFamiliesColumnUploader");
      // ToolTips
      AssignTooltipEventToAllControls();

      // Hides the status strip until an import reports progress.
      SetStatus(false, "", false, 0, 0, 0);
      foreach (DataGridViewColumn dgvc in dg_Families.Columns)
      {
        dgvc.SortMode = DataGridViewColumnSortMode.Automatic;
      }

      // PrepareEnvironment sets OperatingFolder, which LoadManager needs for the database path.
      // Passing true to RenderCategoryTree selects the recent-downloads node, which fills the grid
      // through AfterSelect.
      PrepareEnvironment();
      LoadManager(Language);
      RenderCategoryTree(true);
    }
    #endregion

    #region BUTTONS
    private void btn_Close_Click(object sender, EventArgs e)
    {
      // Cancel tells the caller that no symbol was chosen.
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void btn_Insert_Click(object sender, EventArgs e)
    {
      // Does nothing when the grid has no current row.
      if (FamilyBindingSource.Current.NotNull())
      {
        RfaFamily current = FamilyBindingSource.Current as RfaFamily;
        // Shows step 1 of 2 before the import; the bar moves to 2 of 2 once the family exists in
        // the document.
        SetStatus(true, "Vkládám do projektu", true, 0, 2, 1);
        ElementCreationStatus ecs = ImportFamily(current);
        if (!ecs.IsSuccesfull())
        {
          RevitApplication.ShowMessage(ecs.ErrorMessage, false);
        }
        else
        {
          try
          {
            SetStatus(true, "Vkládám do projektu", true, 0, 2, 2);
            using (AddSymbolForm asf = new AddSymbolForm(Command, ecs.ElementObject as Family))
            {
              // The status strip is hidden before the modal symbol dialog opens.
              SetStatus(false, "", false, 0, 0, 0);
              if (asf.ShowDialog() == DialogResult.OK)
              {

                SelectedSymbol = asf.SelectedSymbol;

                DialogResult = DialogResult.OK;

                Close();
              }
            }
          }
          catch (Exception ex)
          {
            // Exception messages containing "disabled" map to the bad-view placement message; any
            // other exception text is passed to the generic add-symbol error.
            if (ex.Message.Contains("disabled")) { RevitApplication.ShowMessage("ErrorBadViewForPlacement", true); } else { RevitApplication.ShowMessage("ErrorAddingSymbol", true, ex.Message); }
          }
        }
      }
      // Reached on every branch, so the status strip ends up hidden whether the import failed, the
      // dialog was cancelled, or the form is closing.
      SetStatus(false, "", false, 0, 0, 0);
    }

    /// <summary>
    /// Opens the portal browser. Only when it returns true and the reported file exists with
    /// non-zero length is the file added to the catalog, shown in the tree, saved, and then
    /// imported. The database is saved before the import is attempted.
    /// </summary>
    private void btn_GetFamiliesFromWeb_Click(object sender, EventArgs e)
    {
      Browser browser = new Browser(ApplicationFamilyDownloaderPlugin.LocalizationManager, RevitApplication.CurrentCulture);
      Browser.FileInfo filedownloaded = new Browser.FileInfo();
      browser.LastUrl = LastUrl;
      if (browser.ShowWebBrowser(Browser.ApplicationType.FamilyDownloader, OperatingFolder, "http://www.familyportal.example", Language, Width, Height, ref filedownloaded))
      {
        FileInfo fi = new FileInfo(filedownloaded.FileFullPath);
        if (fi.Exists && fi.Length > 0)
        {
          // A null result leaves the tree and the database untouched, and nothing is imported.
          RfaFamily rf = Manager.AddFamily(filedownloaded.FileFullPath);
          if (rf.NotNull())
          {
            RenderCategoryTree();
            SelectCategoryByFamily(rf);
            Manager.Save();
            SetStatus(true, "Vkládám do projektu", true, 0, 5, 5);
            ElementCreationStatus ecs = ImportFamily(rf);
            SetStatus(false, "", false, 0, 5, 0);
            if (!ecs.IsSuccesfull())
            {
              // "Software problem" is the message ImportFamily sets when LoadFamily yields no
              // family; it is suppressed here, while other errors are shown.
              if (ecs.ErrorMessage != "Software problem")
              {
                RevitApplication.ShowMessage(ecs.ErrorMessage, false);
              }
            }
            else
            {
              using (AddSymbolForm asf = new AddSymbolForm(Command, ecs.ElementObject as Family))
              {
                if (asf.ShowDialog() == DialogResult.OK)
                {
                  try
                  {
                    SelectedSymbol = asf.SelectedSymbol;

                    DialogResult = DialogResult.OK;

                    Close();
                  }
                  catch (Exception ex)
                  {
                    if (ex.Message.Contains("disabled")) { RevitApplication.ShowMessage("ErrorBadViewForPlacement", true); } else { RevitApplication.ShowMessage("ErrorAddingSymbol", true, ex.Message); }
                  }
                }
              }
            }
          }
        }
        else { RevitApplication.ShowMessage("ErrorFileNotDownloaded", true); }
      }
      // Copied back whether or not a file was downloaded, so a cancelled session still remembers
      // its page.
      LastUrl = browser.LastUrl;
      SetStatus(false, "", false, 0, 0, 0);
    }

    /// <summary>
    /// Persists the catalog and then disposes each RfaFamily, after which the manager's families
    /// are not used again.
    /// </summary>
    private void FamilyManagerForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      Manager.Save();
      foreach (RfaFamily f in Manager.Families)
      {
        f.Dispose();
      }
    }

    /// <summary>
    /// The node Tag chooses the filter. A Category filters by its level: level 1 by GroupID; level
    /// 2 by GroupID and ParentID; level 3 by all three IDs. "#" gives the 10 newest by
    /// DateDownloaded, "@" gives every family with a non-empty Manufacturer, and "$name" gives
    /// families whose Manufacturer equals name exactly. Any other tag leaves the list empty.
    /// </summary>
    private void CategoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if (e.Node.NotNull())
      {
        List<RfaFamily> list = new List<RfaFamily>();

        Category c = e.Node.Tag as Category;
        if (c.NotNull())
        {
          switch (c.Level)
          {
            case 1: list = Manager.Families.Where(p => p.GroupID == c.GroupID).ToList<RfaFamily>();
              break;
            case 2: list = Manager.Families.Where(p => p.GroupID == c.GroupID && p.ParentID == c.ParentID).ToList<RfaFamily>();
              break;
            case 3: list = Manager.Families.Where(p => p.GroupID == c.GroupID && p.ParentID == c.ParentID && p.CategoryID == c.CategoryID).ToList<RfaFamily>();
              break;
          }
        }
        else
        {
          if (e.Node.Tag.NotNull() && e.Node.Tag.ConvertToString() == "#")
          {
            list = Manager.Families.OrderByDescending(p => p.DateDownloaded).Take(10).ToList<RfaFamily>();
          }

          if (e.Node.Tag.NotNull() && e.Node.Tag.ConvertToString() == "@")
          {
            list = Manager.Families.Where(p => p.Manufacturer != null && p.Manufacturer.Length > 0).ToList<RfaFamily>();
          }

          if (e.Node.Tag.NotNull() && e.Node.Tag.ConvertToString().StartsWith("$"))
          {
            // Replace strips every "$", so a manufacturer name that itself contains "$" would no
            // longer match.
            string manu = e.Node.Tag.ConvertToString().Replace("$", "");
            list = Manager.Families.Where(p => p.Manufacturer == manu).ToList<RfaFamily>();
          }
        }
        // Applies the header-click sort, if one was chosen, so the sort order survives category
        // changes.
        if (SortColumn.IsNull()) { list = list.OrderBy(p => p.Name).ToList<RfaFamily>(); }
        else { list = list.AsQueryable().OrderByField(SortColumn.DataPropertyName, IsSortAscending).ToList<RfaFamily>(); }
        // Only one description column stays visible, matching the UI language.
        if (Language == "cs")
        {
          this.descriptionENDataGridViewTextBoxColumn.Visible = false;
        }
        else
        {
          this.descriptionCZDataGridViewTextBoxColumn.Visible = false;
        }

        FamilyBindingSource.DataSource = list;
        dg_Families.Update();
      }
    }

    /// <summary>
    /// The selected node's Tag is captured before RenderCategoryTree rebuilds all the nodes, and
    /// SetCategoryByTag then reselects the equivalent node, which refreshes the grid. Any exception
    /// ends the delete silently, and steps already done stay done.
    /// </summary>
    private void btn_DeleteFamily_Click(object sender, EventArgs e)
    {
      if (FamilyBindingSource.Current.NotNull())
      {
        RfaFamily current = FamilyBindingSource.Current as RfaFamily;
        if (current.NotNull())
        {
          try
          {
            object temptag = CategoryTreeView.SelectedNode.Tag;
            current.DeleteFiles();
            FamilyBindingSource.Remove(current);
            Manager.Families.Remove(current);
            Manager.Save();
            RenderCategoryTree();
            SetCategoryByTag(temptag);
          }
          catch { }
        }
      }
    }

    /// <summary>
    /// Tento event prave nastal svuj interval 800ms a znamena, ze se uzivatel prestal zadavat znaky do textboxu a muzu konecne vyhledat v databazi rodin podle vyhledavaneho retezce
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void KeyboardTimer_Tick(object sender, EventArgs e)
    {
      // Stopping the timer makes each pause in typing trigger exactly one search.
      KeyboardTimer.Stop();

      // The phrase is lower-cased before the Contains test against SearchField.
      string searchphrase = tb_Search.Text.ToLower();

      // At least three characters are needed: "ab" leaves the grid as it was, while "abc"
      // searches.
      if (tb_Search.Text.Length > 2)
      {
        List<RfaFamily> list = new List<RfaFamily>();
        if (CheckBoxOnlyCurrentCategory.Checked)
        {
          // With the checkbox ticked but no node selected, the list stays empty.
          if (CategoryTreeView.SelectedNode.NotNull())
          {
            Category c = CategoryTreeView.SelectedNode.Tag as Category;
            if (c.NotNull())
            {
              switch (c.Level)
              {
                case 1: list = Manager.Families.Where(p => p.GroupID == c.GroupID && p.SearchField.Contains(searchphrase)).ToList<RfaFamily>();
                  break;
                case 2: list = Manager.Families.Where(p => p.GroupID == c.GroupID && p.ParentID == c.ParentID && p.SearchField.Contains(searchphrase)).ToList<RfaFamily>();
                  break;
                case 3: list = Manager.Families.Where(p => p.GroupID == c.GroupID && p.ParentID == c.ParentID && p.CategoryID == c.CategoryID && p.SearchField.Contains(searchphrase)).ToList<RfaFamily>();
                  break;
              }
            }
            else
            {
              if (CategoryTreeView.SelectedNode.Tag.NotNull() && CategoryTreeView.SelectedNode.Tag.ConvertToString() == "#")
              {
                // Take(10) runs before the filter, so only matches among the ten newest downloads
                // are returned, not the ten newest matches.
                list = Manager.Families.OrderByDescending(p => p.DateDownloaded).Take(10).Where(p => p.SearchField.Contains(searchphrase)).ToList<RfaFamily>();
              }

              if (CategoryTreeView.SelectedNode.Tag.NotNull() && CategoryTreeView.SelectedNode.Tag.ConvertToString() == "@")
              {
                list = Manager.Families.Where(p => p.Manufacturer != null && p.Manufacturer.Length > 0 && p.SearchField.Contains(searchphrase)).ToList<RfaFamily>();
              }

              if (CategoryTreeView.SelectedNode.Tag.NotNull() && CategoryTreeView.SelectedNode.Tag.ConvertToString().StartsWith("$"))
              {
                string manu = CategoryTreeView.SelectedNode.Tag.ConvertToString().Replace("$", "");
                list = Manager.Families.Where(p => p.Manufacturer == manu && p.SearchField.Contains(searchphrase)).ToList<RfaFamily>();
              }
            }
          }
        }
        else
        {
          // Without the checkbox, the whole catalog is searched.
          list = Manager.Families.Where(p => p.SearchField.Contains(searchphrase)).ToList<RfaFamily>();
        }

        if (SortColumn.IsNull()) { list = list.OrderBy(p => p.Name).ToList<RfaFamily>(); }
        else { list = list.AsQueryable().OrderByField(SortColumn.DataPropertyName, IsSortAscending).ToList<RfaFamily>(); }
        if (Language == "cs")
        {
          this.descriptionENDataGridViewTextBoxColumn.Visible = false;
        }
        else
        {
          this.descriptionCZDataGridViewTextBoxColumn.Visible = false;
        }

        FamilyBindingSource.DataSource = list;
        dg_Families.Update();
      }
      else
      {
        // One or two characters change nothing; an empty box restores the current node's listing.
        if (tb_Search.Text.Length == 0)
        {
          // Reuses the tree handler; with no selected node, e.Node is null and the grid is left
          // unchanged.
          CategoryTreeView_AfterSelect(CategoryTreeView, new TreeViewEventArgs(CategoryTreeView.SelectedNode));
        }
      }
    }

    /// <summary>
    /// KeyPreview lets the form see every key first. Each keypress restarts the 800 ms timer, so
    /// KeyboardTimer_Tick fires only after typing pauses.
    /// </summary>
    private void FamilyManagerForm_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (AllowPrefix)
      {
        if (KeyboardTimer.Enabled) { KeyboardTimer.Stop(); KeyboardTimer.Start(); } /* restart */
        else { KeyboardTimer.Start(); }
        // When focus is elsewhere, the search box takes focus and the character is replayed
        // through SendKeys. The characters + ^ % ~ are SendKeys control characters, so they are
        // wrapped in braces; for example '+' is sent as "{+}".
        if (!tb_Search.Focused) { tb_Search.Focus(); SendKeys.Send("+^%~".IndexOf(e.KeyChar) < 0 ? e.KeyChar.ToString() : "{" + e.KeyChar + "}"); }
      }
      else
      {
        KeyboardTimer.Stop();
      }
    }

    /// <summary>
    /// Turns off type-to-search while a cell editor is open.
    /// </summary>
    private void dg_Families_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      AllowPrefix = false;
    }

    private void dg_Families_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      AllowPrefix = true;
    }

    private void dg_Families_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      try
      {
        DataGridViewColumn newColumn = dg_Families.Columns[e.ColumnIndex];
        // The first header click ever sorts ascending, and each later click flips the direction
        // whatever column is clicked. For example: column A ascending, then column B descending,
        // then B ascending.
        IsSortAscending = (SortColumn == null || !IsSortAscending);
        // Sorts the whole catalog, not the currently filtered list, so a category or search filter
        // is dropped. Failures, such as a column with no property name, leave the grid as it was.
        FamilyBindingSource.DataSource = Manager.Families.AsQueryable<RfaFamily>().OrderByField(newColumn.DataPropertyName, IsSortAscending).ToList<RfaFamily>();

        // Clears the old column's arrow before drawing the new one.
        if (SortColumn != null) SortColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
        newColumn.HeaderCell.SortGlyphDirection = IsSortAscending ? SortOrder.Ascending : SortOrder.Descending;
        SortColumn = newColumn;
      }
      catch { }
    }

    private void FamilyManagerForm_HelpButtonClicked(object sender, CancelEventArgs e)
    {
      // Opens the help URL at its family downloader anchor with the system's default handler.
      System.Diagnostics.Process.Start(HelpUrl + "#FamilyDownloader");
    }

    /// <summary>
    /// Attached only by SetControlTooltip. It sets the grid's help text when the pointer enters a
    /// column header (RowIndex -1), excluding the top-left corner cell (ColumnIndex -1), using the
    /// ToolTip stored in the grid's Tag if there is one.
    /// </summary>
    private void dg_Families_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
    {
      ToolTip tt = dg_Families.Tag as ToolTip;
      if (e.RowIndex == -1 && e.ColumnIndex != -1)
      {
        if (tt.NotNull())
        {
          tt.SetToolTip(dg_Families, ApplicationFamilyDownloaderPlugin.GetResourceString("HelpBaloonHelpBaloonDataGridFamiliesContent"));
        }
      }
    }
    #endregion

    /// <summary>
    /// Ensures that the roaming folder RaldeRio\Family Downloader exists, creating each level as
    /// needed, and stores its full path in OperatingFolder.
    /// </summary>
    public void PrepareEnvironment()
    {
      string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
      path += "\\RaldeRio\\";
      DirectoryInfo di = new DirectoryInfo(path);
      if (!di.Exists)
      {
        di.Create();
      }
      path += "Family Downloader\\";
      di = new DirectoryInfo(path);
      if (!di.Exists)
      {
        di.Create();
      }
      OperatingFolder = di.FullName;
    }

    /// <summary>
    /// Vytvoří instanci family manageru pro lokálně uložená data xml souboru a inicializuje načtení a automatické stažení xml souboru pokud není na disku v potřebném umístěí
    /// </summary>
    public void LoadManager(string language)
    {
      // When no database file exists, Xml stays an empty document and the last argument asks
      // FamilyManager to fetch it.
      Xml = new XmlDocument();
      if (File.Exists(XmlDatabaseFilePath))
      {
        Xml.Load(XmlDatabaseFilePath);
        Manager = new FamilyManager(this, Xml, OperatingFolder, XmlDatabaseFilePath, language, false);
      }
      else
      {
        Manager = new FamilyManager(this, Xml, OperatingFolder, XmlDatabaseFilePath, language, true);
      }
    }

    /// <summary>
    /// Zkusí vložit skutečně rodinu do aktuálního projektu
    /// </summary>
    /// <param name="family"></param>
    /// <returns></returns>
    public ElementCreationStatus ImportFamily(RfaFamily family)
    {
      ElementCreationStatus ecs = new ElementCreationStatus();

      try
      {
        // Folders for the family are created when it has no local location yet.
        if (family.Location.IsEmpty()) { family.CreateFolders(true); }
        // A family already in the document with the same name is returned as is, without loading
        // anything.
        Element tmpelem = RevitExtensions.GetElementByName(Document, typeof(Family), family.Name);
        Family fam = null;
        if (tmpelem.NotNull())
        {
          fam = (Family)tmpelem;
        }

        if (fam.IsNull())
        {
          // Loading and renaming happen in a single transaction, so a failed load rolls back.
          using (Transaction tr = new Transaction(Document, "Import downloaded RFA Family"))
          {
            tr.Start();
            Document.LoadFamily(family.Location + @"\" + family.FamilyFile, out fam);
            if (fam.NotNull())
            {
              ElementId displayfsid = fam.GetFamilySymbolIds().FirstOrDefault();

              tmpelem = Document.GetElement(displayfsid);
              // The loaded family takes the catalog name.
              fam.Name = family.Name;

              ICollection<ElementId> fsids = fam.GetFamilySymbolIds();
              // When there is exactly one type and it carries the placeholder name "A" plus the ID
              // (for example "A42" for ID 42), that type is renamed to the family name too.
              if (fsids.Count == 1)
              {
                foreach (ElementId fsid in fsids)
                {
                  Element elm = Document.GetElement(fsid);
                  if (elm.NotNull() && elm.Name == "A" + family.ID.ToString())
                  {
                    elm.Name = family.Name;
                  }
                }
              }

              tr.Commit();
            }
            else
            {
              ecs.Status = CreationStatus.Error;
              // This exact text is what btn_GetFamiliesFromWeb_Click checks in order to stay
              // silent.
              ecs.ErrorMessage = "Software problem";
              tr.RollBack();
              return ecs;
            }
          }
        }

        ecs.ElementObject = fam;
        ecs.Status = CreationStatus.Success;
      }
      catch (Autodesk.Revit.Exceptions.FileNotFoundException ex)
      {
        ecs.Status = CreationStatus.Error;
        ecs.ErrorMessage = ApplicationFamilyDownloaderPlugin.GetResourceString("ErrorFileNotFound", ex.Message);
      }
      catch (Exception ex)
      {
        ecs.Status = CreationStatus.Error;
        ecs.ErrorMessage = ApplicationFamilyDownloaderPlugin.GetResourceString("ErrorImportFamilyFail", ex.Message);
      }
      return ecs;
    }

    /// <summary>
    /// Zpětně překreslí stromovou strukturu kategorií se seznamem rodin, nepodceptávají se novější data z web služby, nastaví aktuální datum kam se stáhlo naposled
    /// </summary>
    public void RenderCategoryTree(bool setrecetcategory = false)
    {
      // Keeps the selected node highlighted while focus is in the grid or the search box.
      CategoryTreeView.HideSelection = false;
      CategoryTreeView.Nodes.Clear();
      Manager.SortCategories();
      TreeNode tnnew = new TreeNode(ApplicationFamilyDownloaderPlugin.GetResourceString("RecentlyDownloaded"));
      tnnew.Tag = "#";
      CategoryTreeView.Nodes.Add(tnnew);

      var m = Manager.Families.Where(p => p.Manufacturer != null && p.Manufacturer.Length > 0).Select(t => t.Manufacturer).Distinct();

      TreeNode tnmanu = new TreeNode(ApplicationFamilyDownloaderPlugin.GetResourceString("Manufacturers") + string.Format(" ({0})", m.Count<string>()));
      tnmanu.Tag = "@";
      CategoryTreeView.Nodes.Add(tnmanu);

      foreach (string manufacturer in m)
      {
        int count = Manager.Families.Count(p => p.Manufacturer == manufacturer);
        TreeNode tm = new TreeNode(manufacturer + string.Format(" ({0})", count));
        tm.Tag = "$" + manufacturer;
        tnmanu.Nodes.Add(tm);
      }

      List<Category> clist1level = Manager.Categories.Where(p => p.Level == 1).ToList();
      foreach (Category category1level in clist1level)
      {
        TreeNode tn1 = category1level.GetTreeNode(Language, Manager.Families);
        if (tn1.NotNull())
        {
          List<Category> clist2level = Manager.Categories.Where(p => p.GroupID == category1level.GroupID && p.Level == 2).ToList();
          if (clist2level.NotNull())
          {
            foreach (Category category2level in clist2level)
            {
              TreeNode tn2 = category2level.GetTreeNode(Language, Manager.Families);
              if (tn2.NotNull())
              {
                // Third-level children are matched by GroupID and by the second-level category's
                // ParentID.
                List<Category> clist3level = Manager.Categories.Where(p => p.GroupID == category1level.GroupID && p.ParentID == category2level.ParentID && p.Level == 3).ToList();
                if (clist3level.NotNull())
                {
                  foreach (Category category3level in clist3level)
                  {
                    TreeNode tn3 = category3level.GetTreeNode(Language, Manager.Families);
                    tn2.Nodes.Add(tn3);
                  }
                  tn1.Nodes.Add(tn2);
                }
              }
            }
            CategoryTreeView.Nodes.Add(tn1);
          }
        }
      }
      CategoryTreeView.Update();
      if (setrecetcategory)
      {
        CategoryTreeView.SelectedNode = tnnew;
      }
    }

    /// <summary>
    /// Depth-first search for the node whose Category matches the family's GroupID, ParentID and
    /// CategoryID. The break ends only the loop at the current level; the caller's loop still walks
    /// the sibling branches, so a later match would replace the selection.
    /// </summary>
    public void SelectCategoryByFamily(RfaFamily family, TreeNodeCollection nodes = null)
    {
      if (nodes == null) nodes = CategoryTreeView.Nodes;
      if (family.NotNull())
      {
        Category c;
        foreach (TreeNode tn in nodes)
        {
          c = tn.Tag as Category;
          if (c.NotNull())
          {
            if (c.GroupID == family.GroupID && c.ParentID == family.ParentID && c.CategoryID == family.CategoryID)
            {
              CategoryTreeView.SelectedNode = tn;
              break;
            }
          }
          if (tn.Nodes.Count > 0)
          {
            SelectCategoryByFamily(family, tn.Nodes);
          }
        }
      }
    }

    /// <summary>
    /// Can be called from any thread: off the UI thread, it marshals itself back through Invoke.
    /// The value must lie between min and max for the progress bar; for example, (0, 5, 5) shows a
    /// full bar and (0, 0, 0) an empty one.
    /// </summary>
    public delegate void SetStatusDelegate(bool visible, string text, bool progress, int min, int max, int value);
    public void SetStatus(bool visible, string text, bool progress, int min, int max, int value)
    {
      if (this.StatusLayout.InvokeRequired)
      {
        SetStatusDelegate threadSafe = new SetStatusDelegate(SetStatus);
        this.StatusLayout.Invoke(threadSafe, visible, text, progress, min, max, value);
      }
      else
      {
        this.StatusLayout.Visible = visible;
        this.LabelStatus.Text = text;
        this.pb_Progress.Visible = progress;
        this.pb_Progress.Minimum = min;
        this.pb_Progress.Maximum = max;
        this.pb_Progress.Value = value;
        this.pb_Progress.Update();
        this.StatusLayout.Update();
      }
    }

    /// <summary>
    /// Depth-first reselection after a rebuild. Category tags match by ID, because the rebuilt
    /// nodes hold their own Category objects; string tags such as "#", "@" or "$name" match by
    /// their string form.
    /// </summary>
    public void SetCategoryByTag(object tag, TreeNodeCollection nodes = null)
    {
      if (nodes == null) nodes = CategoryTreeView.Nodes;
      Category c, d;
      foreach (TreeNode tn in nodes)
      {
        if (tag is Category)
        {
          c = tag as Category;
          d = tn.Tag as Category;
          if (c.NotNull() && d.NotNull() && c.ID == d.ID)
          {
            CategoryTreeView.SelectedNode = tn;
            break;
          }
        }
        else
        {
          if (tag.ConvertToString(true) == tn.Tag.ConvertToString(true))
          {
            CategoryTreeView.SelectedNode = tn;
            break;
          }
        }

        if (tn.Nodes.Count > 0)
        {
          SetCategoryByTag(tag, tn.Nodes);
        }
      }
    }

    /// <summary>
    /// Walks the whole control tree, handling each child collection before the control that
    /// contains it, so that every named control receives its help tooltip.
    /// </summary>
    public void AssignTooltipEventToAllControls(Control.ControlCollection ctrls = null)
    {
      if (ctrls.IsNull())
      {
        ctrls = this.Controls;
      }
      foreach (Control ctrl in ctrls)
      {
        if (ctrl.Controls.Count > 0)
        {
          AssignTooltipEventToAllControls(ctrl.Controls);
        }
        SetControlTooltip(ctrl);
      }
    }

    /// <summary>
    /// Matches on the control's Name. The grid additionally turns off cell tooltips and gets the
    /// header-only CellMouseEnter handler; controls with other names get nothing.
    /// </summary>
    public void SetControlTooltip(Control control)
    {
      if (control.NotNull())
      {
        switch (control.Name)
        {
          case "CategoryTreeView": CategoryTreeView.ShowHelpToolTip("HelpBaloonCategoryTreeViewTitle", "HelpBaloonCategoryTreeViewContent"); break;
          case "tb_Search": tb_Search.ShowHelpToolTip("HelpBaloonSearchTextBoxTitle", "HelpBaloonSearchTextBoxContent"); break;
          case "CheckBoxOnlyCurrentCategory": CheckBoxOnlyCurrentCategory.ShowHelpToolTip("HelpBaloonCbxOnlySelectedCategoryTitle", "HelpBaloonCbxOnlySelectedCategoryContent"); break;
          case "btn_GetFamiliesFromWeb": btn_GetFamiliesFromWeb.ShowHelpToolTip("HelpBaloonButtonGetFamiliesTitle", "HelpBaloonButtonGetFamiliesContent"); break;
          case "btn_DeleteFamily": btn_DeleteFamily.ShowHelpToolTip("HelpBaloonButtonDeleteFamilyTitle", "HelpBaloonButtonDeleteFamilyContent"); break;
          case "dg_Families":
            this.dg_Families.ShowCellToolTips = false;
            this.dg_Families.CellMouseEnter += new DataGridViewCellEventHandler(dg_Families_CellMouseEnter);
            dg_Families.ShowHelpToolTip("HelpBaloonDataGridFamiliesTitle", "HelpBaloonHelpBaloonDataGridFamiliesContent"); break;
          case "btn_Insert": btn_Insert.ShowHelpToolTip("HelpBaloonButtonInsertFamilyTitle", "HelpBaloonButtonInsertFamilyContent"); break;
          case "btn_Close": btn_Close.ShowHelpToolTip("HelpBaloonButtonCloseWindowTitle", "HelpBaloonButtonCloseWindowContent"); break;
        }
      }
    }
  }
}
