/*
 * Code-behind that only loads the control's XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.GridFileView.Grid_Analyzer;

public partial class Grid_Analyzer_View : UserControl
{
    public Grid_Analyzer_View()
    {
        InitializeComponent();
    }
}
