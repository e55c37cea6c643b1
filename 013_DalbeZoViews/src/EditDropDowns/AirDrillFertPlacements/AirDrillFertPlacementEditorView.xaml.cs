/*
 * Code-behind for the fertilizer placement editor control; its constructor only loads the XAML
 * layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.AirDrillFertPlacements
{
    /// <summary>
    /// Interaction logic for AirDrillFertPlacementEditor_View.xaml
    /// </summary>
    public partial class AirDrillFertPlacementEditorView : UserControl
    {
        public AirDrillFertPlacementEditorView()
        {
            InitializeComponent();
        }
    }
}
