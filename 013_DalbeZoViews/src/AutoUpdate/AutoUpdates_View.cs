/*
 * Window for the update check; SetApp creates the view model, which starts checking at once, and
 * then makes it the DataContext.
 */
using System.Windows;
using System.Windows.Controls;


namespace DalbeZo.Views.AutoUpdate
{
    /// <summary>
    /// Interaction logic for AutoUpdates_View.xaml
    /// </summary>
    public partial class AutoUpdates_View : Window
    {
        public AutoUpdates_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called after construction, because until then the window has no DataContext.
        /// </summary>
        public void SetApp(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            var viewModel = new AutoUpdates_View_ViewModel();
            viewModel.SetApp(app, clientDeviceUser);
            this.DataContext = viewModel;
        }
    }
}
