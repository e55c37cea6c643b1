/*
 * Code-behind for the main form's content control; the constructor only loads the layout defined
 * in XAML and holds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// Interaction logic for MainFormView_Content_View.xaml
    /// </summary>
    public partial class MainForm_Content_View : UserControl
    {
        public MainForm_Content_View()
        {
            InitializeComponent();
        }
    }
}
