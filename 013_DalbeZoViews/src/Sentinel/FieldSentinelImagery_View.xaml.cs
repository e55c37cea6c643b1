/*
 * Code-behind for a user control that only loads its XAML-defined layout in the constructor.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DalbeZo.Views.Sentinel;

/// <summary>
/// Interaction logic for FieldSentinelImagery_View.xaml
/// </summary>
public partial class FieldSentinelImagery_View: UserControl
{
    public FieldSentinelImagery_View()
    {
        this.InitializeComponent();
    }
}
