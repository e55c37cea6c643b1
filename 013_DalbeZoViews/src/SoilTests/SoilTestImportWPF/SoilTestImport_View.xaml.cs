/*
 * Code-behind for the soil-test import user control; its constructor only loads the control's
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestImportWPF
{
    /// <summary>
    /// Interaction logic for SoilTestImport_View.xaml
    /// </summary>
    public partial class SoilTestImport_View : UserControl
    {
        #region  Constructors

        public SoilTestImport_View()
        {
            InitializeComponent();
        }

        #endregion
    }
}
