/*
 * Code-behind for the row control that shows one unprocessed map generation request; it only loads
 * its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex;

public partial class QualeVexMapGenerationDetailsForField_UnprocessedRow_View : UserControl
{
    public QualeVexMapGenerationDetailsForField_UnprocessedRow_View()
    {
        InitializeComponent();
    }
}
