using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
#if NEON
using AppForm = solrilin.locators.neon.ui.NeonAppForm;
#elif AURORA
using AppForm = solrilin.locators.aurora.ui.AuroraAppForm;
#else
using AppForm = solrilin.locators.lightning.ui.LightningAppForm;
#endif

namespace solrilin.locators.common.ui
{
    static class Program
    {
        private static Mutex _appMutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The mutex is named after the product in the Local namespace, so only one instance
            // runs per logon session. A false mutexCreated means another instance already holds
            // the name.
            bool mutexCreated;
            String mutexName = @"Local\" + Application.ProductName;
            _appMutex = new Mutex(false, mutexName, out mutexCreated);

            // bug 536 - same app can be started multiple times, which can cause bad things to happen
            if (mutexCreated == false)
            {
                try
                {
                    // The other instance's main window is activated and this process exits. If no
                    // other process with a main window is found, or anything throws, execution
                    // falls through to the message box.
                    String processName = Process.GetCurrentProcess().ProcessName;
                    Process[] processes = Process.GetProcessesByName(processName);
                    foreach (Process process in processes)
                    {
                        int pid = Process.GetCurrentProcess().Id;
                        if (process.Id != pid && process.MainWindowHandle != IntPtr.Zero)
                        {
                            AppControl.ActivateWindowByHandle(UInt32.Parse(process.MainWindowHandle.ToString()));
                            Environment.Exit(0);
                        }
                    }
                }
                catch
                {
                }

                MessageBox.Show(
                    "Another instance of this application appears to be running already. If you continue to see this error message, you may need to restart your computer.",
                    "Duplicate Instance",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                return;
            }

            Application.EnableVisualStyles();

            Application.SetCompatibleTextRenderingDefault(false);
            
            // This AppDomain handler sees unhandled exceptions from any thread, but it cannot stop
            // the process from terminating.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

            Application.Run(new AppForm());

            // keep mutex alive
            GC.KeepAlive(_appMutex);
        }

        // catch all exceptions here that are unhandled. 
        private static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // Matching is done on the full ToString text, so both the message start and the
            // EventLoopRunner stack frame must be present.
            string description = args.ExceptionObject.ToString();
            
            Console.WriteLine(description);

            // interesting, there is a specific exception in the user.config deserializer 
            // that is thrown frequently.  Since it is ignorable we will simply ignore it 
            // when we see it, and there is nothing that we can do to handle it.
            if (description.StartsWith("System.ObjectDisposedException: Safe handle has been closed")
                && description.Contains("at System.IO.Ports.SerialStream.EventLoopRunner"))
            {
            }
            else
            {
                // Every other exception is shown to the user, and then the application is
                // restarted. The mutex is closed first, so the new instance does not take this one
                // for a duplicate.
                MessageBox.Show(description, "Unhandled Exception");
                _appMutex.Close();
                Application.Restart();
            }
        }
    }
}
