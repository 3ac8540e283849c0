/*
 * Carries a downloaded item's local file name and its source URL, both fixed at construction.
 */
using System;

namespace WebBrowserLibrary
{
    public class DownloadEventArgs : EventArgs
    {
        public string FileName { get; private set; }
        public string FileUrl { get; private set; }

        public DownloadEventArgs(string fileName, string fileUrl)
        {
            FileName = fileName;
            FileUrl = fileUrl;
        }
    }
}
