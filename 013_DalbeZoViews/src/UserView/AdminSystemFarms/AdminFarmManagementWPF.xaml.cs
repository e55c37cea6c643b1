/*
 * A WPF user control that resolves its farm-management view model from the signed-in user's
 * service provider on the first SetApp call and reuses it afterwards. Each call passes the app to
 * that view model and binds it as the data context.
 */
using CropRecordsClientDB;
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;

using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminSystemFarms
{
    /// <summary>
    /// Interaction logic for AdminFarmManagementWPF.xaml
    /// </summary>
    public partial class AdminFarmManagementWPF : UserControl
    {
        public AdminFarmManagement_ViewModel ViewModel { get; set; }

        public AdminFarmManagementWPF()
        {
            InitializeComponent();
        }


        public void SetApp(CropRecordsApp app)
        {
            if (this.ViewModel == null)
            {
                var user = app.NavigationState.ClientDeviceUser.CurrentUser;
                // With no current user the method returns before any view model exists, so
                // DataContext stays unset until a later call finds a user.
                if (user == null)
                    return;
    
                this.ViewModel = user.ServiceProvider.GetRequiredService<AdminFarmManagement_ViewModel>();
            }

            this.ViewModel.SetApp(app);

            this.DataContext = this.ViewModel;
        }

    }
}
