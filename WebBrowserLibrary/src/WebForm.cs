/*
 * A dialog that hosts a WebBrowser showing a block catalog. The constructor normalises the
 * download folder, catalog URL and language, and applies localized texts. Load then navigates to
 * an address that BuildUrl assembles from the application type, the language and a day-dependent
 * parameter made by CreateAppParam. Any link containing "file." is cancelled and handed to
 * DownloadForm instead. When that dialog returns OK, the target path and item id are stored and
 * this form closes with DialogResult.OK.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace WebBrowserLibrary
{
    public partial class WebForm : Form
    {
        /// <summary>
        /// Default for CatalogUrl and HomeURL, and what BuildUrl(true) resets to; its trailing '/'
        /// lets "catalog" be appended directly.
        /// </summary>
        private const string BaseUrl = "http://www.block-catalog.example/";

        /// <summary>
        /// After the constructor this always ends with a separator, because OnWebBrowserNavigating
        /// appends the item id to it directly.
        /// </summary>
        private string DownloadFolder = @"C:\";
        private ResourceManager localizationManager = null;
        private Browser.ApplicationType applicationType = Browser.ApplicationType.AUTOCAD;
        private string CatalogUrl = BaseUrl;
        private string ApplicationTitle = Properties.Resources.STR_APPNAME;
        private string LanguageCode = "en";
        private Int32 BrowserWidth = 1024;
        private Int32 BrowserHeight = 768;
        private string HomeURL = BaseUrl;
        private string downloadedFilePath = "";
        private string downloadedFileName = "";
        private CultureInfo currentCulture = null;

        public ResourceManager LocalizationManager
        {
            get { return this.localizationManager; }
        }

        public CultureInfo CurrentCulture
        {
            get { return this.currentCulture; }
            set { this.currentCulture = value; }
        }

        public string CurrentUrl
        {
            get { return this.InnerWebBrowser.Url.ToString(); }
        }

        /// <summary>
        /// True when the caller passed a saved address; BuildUrl then appends only the parts that
        /// address lacks, and BuildUrl(true) clears it.
        /// </summary>
        public bool RestoredUrl { get; private set; }

        public Browser.ApplicationType ApplicationType
        {
            get { return applicationType; }
        }

        /// <summary>
        /// Downloaded file path
        /// </summary>
        public string DownloadedFilePath
        {
            get { return this.downloadedFilePath; }
            set { this.downloadedFilePath = value; }
        }

        /// <summary>
        /// Downloaded file name - not contain suffix
        /// </summary>
        public string DownloadedFileName
        {
            get { return this.downloadedFileName; }
            set { this.downloadedFileName = value; }
        }

        public WebForm()
        {
            InitializeComponent();
        }

        public WebForm(string strDownloadFolder, Browser.ApplicationType app_type, string strURL, string strLanguage, Int32 iWidth, Int32 iHeight, bool restore, ResourceManager rsm = null, CultureInfo info = null)
        {
            InitializeComponent();
            RestoredUrl = restore;

            // BuildUrl treats "cz" as the unsuffixed default, so "cs" yields plain "catalog"
            // rather than "catalog_cs".
            if (strLanguage == "cs")
                strLanguage = "cz";

            if (!String.IsNullOrEmpty(strDownloadFolder))
                DownloadFolder = strDownloadFolder;

            applicationType = app_type;

            if (!String.IsNullOrEmpty(strURL))
                CatalogUrl = strURL;

            LanguageCode = strLanguage;
            BrowserWidth = iWidth;
            BrowserHeight = iHeight;

            // A restored URL containing "&cat=" ends in a query and is kept as is; any other URL
            // gets a trailing '/'. CatalogUrl is never empty here, since it is only replaced by a
            // non-empty argument.
            if (!restore || !CatalogUrl.Contains("&cat=")) {
                char ch = CatalogUrl[CatalogUrl.Length - 1];
                if (ch != '\\' && ch != '/')
                    CatalogUrl += "/";
            }

            // DownloadFolder is non-empty (default or non-empty argument), so reading its last
            // character is valid.
            char c2 = DownloadFolder[DownloadFolder.Length - 1];
            if (c2 != '\\' && c2 != '/')
                DownloadFolder += "\\";

            this.Text = this.ApplicationTitle;
            this.Width = iWidth;
            this.Height = iHeight;

            this.toolTip1.SetToolTip(this.pictureBox_left, "Back");
            this.toolTip2.SetToolTip(this.pictureBox_right, "Forward");
            this.toolTip3.SetToolTip(this.pictureBox_home, "Home");

            this.localizationManager = rsm;
            this.currentCulture = info;
            // update localization
            if (rsm != null && this.currentCulture != null) {
                this.Text = GetResourceString("WebBrowserSelnoRaTitle");
                this.button_close.Text = GetResourceString("ButtonCloseTitle");
                this.toolTip1.SetToolTip(this.pictureBox_left, this.GetResourceString("TooltipNavigateBack"));
                this.toolTip2.SetToolTip(this.pictureBox_right, this.GetResourceString("TooltipNavigateForward"));
                this.toolTip3.SetToolTip(this.pictureBox_home, this.GetResourceString("TooltipNavigateHome"));
            }
            // Cancel stays the result unless a download is confirmed in OnWebBrowserNavigating.
            this.DialogResult = DialogResult.Cancel;
        }

        private void WebForm_Load(object sender, EventArgs e)
        {
            // Reset is false here so a restored address is honoured on first load; only the Home
            // button forces a rebuild from BaseUrl.
            this.HomeURL = BuildUrl(false);
            this.InnerWebBrowser.Navigate(this.HomeURL);
            this.Visible = true;
        }

        /// <summary>
        /// Builds URL string.
        /// </summary>
        private string BuildUrl(bool reset)
        {
            // Example: REVIT, language "de", not restored, CatalogUrl = BaseUrl gives BaseUrl +
            // "catalog_de/app.asp?fo=RFA&app=" + CreateAppParam().
            StringBuilder sb = new StringBuilder();
            // Types not listed in the switch keep DWG.
            string strFileType = "DWG";

            switch (applicationType)
            {
                case Browser.ApplicationType.AUTOCAD: strFileType = "DWG"; break;
                case Browser.ApplicationType.INVENTOR: strFileType = "IPT"; break;
                case Browser.ApplicationType.REVIT: strFileType = "RFA"; break;
            }

            if (reset) {
                CatalogUrl = BaseUrl;
                RestoredUrl = false;
            }
            sb.Append(CatalogUrl);

            // For a restored URL, each part is appended only when its marker substring is absent
            // from CatalogUrl; for a fresh URL every part is appended.
            if (!RestoredUrl || !CatalogUrl.Contains("catalog")) {
                sb.Append("catalog");
                if (!String.IsNullOrEmpty(LanguageCode) && LanguageCode.ToLower() != "cz") {
                    sb.Append("_" + LanguageCode);
                }
            }

            if (!RestoredUrl || !CatalogUrl.Contains("/app.asp?fo=")) {
                sb.Append("/app.asp?fo=" + strFileType);
            }

            if (!RestoredUrl || !CatalogUrl.Contains("&app=")) {
                sb.Append("&app=" + CreateAppParam());
            }
            return sb.ToString();
        }

        private string CreateAppParam()
        {
            // Interleaves random digits with the three digits of today's day of year; the parity
            // of the first random digit (0–8) chooses the layout. Zero-padded formats fix the
            // length at 10 characters for even and 11 for odd.
            StringBuilder sb = new StringBuilder();
            Random random = new Random();
            System.DateTime dt = System.DateTime.Today;
            int doy = dt.DayOfYear;
            // Example: 14 February is day 45, giving "045". With random1 = 4 the result is "4",
            // two random digits, "0", one digit, "4", three digits, "5".
            string doystr = String.Format("{0:000}", doy);
            // Add some random numbers.
            int random1 = random.Next(9);
            sb.Append(random1.ToString());
            if ((random1 % 2) == 0) {
                sb.AppendFormat("{0:00}", random.Next(99));
                sb.Append(doystr[0]);
                sb.AppendFormat("{0:0}", random.Next(9));
                sb.Append(doystr[1]);
                sb.AppendFormat("{0:000}", random.Next(999));
                sb.Append(doystr[2]);
            } else {
                sb.Append(doystr[0]);
                sb.AppendFormat("{0:00}", random.Next(99));
                sb.Append(doystr[1]);
                sb.AppendFormat("{0:00}", random.Next(99));
                sb.Append(doystr[2]);
                sb.AppendFormat("{0:000}", random.Next(99));
            }
            return sb.ToString();
        }

        /// <summary>
        /// use global localization manager to find the resource and localize it
        /// </summary>
        /// <param name="key"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GetResourceString(string key, params string[] param)
        {
            string val = string.Empty;
            // Without a manager, or when lookup or formatting throws, the result is the
            // placeholder "#Resouce(key)!". The culture is used only when set.
            if (LocalizationManager != null) {
                try {
                    // With arguments, a missing key (GetString returns null) makes string.Format
                    // throw and yields the placeholder. Without arguments, null is returned as is.
                    if (param != null && param.Count() > 0) {
                        if (currentCulture != null) {
                            val = LocalizationManager.GetString(key, this.CurrentCulture);
                        } else {
                            val = LocalizationManager.GetString(key);
                        }
                        val = string.Format(val, param);
                    } else {
                        if (currentCulture != null) {
                            val = LocalizationManager.GetString(key, this.CurrentCulture);
                        } else {
                            val = LocalizationManager.GetString(key);
                        }
                    }
                } catch {
                    val = "#Resouce(" + key + ")!";
                }
            } else {
                val = "#Resouce(" + key + ")!";
            }
            return val;
        }

        /// <summary>
        /// Navigation to any address containing "file." is cancelled and turned into a file
        /// download; all other links load normally.
        /// </summary>
        private void OnWebBrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.AbsoluteUri.Contains("file.")) {
                e.Cancel = true;

                string strCatID = @"catalog.dat";
                // The id is everything after the first "blk=", including any later query text.
                // Example: "...file.asp?blk=AB12" with AUTOCAD and folder "C:\" gives
                // "C:\AB12.DWG". Without "blk=" the id is "catalog.dat".
                Int32 blk = e.Url.AbsoluteUri.IndexOf("blk=");
                if (blk != -1) {
                    strCatID = e.Url.AbsoluteUri.Substring(blk + 4);
                }

                string file_name = this.DownloadFolder + strCatID;

                // Application types not listed get no extension.
                switch (applicationType) {
                    case Browser.ApplicationType.AUTOCAD: file_name += ".DWG"; break;
                    case Browser.ApplicationType.INVENTOR: file_name += ".IPT"; break;
                    case Browser.ApplicationType.REVIT: file_name += ".XML"; break;
                }

                // An id that resolves outside DownloadFolder, such as one containing "..\", is
                // dropped. Because navigation was already cancelled, nothing happens.
                if (!IsInsideDownloadFolder(file_name))
                    return;

                // Revit gets the item's description: f=XML is inserted as the first query parameter of the item URL.
                string strFileUrl = applicationType == Browser.ApplicationType.REVIT ? e.Url.AbsoluteUri.Replace(".asp?", ".asp?f=XML&") : e.Url.AbsoluteUri;
                DownloadForm frmDownload = new DownloadForm(file_name, strCatID, strFileUrl);
                // Only an OK result from the download dialog records the file and ends this
                // dialog.
                if (frmDownload.ShowDialog() == DialogResult.OK) {
                    // Both values are set before Close so the caller can read them once ShowDialog
                    // returns OK.
                    this.downloadedFilePath = file_name;
                    this.downloadedFileName = strCatID;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        private bool IsInsideDownloadFolder(string path)
        {
            try {
                string baseFull = Path.GetFullPath(this.DownloadFolder);
                string separator = Path.DirectorySeparatorChar.ToString();
                // The trailing separator stops "C:\dl" from matching "C:\dl2\x".
                if (!baseFull.EndsWith(separator))
                    baseFull += separator;
                string full = Path.GetFullPath(path);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            } catch (Exception) {
                return false;
            }
        }

        private void pictureBox_left_Click(object sender, EventArgs e)
        {
            this.InnerWebBrowser.GoBack();
        }

        private void pictureBox_right_Click(object sender, EventArgs e)
        {
            this.InnerWebBrowser.GoForward();
        }

        private void pictureBox_home_Click(object sender, EventArgs e)
        {
            // Reset is true so Home always rebuilds from BaseUrl with a fresh app parameter,
            // dropping any restored address.
            this.HomeURL = BuildUrl(true);
            this.InnerWebBrowser.Navigate(this.HomeURL);
        }
    }
}
