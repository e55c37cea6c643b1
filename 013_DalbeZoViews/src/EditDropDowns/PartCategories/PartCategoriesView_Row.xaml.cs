/*
 * Code-behind for one part category row; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.PartCategories;

public partial class PartCategoriesView_Row : UserControl
{
    public PartCategoriesView_Row()
    {
        InitializeComponent();
    }
}
