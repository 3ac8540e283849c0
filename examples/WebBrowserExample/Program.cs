// Example: browse the block catalogue and download one DWG block into the folder given on the command line.
// Run: MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit http_proxy=http://127.0.0.1:<port> mono bin/WebBrowserExample.exe <folder>
using System;
using WebBrowserLibrary;

class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        System.IO.Directory.CreateDirectory(args[0]);
        Browser browser = new Browser(null, null);
        Browser.FileInfo file = new Browser.FileInfo();
        if (browser.ShowWebBrowser(Browser.ApplicationType.AUTOCAD, args[0], "http://www.block-catalog.example/", "en", 1024, 768, ref file))
            Console.WriteLine("Downloaded: " + file.FileFullPath);
        else
            Console.WriteLine("Nothing was downloaded.");
    }
}
