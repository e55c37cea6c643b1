/*
 * Code-behind whose constructor only loads the XAML for one herbicide groups row through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.HerbicideGroups
{
    public partial class HerbicideGroupsView_Row : UserControl
    {
        public HerbicideGroupsView_Row()
        {
            InitializeComponent();
        }
    }
}
