/*
 * Code-behind for the row control that shows one processed map generation request; it only loads
 * its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex;

public partial class QualeVexMapGenerationDetailsForField_ProcessedRow_View : UserControl
{
    public QualeVexMapGenerationDetailsForField_ProcessedRow_View()
    {
        InitializeComponent();
    }
}
