/*
 * Code-behind for a WPF user control that builds its XAML-defined content and then applies the
 * current application theme to the control.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRexFarmFieldList
{
    /// <summary>
    /// Interaction logic for ElnoRexFarmFieldList_View.xaml
    /// </summary>
    public partial class ElnoRexFarmFieldList_View : UserControl
    {
        public ElnoRexFarmFieldList_View()
        {
            InitializeComponent();

            ApplicationThemeManager.Apply(this);
        }
    }
}
