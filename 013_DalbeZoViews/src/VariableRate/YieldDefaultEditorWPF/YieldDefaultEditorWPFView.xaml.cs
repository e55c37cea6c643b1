/*
 * Code-behind for the yield default editor user control, whose constructor only loads its
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.YieldDefaultEditorWPF
{
    /// <summary>
    /// Interaction logic for YieldDefaultEditorWPFView.xaml
    /// </summary>
    public partial class YieldDefaultEditorWPFView : UserControl
	{
        public YieldDefaultEditorWPFView()
        {
            InitializeComponent();
        }
    }
}
