/*
 * Code-behind for a company combobox item: it loads the XAML, then applies the current application
 * theme to the newly built control.
 */
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// Interaction logic for LorbeBexViewerComboboxItemView.xaml
    /// </summary>
    public partial class LorbeBexViewerComboboxItemView : UserControl
    {
        public LorbeBexViewerComboboxItemView()
        {
            InitializeComponent();
            ApplicationThemeManager.Apply(this);
        }

    }
}
