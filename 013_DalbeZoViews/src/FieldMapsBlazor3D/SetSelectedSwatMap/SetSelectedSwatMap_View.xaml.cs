/*
 * Code-behind for the SWAT map selection view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FieldMapsBlazor3D.SetSelectedSwatMap;

public partial class SetSelectedSwatMap_View : UserControl
{
    public SetSelectedSwatMap_View()
    {
        InitializeComponent();
    }
}
