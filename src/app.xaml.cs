/*
 * Starts the application only if it can take ownership of the named system mutex, and shuts down
 * otherwise so a second copy does not run. It then builds the Main view-model, which opens its own
 * window. Unhandled dispatcher exceptions are shown as text in a message box.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace GatewaySvc
{
    public partial class App : Application
    {
        /// <summary>
        /// Kept in a field so the mutex this instance owns stays referenced for the app's lifetime.
        /// </summary>
        System.Threading.Mutex mut = null;
        Main _main = null;
        private void AppStartup(object sender, StartupEventArgs e)
        {
            bool ret;
            string appName = "GatewaySvc";
            mut = new System.Threading.Mutex(true, appName, out ret);
            if (!ret)
            {
                this.Shutdown();
                return;
            }
            _main = new Main();
        }
        private void HandleException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.ToString(), "Что-то случилось");
        }
    }
}
