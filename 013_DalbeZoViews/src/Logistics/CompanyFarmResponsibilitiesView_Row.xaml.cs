/*
 * Code-behind for the user control that shows one row of the company farm responsibilities grid;
 * it only loads its XAML.
 */
using CropRecordsWPF;
using System.Windows.Controls;
using DalbeZo.Views.Main;

namespace DalbeZo.Views.Logistics
{
    /// <summary>
    /// Interaction logic for CompanyFarmResponsibilitiesView_Row.xaml
    /// </summary>
    public partial class CompanyFarmResponsibilitiesView_Row : UserControl
    {
        public CompanyFarmResponsibilitiesView_Row()
        {
            InitializeComponent();
        }
    }
}
