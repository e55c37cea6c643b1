/*
 * Code-behind for one import row in the company A&L import list; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace DalbeZo.Views.UserView.CompanyAandL
{
    public partial class CompanyAandLImportView : UserControl
    {
        public CompanyAandLImportView()
        {
            InitializeComponent();
        }
    }
}
