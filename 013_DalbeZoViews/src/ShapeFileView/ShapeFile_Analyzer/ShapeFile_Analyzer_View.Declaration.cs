using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Analyzer;

/// <summary>
/// Interaction logic for ShapeFile_Analyzer_View.xaml
/// </summary>
public partial class ShapeFile_Analyzer_View : UserControl
{
}
