/*
 * Code-behind for the opener type editor control; the constructor does nothing beyond loading its
 * XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.AirDrillOpenerTypes
{
    /// <summary>
    /// Interaction logic for AirDrillOpenerTypeEditorView.xaml
    /// </summary>
    public partial class AirDrillOpenerTypeEditorView : UserControl
    {
        public AirDrillOpenerTypeEditorView()
        {
            InitializeComponent();
        }
    }
}
