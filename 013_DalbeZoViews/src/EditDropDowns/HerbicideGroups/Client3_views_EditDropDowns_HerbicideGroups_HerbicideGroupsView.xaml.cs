/*
 * Code-behind whose constructor only loads the herbicide groups view's XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.HerbicideGroups
{
    public partial class HerbicideGroupsView : UserControl
    {
        public HerbicideGroupsView()
        {
            InitializeComponent();
        }
    }
}
