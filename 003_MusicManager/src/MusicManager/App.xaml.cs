/*
 * Starts the WPF application by running MEFedMVVM composition and Cinch initialisation on a thread
 * pool thread while log4net is prepared on the calling thread, and broadcasts an exit message
 * through the Cinch mediator on shutdown.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using Cinch;
using MEFedMVVM.ViewModelLocator;
using MusicManager.Utilities;
using System.Windows.Threading;
using System.Runtime.Remoting;

namespace MusicManager
{
    /// <summary>
    /// App - this application class serves as the starting point of the 
    /// WPF application - ie its MAIN entry point
    /// </summary>
    public partial class App
    {
        public App()
        {
            var composer = new DefaultRuntimeComposer();
            ThreadPool.QueueUserWorkItem(state =>
            {
                LocatorBootstrapper.ApplyComposer(composer);
                DefaultRuntimeComposer.StartComposition();

                var assemblies = new List<Assembly> { Assembly.GetExecutingAssembly() };
                CinchBootStrapper.Initialise(assemblies);
            });

            Log4Net.PrepareLog4Net(false);
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Sinks registered for the "Application_Exit" message, such as the one in
            // SQLDataProvider, receive this before the application ends.
            Mediator.Instance.NotifyColleagues("Application_Exit", "");
        }
    }
}
