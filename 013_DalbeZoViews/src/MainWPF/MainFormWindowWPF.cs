/*
 * Hosts the main form in a maximized window whose content is a MainFormView and whose data context
 * is a MainFormView_ViewModel. The constructor sets size, icon and modeless keyboard interop, so
 * the window receives keyboard input when opened from Windows Forms code. SetupForm must then be
 * called to build the view and connect the view model to its tabbed view.
 */
using DalbeZo.Helper;
using DalbeZo.Services;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// A window to contain all WPF controls to create the main form window
    /// </summary>
    public class MainFormWindowWPF : CRWindow2
    {

        private CropRecordsApp App = new CropRecordsApp();
        MainFormView_ViewModel mainFormViewModel;

        public MainFormWindowWPF()
        {
            Width = 800;
            Height = 600;
            ElementHost.EnableModelessKeyboardInterop(this);
            WindowState = WindowState.Maximized;
            Icon = ResourceHelper.GetIconResource("pack://application:,,,/JalmeDor;component/Resources/JalmeDor.ico");
        }

        public void SetupForm(CropRecordsApp app)
        {


            Title = $"JalmeDor V4 x64";

            App ??= new CropRecordsApp();

            MainFormView mainFormView = new MainFormView();
            Content = mainFormView;

            // Expects the view to contain elements named "mainFormContentView" and "tabbedview1";
            // if the first is missing, FindName returns null and the next line throws.
            FrameworkElement mainMenuViewUser_Control = (FrameworkElement)mainFormView.FindName("mainFormContentView");
            FrameworkElement tabbedView_View2 = (FrameworkElement)mainMenuViewUser_Control.FindName("tabbedview1");

            mainFormViewModel = new MainFormView_ViewModel();
            mainFormViewModel.SetApp(app, this, (TabbedView.TabbedView_View)tabbedView_View2);

            DataContext = mainFormViewModel;
        }
    }
}
