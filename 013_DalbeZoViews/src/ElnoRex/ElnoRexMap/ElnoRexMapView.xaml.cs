/*
 * Code-behind for the map user control; its constructor only loads the XAML-defined content and
 * applies no theme.
 */
using DalbeZo.Maps;
using System.Windows.Controls;

namespace DalbeZo.Views.ElnoRex.ElnoRexMap
{
    /// <summary>
    /// Interaction logic for ElnoRexMapView.xaml
    /// </summary>
    public partial class ElnoRexMapView : UserControl
    {
        public ElnoRexMapView()
        {
            InitializeComponent();
        }
    }
}
