/*
 * Code-behind for the control that shows a field's map generation requests; it only loads its
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex;

public partial class QualeVexMapGenerationDetailsForField_View : UserControl
{
    public QualeVexMapGenerationDetailsForField_View()
    {
        InitializeComponent();
    }
}
