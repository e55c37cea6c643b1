/*
 * WPF user control shell whose constructor loads its markup-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Mapping
{
    public partial class MappingLogistics_View_Row : UserControl
    {
        public MappingLogistics_View_Row()
        {
            this.InitializeComponent();
        }
    }
}
