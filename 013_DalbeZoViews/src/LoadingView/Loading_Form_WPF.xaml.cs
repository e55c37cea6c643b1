/*
 * Hosts the loading window. Setup must store the app before the window loads, because the Loaded
 * handler builds the view model and hands it that app. Success then reports the view model's
 * result.
 */
using DalbeZo.Process.Startup;
using System.Windows;

namespace DalbeZo.Views.LoadingView
{
    /// <summary>
    /// Interaction logic for Loading_Form_WPF.xaml
    /// </summary>
    public partial class Loading_Form_WPF : Window
    {
        private CropRecordsApp _app;
        Loading_View_ViewModel LoadingViewViewModel { get; set; }
        public Loading_Form_WPF()
        {
            InitializeComponent();
        }
        public bool Success
        {
            get
            {
                // Stays false until Window_Loaded has created the view model.
                return LoadingViewViewModel?.Success ?? false;
            }
        }
        public void Setup(CropRecordsApp app)
        {
            _app = app;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingViewViewModel = new Loading_View_ViewModel(this);
            LoadingViewViewModel.SetApp(_app);
            DataContext = LoadingViewViewModel;
        }
    }
}
