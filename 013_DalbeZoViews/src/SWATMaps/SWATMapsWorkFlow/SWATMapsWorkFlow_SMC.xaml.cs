/*
 * Code-behind for the SMC workflow user control. Its constructor only loads the content defined in
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// SWATMapsWorkFlow_SMC.xaml 的交互逻辑
    /// </summary>
    public partial class SWATMapsWorkFlow_SMC : UserControl
    {
        public SWATMapsWorkFlow_SMC()
        {
            InitializeComponent();
        }
    }
}
