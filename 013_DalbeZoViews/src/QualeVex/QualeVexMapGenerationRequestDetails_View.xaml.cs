/*
 * Code-behind for the control that shows one map generation request in full; it only loads its
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex;

public partial class QualeVexMapGenerationRequestDetails_View : UserControl
{
    public QualeVexMapGenerationRequestDetails_View()
    {
        InitializeComponent();
    }
}
