/*
 * Code-behind whose constructor only loads the harvest operation types view's XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.HarvestOperationTypes
{
    public partial class HarvestOperationTypesView : UserControl
    {
        public HarvestOperationTypesView()
        {
            InitializeComponent();
        }
    }
}
