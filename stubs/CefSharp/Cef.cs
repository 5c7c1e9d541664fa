// Plain stand-in for the CefSharp browser engine (namespace CefSharp); the engine itself is not
// rebuilt. Cef starts nothing; the handler interfaces are what the program's own menu and download
// handlers implement (the stand-in browser calls none of them); ExecuteScriptAsync runs no script
// but keeps it in the browser's ExecutedScripts.
using System;
using CefSharp.WinForms;

namespace CefSharp
{
    public class CefSettings
    {
        public string CachePath { get; set; }
    }

    /// <summary>There is no engine to start or stop; the cache folder is not used.</summary>
    public static class Cef
    {
        public static bool Initialize(CefSettings settings)
        {
            return true;
        }

        public static void Shutdown()
        {
        }
    }

    public interface IContextMenuHandler
    {
    }

    public interface IDownloadHandler
    {
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; private set; }
    }

    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this ChromiumWebBrowser browser, string script)
        {
            lock (browser.ExecutedScripts)
                browser.ExecutedScripts.Add(script);
        }
    }
}
