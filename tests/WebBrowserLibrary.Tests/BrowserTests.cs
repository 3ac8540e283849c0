/*
 * Drives the catalogue browser dialog as a user would, from one dedicated STA thread that runs
 * queued UI work in order. Show queues a call to ShowWebBrowser with a WinForms timer that, on
 * each tick, looks at the last open form: message boxes are closed and counted, a web form is
 * handed to the next scripted step, and the download form is left alone. The test thread blocks
 * until the dialog returns, and any exception from it is rethrown there. A class fixture supplies
 * the catalogue folder, into which each test instance writes the served item files before creating
 * its own download folder.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WebBrowserLibrary.Tests
{
    public class BrowserTests : IClassFixture<Catalog>
    {
        private readonly string folder;
        /// <summary>
        /// xUnit builds a new instance for each test, so this count starts at zero in every test.
        /// </summary>
        private int messageBoxes;

        public BrowserTests(Catalog catalog)
        {
            // These are the files the catalogue serves for item A1; each instance rewrites them
            // with the same content.
            File.WriteAllText(Path.Combine(catalog.Folder, "A1.xml"), "<family id=\"1\" />");
            File.WriteAllText(Path.Combine(catalog.Folder, "A1.dwg"), "drawing");
            // A GUID subfolder per test keeps one test's downloads from satisfying another's
            // assertions.
            folder = Path.Combine(catalog.Folder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        // Mono's WinForms hands async completions (the download's) to the first thread that used it, so every dialog runs on
        // this one thread.
        private static readonly BlockingCollection<Action> UiWork = new BlockingCollection<Action>();

        static BrowserTests()
        {
            // The loop consumes the queue for the life of the process; being a background thread
            // it does not keep the test run alive.
            Thread ui = new Thread(() => { foreach (Action work in UiWork.GetConsumingEnumerable()) work(); }) { IsBackground = true };
            // The apartment must be set before Start, and the WebBrowser control needs a
            // single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>
        /// Opens the catalogue dialog and acts as its user: each tick hands the open dialog to the next step, and closes (and
        /// counts) message boxes; the download dialog is left to finish.
        /// </summary>
        private bool Show(Browser browser, Browser.ApplicationType type, string url, string language, out Browser.FileInfo file, params Action<WebForm>[] steps)
        {
            Browser.FileInfo info = new Browser.FileInfo();
            bool result = false;
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim()) {
                UiWork.Add(() => {
                    // step picks the next scripted action; ticks counts ticks that found a dialog,
                    // bounding how long one can stay open.
                    int step = 0, ticks = 0;
                    using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 }) {
                        timer.Tick += (s, e) => {
                            Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                            if (top == null || top is DownloadForm)
                                return;
                            // After 100 such ticks (about 10 s at 100 ms) a web form is closed
                            // anyway so a step that never closes it cannot hang the test; any
                            // other form is treated as a message box.
                            if (++ticks > 100 || !(top is WebForm)) {
                                messageBoxes += top is WebForm ? 0 : 1;
                                top.Close();
                            } else if (step < steps.Length) {
                                // Run outside the tick: Mono holds back further ticks while one is running.
                                Action<WebForm> next = steps[step++];
                                top.BeginInvoke((MethodInvoker)(() => next((WebForm)top)));
                            }
                        };
                        timer.Start();
                        // ShowWebBrowser is modal and returns only when the dialog closes, which
                        // is why the timer is started first.
                        try {
                            result = browser.ShowWebBrowser(type, folder, url, language, 800, 600, ref info);
                        } catch (Exception e) {
                            error = e;
                        }
                    }
                    // Set only after the timer is disposed, so the test thread resumes once all UI
                    // work for this call is finished.
                    done.Set();
                });
                done.Wait();
            }
            // Rethrown on the test thread so xUnit reports the failure instead of it being lost on
            // the UI thread.
            if (error != null)
                throw error;
            file = info;
            return result;
        }

        /// <summary>
        /// Follows a link of the page shown, as a click on it does.
        /// </summary>
        private static void Click(WebForm form, string link)
        {
            // The link is resolved against the page shown, so "file.asp?blk=A1" keeps the current
            // host and folder.
            form.Controls.OfType<WebBrowser>().First().Navigate(new Uri(new Uri(form.CurrentUrl), link));
        }

        // Revit gets the item's description, the other applications its file.
        [Theory]
        [InlineData(Browser.ApplicationType.FamilyDownloader, "A1.XML", "<family id=\"1\" />")]
        [InlineData(Browser.ApplicationType.AUTOCAD, "A1.DWG", "drawing")]
        public void A_clicked_item_is_downloaded_and_its_page_is_remembered(Browser.ApplicationType type, string name, string content)
        {
            Browser browser = new Browser(null, null);
            string page = null;
            Assert.True(Show(browser, type, "http://www.familyportal.example", "en", out Browser.FileInfo file,
                f => { page = f.CurrentUrl; Click(f, "file.asp?blk=A1"); }));
            // GetFullPath normalises the returned path so it compares equal to the expected file
            // in the test folder.
            Assert.Equal(Path.Combine(folder, name), Path.GetFullPath(file.FileFullPath));
            Assert.Equal(content, File.ReadAllText(file.FileFullPath));
            // LastUrl holds the page the item was clicked on, not the download link itself.
            Assert.Equal(page, browser.LastUrl);
        }

        [Theory]
        [InlineData(Browser.ApplicationType.AUTOCAD, null, "en", "http://www.block-catalog.example/catalog_en/app.asp?fo=DWG&app=")]
        [InlineData(Browser.ApplicationType.INVENTOR, "http://www.block-catalog.example/", "cs", "http://www.block-catalog.example/catalog/app.asp?fo=IPT&app=")]
        [InlineData(Browser.ApplicationType.REVIT, "http://www.catalog-host.example", "de", "http://www.catalog-host.example/catalog_de/app.asp?fo=RFA&app=")]
        [InlineData(Browser.ApplicationType.FamilyDownloader, "http://www.familyportal.example", "en", "http://www.familyportal.example/catalog_en/app.asp?fo=RFA&app=")]
        public void The_home_address_follows_the_application_and_language(Browser.ApplicationType type, string url, string language, string expected)
        {
            string home = null;
            // Closing the dialog without a download makes ShowWebBrowser return false and leaves
            // FileFullPath null.
            Assert.False(Show(new Browser(null, null), type, url, language, out Browser.FileInfo file, f => { home = f.CurrentUrl; f.Close(); }));
            Assert.Null(file.FileFullPath);
            // The home address is the expected prefix followed by 10 or 11 digits.
            Assert.Matches("^" + Regex.Escape(expected) + "[0-9]{10,11}$", home);
            // The app value carries the day of year at positions set by its first digit.
            string app = home.Substring(expected.Length);
            // For example with app "4001020300" the first digit 4 is even, so the day is app[3],
            // app[5], app[9], giving "120".
            string day = app[0] % 2 == 0 ? "" + app[3] + app[5] + app[9] : "" + app[1] + app[4] + app[7];
            Assert.Equal(DateTime.Today.DayOfYear.ToString("000"), day);
        }

        [Fact]
        public void A_remembered_address_with_a_category_is_opened_as_saved()
        {
            // With a category the remembered address replaces the home address unchanged.
            Browser browser = new Browser(null, null) { LastUrl = "http://www.familyportal.example/catalog_en/app.asp?fo=RFA&app=1234567890&cat=7" };
            string opened = null;
            Assert.False(Show(browser, Browser.ApplicationType.FamilyDownloader, "http://www.familyportal.example", "en", out Browser.FileInfo file, f => { opened = f.CurrentUrl; f.Close(); }));
            Assert.Equal(browser.LastUrl, opened);
        }

        [Fact]
        public void A_link_outside_the_download_folder_or_a_failed_download_leaves_no_file()
        {
            // The steps try a link that climbs out of the folder, then an item the catalogue
            // lacks, then close the dialog.
            Assert.False(Show(new Browser(null, null), Browser.ApplicationType.FamilyDownloader, "http://www.familyportal.example", "en", out Browser.FileInfo file,
                f => Click(f, "file.asp?blk=../../x"), f => Click(f, "file.asp?blk=A404"), f => f.Close()));
            // Across both failed attempts exactly one message box is expected.
            Assert.Equal(1, messageBoxes);
            Assert.Empty(Directory.GetFiles(folder));
            // The climbing link's target, resolved from the download folder, must not have been
            // written either.
            Assert.False(File.Exists(Path.GetFullPath(Path.Combine(folder, "../../x.XML"))));
        }
    }
}
