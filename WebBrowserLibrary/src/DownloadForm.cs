/*
 * Runs one asynchronous WebClient download from fileUrl into the path fileName inside a small
 * progress dialog. The download starts when the form loads, progress events move the bar, and the
 * completion handler sets the result and closes the form. DialogResult starts as Cancel, so an
 * error, a cancellation or closing the form early all end in Cancel, and only an error-free
 * finished download gives OK. Closing while the client is busy cancels it, which raises completion
 * with Cancelled set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace WebBrowserLibrary
{
    /// <summary>
    /// Downloads one catalogue item, showing progress. OK when the file arrived, Cancel otherwise.
    /// </summary>
    public class DownloadForm : Form
    {
        private string fileName;
        private string fileUrl;
        private WebClient client = new WebClient();

        public DownloadForm(string fileName, string catalogId, string fileUrl)
        {
            InitializeComponent();
            this.fileName = fileName;
            this.fileUrl = fileUrl;
            this.label_file.Text = catalogId;
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.label_file = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label_file
            // 
            this.label_file.Location = new System.Drawing.Point(12, 9);
            this.label_file.Name = "label_file";
            this.label_file.Size = new System.Drawing.Size(300, 20);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 32);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(300, 23);
            // 
            // DownloadForm
            // 
            this.ClientSize = new System.Drawing.Size(324, 67);
            this.Controls.Add(this.label_file);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Properties.Resources.STR_APPNAME;
            this.Load += new System.EventHandler(this.DownloadForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadForm_FormClosing);
            this.ResumeLayout(false);
        }

        private void DownloadForm_Load(object sender, EventArgs e)
        {
            client.Proxy = WebRequest.GetSystemWebProxy();
            // ProgressPercentage runs from 0 to 100, matching the bar's default range.
            client.DownloadProgressChanged += (s, args) => this.progressBar.Value = args.ProgressPercentage;
            client.DownloadFileCompleted += OnDownloadFileCompleted;
            // Started on the UI thread, so WebClient raises its progress and completion events
            // there and the handlers can touch controls directly.
            client.DownloadFileAsync(new Uri(this.fileUrl), this.fileName);
        }

        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled) {
                this.DialogResult = DialogResult.OK;
            } else {
                // A failed download leaves no partial file behind.
                File.Delete(this.fileName);
                // A cancelled download deletes the file without a message; only errors are shown.
                if (e.Error != null)
                    MessageBox.Show(e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Close();
        }

        private void DownloadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the dialog stops a download still running.
            if (client.IsBusy)
                client.CancelAsync();
        }

        private Label label_file;
        private ProgressBar progressBar;
    }
}
