using System.Windows.Controls;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
    /// <summary>
    /// Provides a UI to display the details of one of the layers in the field map elevation grid's layer metadata.
    /// </summary>
    public partial class LayersDetailsControlLayerBlazor : UserControl
    {
        /// <summary>
        /// View for one entry in the layer details list, shown inside LayersDetailsControlBlazor.
        /// </summary>
        public LayersDetailsControlLayerBlazor()
        {
            InitializeComponent();
        }
    }
}
