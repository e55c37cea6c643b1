/*
 * Code-behind for a user control that only loads its XAML markup when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.PlantStands.PlantStandObservationList
{
    public partial class PlantStandObservationList_View : UserControl
    {
        public PlantStandObservationList_View()
        {
            InitializeComponent();
        }
    }
}
