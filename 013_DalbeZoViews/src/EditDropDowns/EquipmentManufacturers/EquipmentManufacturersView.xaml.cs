/*
 * Code-behind for the equipment manufacturers page; its constructor only calls InitializeComponent
 * to build the control from its XAML markup.
 */
using Microsoft.Extensions.Logging;


using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.EquipmentManufacturers
{
    /// <summary>
    /// Interaction logic for EquipmentManufacturersView.xaml
    /// </summary>
    public partial class EquipmentManufacturersView : UserControl
    {
        public EquipmentManufacturersView()
        {
            InitializeComponent();
        }



    }
}
