/*
 * Code-behind for the part category list view that loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.PartCategories;

public partial class PartCategoriesView : UserControl
{
    public PartCategoriesView()
    {
        InitializeComponent();
    }
}
