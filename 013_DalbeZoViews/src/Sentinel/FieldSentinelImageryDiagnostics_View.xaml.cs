/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent and adds no logic of its own.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;

namespace DalbeZo.Views.Sentinel;

/// <summary>
/// Interaction logic for FieldSentinelImageryDiagnostics_View.xaml
/// </summary>
public partial class FieldSentinelImageryDiagnostics_View: UserControl
{
    public FieldSentinelImageryDiagnostics_View()
    {
        InitializeComponent();
    }
}
