using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace WebBrowserLibrary
{
    /// <summary>
    /// Opens the web catalogue and reports the downloaded item.
    /// </summary>
    public class Browser
    {
        public enum ApplicationType
        {
            AUTOCAD,
            INVENTOR,
            REVIT,
            // The family downloader takes the Revit item description (A<id>.XML).
            FamilyDownloader = REVIT
        }

        public class FileInfo
        {
            public string FileFullPath { get; set; }
        }

        private ResourceManager localizationManager = null;
        private CultureInfo currentCulture = null;

        /// <summary>
        /// Address of the last download; the next call resumes there.
        /// </summary>
        public string LastUrl { get; set; }

        public Browser(ResourceManager rsm, CultureInfo info)
        {
            this.localizationManager = rsm;
            this.currentCulture = info;
        }

        public bool ShowWebBrowser(ApplicationType app_type, string strDownloadFolder, string strURL, string strLanguage, Int32 iWidth, Int32 iHeight, ref FileInfo fileInfo)
        {
            bool restore = !String.IsNullOrEmpty(LastUrl);
            using (WebForm form = new WebForm(strDownloadFolder, app_type, restore ? LastUrl : strURL, strLanguage, iWidth, iHeight, restore, localizationManager, currentCulture)) {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                fileInfo = new FileInfo { FileFullPath = form.DownloadedFilePath };
                LastUrl = form.CurrentUrl;
                return true;
            }
        }
    }
}
