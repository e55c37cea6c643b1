/*
 * Code-behind for a WPF user control. Its constructor only loads the XAML layout through
 * InitializeComponent and holds no logic of its own.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.Geoprospectors
{
    /// <summary>
    /// Interaction logic for GeoprospectorsDataRow_View.xaml
    /// </summary>
    public partial class GeoprospectorsDataRow_View : UserControl
    {
        public GeoprospectorsDataRow_View()
        {
            InitializeComponent();
        }
    }
}
