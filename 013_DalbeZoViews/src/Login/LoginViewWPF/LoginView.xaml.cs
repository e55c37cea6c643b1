/*
 * Code-behind for the WPF login control: it only loads its XAML, and the hosting Windows Forms
 * screen assigns its DataContext.
 */
using System.Windows;
using System.Windows.Controls;

using DalbeZo.Views.Login;
using CropRecordsClientDB;
using CropRecordsPCL;


using DalbeZo.Views.MainWPF;
using System.Security.Permissions;

using CropRecordsPCL.Reports;

namespace DalbeZo.Views.Login.LoginViewWPF 
{
    public partial class LoginView : UserControl
    {
        public LoginView()
        {
            InitializeComponent();
        }
    }
}
