using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace MultipleDispatchers
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        void button1_Click(object sender, RoutedEventArgs e)
        {
            NewWindow(true);
        }

        static void NewWindow(bool newDispatcher)
        {
            if (newDispatcher)
            {
                var thread = new Thread(NewDispatcherWindow);
                // WPF windows must be created on an STA thread; must be set before Start.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
            else
            {
                // Same UI thread as the caller, sharing its message loop.
                MainWindow window = new MainWindow();
                window.Show();
            }
        }

        static void NewDispatcherWindow()
        {
            MainWindow window = new MainWindow();
            // Closing the window shuts this thread's dispatcher down, which ends the thread.
            window.Closed += (sender, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            window.Show();

            // Runs this thread's own message loop so the window stays responsive; it blocks until
            // the dispatcher is shut down when the window closes.
            Dispatcher.Run();
        }
    }
}
