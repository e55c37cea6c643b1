/*
 * Code-behind for a single equipment manufacturer row control; its constructor only calls
 * InitializeComponent to build the XAML-defined layout.
 */
using Microsoft.Extensions.Logging;


using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.EquipmentManufacturers
{
    /// <summary>
    /// Interaction logic for EquipmentManufacturersView_Row.xaml
    /// </summary>
    public partial class EquipmentManufacturersView_Row : UserControl
    {
        public EquipmentManufacturersView_Row()
        {
            InitializeComponent();
        }

    }
}
