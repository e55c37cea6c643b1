/*
 * Code-behind for the tissue test menu user control; its only job is to build the control's
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestMenu
{
    /// <summary>
    /// TissueTestMenu_View.xaml 的互動邏輯
    /// </summary>
    public partial class TissueTestMenu_View : UserControl
    {
        public TissueTestMenu_View()
        {
            InitializeComponent();
        }
    }
}
