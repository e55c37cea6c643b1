/*
 * Code-behind for the John Deere settings view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.CompanyJohnDeereSettings
{
        /// <summary>
        /// Interaction logic for CompanyJohnDeereSettingsView.xaml
        /// </summary>
        public partial class CompanyJohnDeereSettingsView : UserControl
    {
        public CompanyJohnDeereSettingsView()
        {
            InitializeComponent();
        }
    }
}
