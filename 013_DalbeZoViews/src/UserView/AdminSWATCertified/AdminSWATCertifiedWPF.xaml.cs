/*
 * Code-behind that builds the SWAT certified view's XAML-defined controls when it is constructed.
 */
namespace DalbeZo.Views.UserView.AdminSWATCertified
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class AdminSWATCertifiedWPF : UserControl
    {
        public AdminSWATCertifiedWPF()
        {
            InitializeComponent();
        }

    }
}
