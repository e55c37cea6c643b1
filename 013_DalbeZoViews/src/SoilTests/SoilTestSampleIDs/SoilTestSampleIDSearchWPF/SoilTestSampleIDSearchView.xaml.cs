/*
 * Code-behind for the sample ID search view; it only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDSearchWPF
{
    /// <summary>
    /// Interaction logic for SoilTestSampleIDSearchView.xaml
    /// </summary>
    public partial class SoilTestSampleIDSearchView : UserControl
    {
        public SoilTestSampleIDSearchView()
        {
            InitializeComponent();
        }
    }
}
