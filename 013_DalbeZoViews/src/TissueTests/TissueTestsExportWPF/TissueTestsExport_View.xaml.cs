/*
 * Loads the XAML layout of a WPF user control; the tissue-test export behaviour lives in its view
 * model.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestsExportWPF
{
    /// <summary>
    /// Interaction logic for TissueTestsExport_View.xaml
    /// </summary>
    public partial class TissueTestsExport_View : UserControl
    {
        public TissueTestsExport_View()
        {
            InitializeComponent();
        }
    }
}
