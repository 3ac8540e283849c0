/*
 * Declares the callback type for raising download events.
 */
namespace WebBrowserLibrary
{
    public delegate void DownloadEventHandler(DownloadEventArgs e);
}
