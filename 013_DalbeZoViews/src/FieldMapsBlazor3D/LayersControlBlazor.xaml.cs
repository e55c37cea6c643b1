using System.Windows.Controls;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
    /// <summary>
    /// Provides a UI to display the field map layers.
    /// </summary>
    public partial class LayersControlBlazor : UserControl
    {
        /// <summary>
        /// View for the map-layer list; its data and behaviour come from
        /// LayersControlBlazor_ViewModel.
        /// </summary>
        public LayersControlBlazor()
        {
            InitializeComponent();
        }
    }
}
