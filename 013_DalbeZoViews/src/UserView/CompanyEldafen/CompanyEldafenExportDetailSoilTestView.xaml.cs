/*
 * Code-behind for the soil test import detail view; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyEldafen
{
    /// <summary>
    /// Interaction logic for CompanyEldafenExportDetailSoilTestView.xaml
    /// </summary>
    public partial class CompanyEldafenExportDetailSoilTestView : UserControl
    {
        public CompanyEldafenExportDetailSoilTestView()
        {
            InitializeComponent();
        }
    }
}
