/*
 * Code-behind whose constructor only loads, through InitializeComponent, the XAML for one harvest
 * operation types row.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.HarvestOperationTypes
{
    public partial class HarvestOperationTypesView_Row : UserControl
    {
        public HarvestOperationTypesView_Row()
        {
            InitializeComponent();
        }
    }
}
