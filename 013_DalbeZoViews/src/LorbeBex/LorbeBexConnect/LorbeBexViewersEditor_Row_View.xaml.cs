/*
 * Code-behind for one editor row. The constructor only loads the XAML layout that the row view
 * model's WPFViewType points to.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// Interaction logic for LorbeBexViewersEditor_Row_View.xaml
    /// </summary>
    public partial class LorbeBexViewersEditor_Row_View : UserControl
    {
        public LorbeBexViewersEditor_Row_View()
        {
            InitializeComponent();
        }
    }
}
