/*
 * Hosts the farm view in a maximized WPF window. The constructor only sets up the window itself.
 * SetupForm must be called next to create the FarmView_View content, resolve FarmView_ViewModel
 * from the service provider, pass it the farm and the view's tabbed view, and bind the window to
 * it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using DalbeZo.Helper;
using DalbeZo.Views.UserView.UserViewWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using DalbeZo.Views.FarmView.FarmViewWPF;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF
{
    [SRDITransient]
    public class FarmViewWindowWPF : CRWindow2
    {
        FarmView_ViewModel _farmViewViewModel;
        CropRecordsApp _app;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;

        public FarmViewWindowWPF(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _app = app;
            _clientDeviceUser = clientDeviceUser;
            // 800 by 600 is the size the window returns to when it is restored; it opens
            // maximized.
            Width = 800;
            Height = 600;
            // Lets this WPF window receive keyboard input when it is shown modelessly alongside
            // WinForms forms.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(this);
            WindowState = System.Windows.WindowState.Maximized;
            Icon = ResourceHelper.GetIconResource("pack://application:,,,/JalmeDor;component/Resources/JalmeDor.ico");
            Title = "Farm View";            
        }

        public void SetupForm(Farm_Desktop farm)
        {
            var view = new FarmView_View();
            Content = view;
            // Looks up the element named tabbedview2 in the view's markup; the cast throws if that
            // element is not a TabbedView_View.
            var tabbedview = (TabbedView_View)view.FindName("tabbedview2");
            _farmViewViewModel = _serviceProvider.GetRequiredService<FarmView_ViewModel>();
            _farmViewViewModel.SetFarm(_app, farm, tabbedview);
            this.DataContext = _farmViewViewModel;  //this method is called from WinForms so DataContext is not set automatically by Xaml            
        }
    }
}
