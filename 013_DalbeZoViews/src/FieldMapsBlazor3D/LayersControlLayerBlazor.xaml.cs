/*
 * Code-behind for one layer's control; it only loads its markup when constructed.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
    public partial class LayersControlLayerBlazor : UserControl
    {
        public LayersControlLayerBlazor()
        {
            InitializeComponent();
        }
    }
}
