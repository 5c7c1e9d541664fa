/*
 * Starts the desktop application. It turns on DPI awareness, hooks two global exception handlers
 * that show the message and stack trace in a message box, and sets up Windows Forms rendering. It
 * then initializes the embedded Chromium runtime with a disk cache under the shared
 * application-data folder, runs MainForm until it closes, and shuts Chromium down. Chromium is
 * initialized before the message loop starts and is shut down only after the loop ends.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;

using MaterialSkin;
using CefSharp.WinForms;
using CefSharp;
using System.Management;
using System.Runtime.InteropServices;

namespace WISEStudio
{
    static class Program
    {
        [DllImport("user32.dll")]
        static extern bool SetProcessDPIAware();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // SetProcessDPIAware exists only on Windows from Vista (major version 6) on. It must run
            // before any window is created so Windows does not bitmap-scale the forms.
            if(Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
                SetProcessDPIAware();

            // Catches exceptions that escape on any thread. The process still terminates after
            // this handler returns.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(GlobalUnhandledExceptionHandler);
            // Catches exceptions thrown on the UI thread. It must be attached before
            // Application.Run to take effect.
            Application.ThreadException += new ThreadExceptionEventHandler(GlobalThreadExceptionHandler);

            Application.EnableVisualStyles();
            // Must run before the first window is created, or Windows Forms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            string commonDocFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            CefSettings configCef = new CefSettings();
            // Gives Chromium a cache folder per product name, beneath the common application data
            // folder.
            configCef.CachePath = Path.Combine(commonDocFile, "Contoso", Application.ProductName, "cache");
            Cef.Initialize(configCef);

            // Blocks until MainForm closes. Cef.Shutdown then runs on the same thread that called
            // Cef.Initialize.
            Application.Run(new MainForm());

            Cef.Shutdown();
        }

        private static void GlobalUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            System.Exception ex = (Exception)e.ExceptionObject;
            System.Windows.Forms.MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
        } // GlobalUnhandledExceptionHandler
        
        private static void GlobalThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            System.Exception ex = e.Exception;
            System.Windows.Forms.MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
        } // GlobalThreadExceptionHandler      
        
    }
}
