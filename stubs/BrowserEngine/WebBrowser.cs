// Stand-in for a browser engine (Mono's mono-webkit) behind Mono's System.Windows.Forms.WebBrowser: it fetches each page
// through the system proxy (http_proxy), shows the page's links as clickable links in the control, raises LoadStarted
// (the control's Navigating, whose Cancel is honoured) and LoadCommited (Navigated, which sets Url), and keeps history.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private static readonly Regex Link = new Regex("<a\\s[^>]*href\\s*=\\s*[\"']([^\"']+)[\"'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private System.Windows.Forms.WebBrowser control;
        private FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, BackColor = System.Drawing.Color.White };
        private List<string> history = new List<string>();
        private int current = -1;

        public bool Load(IntPtr handle, int width, int height)
        {
            control = (System.Windows.Forms.WebBrowser)Control.FromHandle(handle);
            control.Controls.Add(panel);
            return true;
        }

        public void Go(string url)
        {
            if (Show(url)) {
                history.RemoveRange(current + 1, history.Count - current - 1);
                history.Add(url);
                current++;
            }
        }

        public bool Back()
        {
            if (!CanGoBack || !Show(history[current - 1]))
                return false;
            current--;
            return true;
        }

        public bool Forward()
        {
            if (!CanGoForward || !Show(history[current + 1]))
                return false;
            current++;
            return true;
        }

        public bool CanGoBack { get { return current > 0; } }
        public bool CanGoForward { get { return current < history.Count - 1; } }
        public int HistoryCount { get { return history.Count; } }

        /// <summary>
        /// Navigates to url unless a Navigating handler cancels; false when cancelled.
        /// </summary>
        private bool Show(string url)
        {
            // Mono's control does not copy the Navigating Cancel back, so it is read by a handler added after the others.
            bool cancel = false;
            WebBrowserNavigatingEventHandler check = (s, e) => cancel = e.Cancel;
            control.Navigating += check;
            LoadStartedEventArgs started = new LoadStartedEventArgs(url, null);
            if (LoadStarted != null)
                LoadStarted(this, started);
            control.Navigating -= check;
            if (cancel || started.Cancel || control.IsDisposed)
                return false;

            panel.Controls.Clear();
            try {
                using (WebClient client = new WebClient { Proxy = WebRequest.GetSystemWebProxy() }) {
                    foreach (Match m in Link.Matches(client.DownloadString(url))) {
                        string target = new Uri(new Uri(url), WebUtility.HtmlDecode(m.Groups[1].Value)).AbsoluteUri;
                        LinkLabel link = new LinkLabel { AutoSize = true, Text = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]*>", "")) };
                        link.LinkClicked += (s, e) => control.BeginInvoke((MethodInvoker)(() => Go(target)));
                        panel.Controls.Add(link);
                    }
                }
            } catch (WebException ex) {
                panel.Controls.Add(new Label { AutoSize = true, Text = url + ": " + ex.Message });
            }
            if (LoadCommited != null)
                LoadCommited(this, new LoadCommitedEventArgs(url));
            return true;
        }

        public INavigation Navigation { get { return this; } }
        public bool Initialized { get { return control != null; } }
        /// <summary>
        /// This stub gives no page document, while a browser engine exposes the DOM of the loaded
        /// page.
        /// </summary>
        public IDocument Document { get { return null; } }
        public IWindow Window { get { return null; } }
        public bool Offline { get { return false; } set { } }

        public void Activate() { }
        public void Deactivate() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }
        public void Stop() { }
        public void Go(string url, LoadFlags flags) { Go(url); }
        /// <summary>
        /// Moving through history by index throws in this stub, while a browser engine moves to
        /// that history entry.
        /// </summary>
        public void Go(int index) { throw new NotSupportedException(); }
        public void Go(int index, bool relative) { throw new NotSupportedException(); }
        public void Home() { throw new NotSupportedException(); }
        // Mono's control calls Refresh, and so Reload, whenever its form is enabled or disabled (around every modal
        // dialog): the pages served here do not change, so the page shown stays.
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        /// <summary>
        /// Scripts are never run in this stub, while a browser engine executes them in the page.
        /// </summary>
        public void ExecuteScript(string script) { throw new NotSupportedException(); }
        public void Render(byte[] data) { throw new NotSupportedException(); }
        public void Render(string html) { throw new NotSupportedException(); }
        public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }

#pragma warning disable 67
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event LoadFinishedEventHandler LoadFinished;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
#pragma warning restore 67
    }
}
