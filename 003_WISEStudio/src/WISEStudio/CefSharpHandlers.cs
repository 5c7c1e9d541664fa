using CefSharp;

namespace WISEStudio
{
    /// <summary>
    /// The device web page's browser handlers. The browser asks them nothing of its own (no
    /// context menu entries, no downloads are taken over), so they hold no members.
    /// </summary>
    public class CustomCefSharpMenuHandler : IContextMenuHandler
    {
    }

    public class CefSharpDownloadHandler : IDownloadHandler
    {
    }
}
