/*
 * Code-behind for a user control whose constructor only builds its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmBlends
{
    /// <summary>
    /// Interaction logic for FarmBlend_Solution.xaml
    /// </summary>
    public partial class FarmBlend_Solution : UserControl
    {
        public FarmBlend_Solution()
        {
            InitializeComponent();
        }
    }
}
