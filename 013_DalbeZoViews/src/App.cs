using CropRecords.Logging;
using CropRecordsWPF;
using DalbeZo.Views;
using DalbeZo.Views.LoadingView;
using NLog;
using System;
using System.Diagnostics;
using System.Linq;

namespace DalbeZo
{
    /// <summary>
    /// Starts the desktop program: logging and the WPF application, then the loading window
    /// (device settings, database update, file sync), then the WinForms main form.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// Reports a start-up step's message and how far the start-up has come (0 to 100).
        /// </summary>
        public delegate void StartupProcessStatusDelegate(string statusMessage, int percentComplete);

        [STAThread]
        public static void Main()
        {
            ConfigureNLog();
            Logger logger = LogManager.GetCurrentClassLogger();
            logger.Info("Starting JalmeDor");

            // The WPF windows run in this process beside the WinForms main form, so they need the
            // WPF Application and its shared resources.
            WPFCompatibility.EnsureApplicationResources();
            System.Windows.Application.Current.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;

            // Every view shown, in a tab, a window or inside another view, subscribes its view model
            // to the database's notices once loaded, and so does a view model that a loaded view is
            // handed later (a reused template); Dispose unsubscribes it.
            System.Windows.EventManager.RegisterClassHandler(typeof(System.Windows.Controls.UserControl), System.Windows.FrameworkElement.LoadedEvent,
                new System.Windows.RoutedEventHandler((sender, e) =>
                {
                    var view = (System.Windows.FrameworkElement)sender;
                    view.DataContextChanged -= View_DataContextChanged;
                    view.DataContextChanged += View_DataContextChanged;
                    SubscribeEvents(view.DataContext);
                }));

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            var app = new CropRecordsApp();

            var loadingForm = new Loading_Form_WPF();
            loadingForm.Setup(app);
            loadingForm.ShowDialog();
            if (!loadingForm.Success)
                return;

            System.Windows.Forms.Application.Run(new MainForm(app));
        }

        private static void View_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (((System.Windows.FrameworkElement)sender).IsLoaded)
                SubscribeEvents(e.NewValue);
        }

        /// <summary>
        /// Skips a view model that is already subscribed: some hook their rows without the guard.
        /// </summary>
        private static void SubscribeEvents(object dataContext)
        {
            if (dataContext is ViewModelBase viewModel && viewModel.App != null && !viewModel.SubscribedToEvents)
                viewModel.SubscribeEvents();
        }

        /// <summary>
        /// As the file sync service does: "&lt;executable&gt;.nlog" is the first configuration
        /// file NLog looks for, and the program's own log target can be named in it.
        /// </summary>
        private static void ConfigureNLog()
        {
            CRLogging.AppType = "Desktop";
            LogManager.Setup().SetupExtensions(extensions => extensions.RegisterTarget<CRLoggingTarget>("CRLoggingTarget"));

            var candidateFilePaths = LogManager.LogFactory.GetCandidateConfigFilePaths().ToList();
            candidateFilePaths.Insert(0, System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName + ".nlog");
            LogManager.LogFactory.SetCandidateConfigFilePaths(candidateFilePaths);
        }
    }
}
